/*
 * Four callbacks, one for each direction: left, right, up and down.
 */
namespace Assets.Scripts.UI
{
    public interface IDirectionListener
    {
        void onLeft();

        void onRight();

        void onUp();

        void onDown();
    }
}
