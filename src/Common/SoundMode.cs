/*
 * Sound on or off, with SoundOn as 0 and SoundOff as 1.
 */
namespace Assets.Scripts.Common
{
    public enum SoundMode
    {
        SoundOn,
        SoundOff
    }
}
