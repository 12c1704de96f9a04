/*
 * Kinds of level goods; a producing animal names the goods it makes.
 */
namespace FarmFrenzy.Core.Level.Goods
{
    public enum LevelGoods
    {
        Milk,
    }
}
