/*
 * Enumerates the actions a player can perform on an item.
 */
namespace Backpack
{
    public enum ThingUse
    {
        Drop,
        Use,
        Wear,
        Eat,
        Drink,
        Pour,
        Break,
        Dismantle
    }
}
