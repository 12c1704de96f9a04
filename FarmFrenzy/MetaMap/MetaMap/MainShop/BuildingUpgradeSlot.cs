using FarmFrenzy.Core.Level.Buildings;
using UnityEngine;
using UnityEngine.UI;

namespace FarmFrenzy.MetaMap.MetaMap.MainShop
{
    /// <summary>
    /// The main shop's slot of one level building, with its own button.
    /// </summary>
    public class BuildingUpgradeSlot : MonoBehaviour
    {
        public LevelBuilding LevelBuilding;
        public Button Button;
    }
}
