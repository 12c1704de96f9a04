/*
 * Kinds of level building and building slot; enum order sets UI positions.
 */
namespace FarmFrenzy.Core.Level.Buildings
{
    public enum LevelBuilding
    {
        Car,
        Warehouse,
        WaterPump,
        BearCage,
        Bakery,
    }

    public enum LevelBuildingSlot
    {
        BuildingSlot5,
        BuildingSlot6,
    }
}
