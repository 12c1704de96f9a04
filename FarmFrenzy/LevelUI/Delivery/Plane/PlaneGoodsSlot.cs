using FarmFrenzy.Core.Level.WarehouseBox;
using UnityEngine;
using UnityEngine.UI;

namespace FarmFrenzy.LevelUI.Delivery.Plane
{
    /// <summary>
    /// The plane window's slot of one kind of goods, with its order buttons.
    /// </summary>
    public class PlaneGoodsSlot : MonoBehaviour
    {
        public LevelWarehouseBox GoodsType;
        public Button[] OrderButtons;
    }
}
