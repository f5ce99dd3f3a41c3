/*
 * Running or paused; GameManager keeps the current one in State.
 */
namespace Assets.Scripts.Common
{
    public enum GameState
    {
        Running,
        Pause
    }
}
