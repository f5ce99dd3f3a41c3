/*
 * Three difficulty levels: Easy is 0, Normal is 1 and Hard is 2.
 */
namespace Assets.Scripts.Common
{
    public enum Difficulties
    {
        Easy,
        Normal,
        Hard
    }
}
