using FarmFrenzy.Common;
using UnityEngine.UI;

namespace FarmFrenzy.LevelUI.Delivery.Plane
{
    /// <summary>
    /// The window where the player orders goods by plane.
    /// </summary>
    public class PlaneDeliveryWindow : Window
    {
        public Button OrderButton;
    }
}
