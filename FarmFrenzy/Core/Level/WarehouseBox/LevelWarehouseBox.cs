/*
 * Kinds of warehouse box; a plane goods slot names the one it orders.
 */
namespace FarmFrenzy.Core.Level.WarehouseBox
{
    public enum LevelWarehouseBox
    {
        Cream,
    }
}
