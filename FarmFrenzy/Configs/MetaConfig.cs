using FarmFrenzy.Core.Meta;
using ValreVo.EnumedArray;

namespace FarmFrenzy.Configs
{
    /// <summary>
    /// Map settings, injected. The prices are set by whoever creates the config.
    /// </summary>
    public class MetaConfig
    {
        public readonly EnumedArray<int[], MetaBuilding> AnimalPrices = EnumedArray<int[], MetaBuilding>.Create();

        /// <summary>
        /// The prices of the animals that the building holds, in buying order.
        /// </summary>
        public int[] GetAnimalPriceArray(MetaBuilding building)
        {
            return AnimalPrices.GetValue(building);
        }
    }
}
