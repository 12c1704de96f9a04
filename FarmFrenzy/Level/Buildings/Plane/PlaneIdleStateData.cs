using Unity.Entities;

namespace FarmFrenzy.Level.Buildings.Plane
{
    /// <summary>
    /// Carried by the delivery plane while it waits for an order.
    /// </summary>
    public struct PlaneIdleStateData : IComponentData
    {
    }
}
