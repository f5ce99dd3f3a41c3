/*
 * Ten player types, Type1 to Type10, with the values 0 to 9 in order.
 */
namespace Assets.Scripts.Common
{
    public enum PlayerTypes
    {
        Type1,
        Type2,
        Type3,
        Type4,
        Type5,
        Type6,
        Type7,
        Type8,
        Type9,
        Type10
    }
}
