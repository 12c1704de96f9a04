/*
 * Map window where a map building is built, through one buy button.
 */
using FarmFrenzy.Common;
using UnityEngine.UI;

namespace FarmFrenzy.MetaMap.MetaMap
{
    public class MetaBuildingBuildWindow : Window
    {
        public Button BuyButton;
    }
}
