using UnityEngine;

namespace FarmFrenzy.Common
{
    /// <summary>
    /// A screen or window of the UI. It is shown while its GameObject is active.
    /// </summary>
    public class Window : MonoBehaviour
    {
        public bool Shown => gameObject.activeInHierarchy;
    }
}
