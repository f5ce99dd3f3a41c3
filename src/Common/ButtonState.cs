/*
 * Three button states, numbered 0, 1 and 2 in the order they are declared.
 */
namespace Assets.Scripts.Common
{
    public enum ButtonState
    {
        Closed,
        Opened,
        End
    }
}
