/*
 * One value per scene. GameManager loads a scene by the value's ToString, so each name must match
 * a scene name exactly.
 */
namespace Assets.Scripts.Common
{
    public enum Screens
    {
        Start,
        Menu,
        SelectLevel,
        Store,
        NextLevel,
        Game,
        GameOver,
        EndGame,
        Pause
    }
}
