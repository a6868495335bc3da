/*
 * Enumerates the categories a recipe can belong to, from common to buildings.
 */
namespace Backpack
{
    public enum RecipeClass
    {
        Common,
        Weapons,
        Instruments,
        Supply,
        Buildings,
    }
}
