using UnityEngine;
using UnityEngine.UI;

namespace FarmFrenzy.MetaMap
{
    /// <summary>
    /// The town map's screen: its bottom bar, shop button and windows.
    /// </summary>
    public class MetaMapController : MonoBehaviour
    {
        public MetaScreenBottom MetaScreenBottom;
        public Button ShopButton;
        public MainShopWindow MainShopWindow;
        public BuildingUpgradeDetailsWindow BuildingUpgradeDetailsWindow;
        public MetaAnimalUpgradeWindow MetaAnimalUpgradeWindow;
    }
}
