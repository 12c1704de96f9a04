using FarmFrenzy.Core.Meta;
using Unity.Entities;

namespace FarmFrenzy.MetaMap.MetaMap.MetaBuildings
{
    /// <summary>
    /// A map building that the player can click.
    /// </summary>
    public struct BuildingClickData : IComponentData
    {
        public MetaBuilding Type;
    }

    /// <summary>
    /// Carried by a building while it plays its appear animation.
    /// </summary>
    public struct MetaBuildingAppearData : IComponentData
    {
    }

    /// <summary>
    /// Carried by a building while it plays its disappear animation.
    /// </summary>
    public struct MetaBuildingDisappearData : IComponentData
    {
    }
}
