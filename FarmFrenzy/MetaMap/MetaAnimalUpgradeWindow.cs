/*
 * Map window where animals are bought, through one buy button.
 */
using FarmFrenzy.Common;
using UnityEngine.UI;

namespace FarmFrenzy.MetaMap
{
    public class MetaAnimalUpgradeWindow : Window
    {
        public Button BuyAnimalButton;
    }
}
