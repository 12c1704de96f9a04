using FarmFrenzy.Core.Level.Goods;
using Unity.Entities;

namespace FarmFrenzy.Level.Animals.Producing
{
    /// <summary>
    /// An animal of the level that produces goods.
    /// </summary>
    public struct ProducingAnimalSettingsData : IComponentData
    {
        public LevelGoods ProducedGoods;
    }
}
