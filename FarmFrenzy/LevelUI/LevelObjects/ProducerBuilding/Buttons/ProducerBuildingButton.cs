using FarmFrenzy.Core.Level.Buildings;
using UnityEngine;

namespace FarmFrenzy.LevelUI.LevelObjects.ProducerBuilding.Buttons
{
    /// <summary>
    /// A button of the producer building that stands in a building slot.
    /// </summary>
    public class ProducerBuildingButton : MonoBehaviour
    {
        public LevelBuildingSlot LevelBuildingSlot;
        public ProducerBuildingButtonType Type;
    }

    public enum ProducerBuildingButtonType
    {
        Primary,
        Secondary,
    }
}
