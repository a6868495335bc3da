/*
 * Enumerates item categories: trash, food, weapons, fuel and ammo.
 */
namespace Backpack
{
    public enum ThingClass
    {
        Trash,
        Food,
        Weapon,
        Fuel,
        Ammo
    }
}
