using Unity.Entities;

namespace FarmFrenzy.Common.Animation.Easing
{
    /// <summary>
    /// Carried by an entity while an easing animation moves it.
    /// </summary>
    public struct EasingProgressData : IComponentData
    {
    }
}
