/*
 * Kinds of map building; each one keys building levels, animal prices and entities.
 */
namespace FarmFrenzy.Core.Meta
{
    public enum MetaBuilding
    {
        House,
        Garden,
        DuckHouse,
        DogHouse,
        ChickenCoop,
    }
}
