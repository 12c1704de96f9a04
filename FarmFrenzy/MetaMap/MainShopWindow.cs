/*
 * Map shop window that holds one upgrade slot per level building.
 */
using FarmFrenzy.Common;
using FarmFrenzy.MetaMap.MetaMap.MainShop;

namespace FarmFrenzy.MetaMap
{
    public class MainShopWindow : Window
    {
        public BuildingUpgradeSlot[] Slots;
    }
}
