/*
 * Map window showing a building's upgrade details, with one buy button.
 */
using FarmFrenzy.Common;
using UnityEngine.UI;

namespace FarmFrenzy.MetaMap
{
    public class BuildingUpgradeDetailsWindow : Window
    {
        public Button BuyButton;
    }
}
