using System.Linq;
using Assets.Scripts;
using Player;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the player on a fresh engine, with empty PlayerPrefs unless it sets some
    /// before, and plays it with the player's commands.
    /// </summary>
    public abstract class Play
    {
        protected Host host;

        protected void Start(params string[] prefs)
        {
            Prefs(prefs);
            host = new Host();
        }

        protected static void Prefs(params string[] prefs)
        {
            PlayerPrefs.Open(null);
            foreach (string pref in prefs) PlayerPrefs.SetString(pref.Split('=')[0], pref.Split('=')[1]);
        }

        /// <summary>
        /// Runs the commands; returns the log lines they caused.
        /// </summary>
        protected string Run(params string[] commands)
        {
            return string.Concat(commands.Select(host.Run));
        }

        protected static bool Shown(string name, int n = 1) { return Host.Find(name, n) != null; }

        protected static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }

        protected static T Get<T>(string name, int n = 1) { return Host.Find(name, n).GetComponent<T>(); }

        protected static ImageButtonController[] Cards()
        {
            return Host.Tree().Select(t => t.Item1.GetComponent<ImageButtonController>()).Where(c => c != null).ToArray();
        }

        /// <summary>
        /// Opens the cards pair by pair, the way a player who knows them would.
        /// </summary>
        protected void MatchAll()
        {
            var cards = Cards().ToList();
            foreach (var pair in Enumerable.Range(1, cards.Count).GroupBy(n => cards[n - 1].Type))
            {
                Run("click Card(Clone) " + pair.First(), "click Card(Clone) " + pair.Last(), "wait 0.6");
            }
        }
    }
}
