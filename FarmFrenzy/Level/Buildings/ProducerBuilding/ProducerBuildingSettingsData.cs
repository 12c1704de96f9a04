using Unity.Entities;

namespace FarmFrenzy.Level.Buildings.ProducerBuilding
{
    /// <summary>
    /// A building of the level that produces goods.
    /// </summary>
    public struct ProducerBuildingSettingsData : IComponentData
    {
    }
}
