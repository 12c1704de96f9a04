using Unity.Entities;

namespace FarmFrenzy.MetaMap.MetaMap.Coin
{
    /// <summary>
    /// A coin lying on the map.
    /// </summary>
    public struct CoinData : IComponentData
    {
    }

    /// <summary>
    /// Carried by a coin while it plays its appear animation.
    /// </summary>
    public struct CoinAppearData : IComponentData
    {
    }
}
