/*
 * A single control scheme, Default, whose value is 0.
 */
namespace Assets.Scripts.Common
{
    public enum Controls
    {
        Default
    }
}
