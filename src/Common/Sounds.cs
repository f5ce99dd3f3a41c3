/*
 * Scenes.cs fills the clip list in the order Click, Ready, Go, GameOver, LevelUp, which matches
 * the numbers 0 to 4.
 */
namespace Assets.Scripts.Common
{
    /// <summary>
    /// Indexes into SoundManagerController.Sounds.
    /// </summary>
    public static class Sounds
    {
        public static int Click = 0;
        public static int Ready = 1;
        public static int Go = 2;
        public static int GameOver = 3;
        public static int LevelUp = 4;
    }
}
