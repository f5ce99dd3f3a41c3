/*
 * The level and points of the current run; IncreasePoints adds the amount, so a negative one
 * subtracts.
 */
namespace Assets.Scripts
{
    public class Score
    {
        public int Level;
        public int Points;
        public int Live;

        public void IncreasePoints(int points)
        {
            Points += points;
        }
    }
}
