/*
 * Keeps one manager alive across scene loads, moves between screens by loading the scene named
 * after a Screens value, and carries the settings, the running Score and the promo data. Awake
 * claims the shared instance, loads the saved settings, starts the score at the last level played
 * and reads the ApplicationSettings XML. A level begins through PlayGame, which marks the points
 * held at its start. LevelUp scores the level against that mark, saves and moves on, and GameOver
 * only raises the high score. Pause stacks its scene on top of the current one, and Resume removes
 * it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Environment;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace Assets.Scripts
{
    /// <summary>
    /// Joins the screens: loads their scenes and keeps the score and the settings across them.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; later copies find it already taken.
        /// </summary>
        public static GameManager instance = null;

        public GameSettings Settings;
        public Score Score;
        public ApplicationSettings ApplicationSettings;
        public GameState State;

        /// <summary>
        /// The points held when the current level began. PlayGame sets it and LevelUp subtracts it.
        /// </summary>
        int _levelStartPoints;

        /// <summary>
        /// Keeps the first instance, as SoundManagerController does, and loads the settings.
        /// </summary>
        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(this.gameObject);
            }

            // Keeping the object through scene loads is what lets Settings and Score live on from
            // one screen to the next.
            DontDestroyOnLoad(this.gameObject);

            Settings = GetComponent<GameSettings>();
            Settings.LoadSetting();
            // Points start at 0 and the level at the saved LastLevel, so play resumes where it
            // last stopped.
            Score = new Score() { Level = Settings.LastLevel };

            TextAsset asset = Resources.Load<TextAsset>("ApplicationSettings");
            using (StringReader reader = new StringReader(asset.text))
            {
                // The promo list is read once, when this component wakes.
                ApplicationSettings = (ApplicationSettings)new XmlSerializer(typeof(ApplicationSettings)).Deserialize(reader);
            }
        }

        public void Menu()
        {
            SceneManager.LoadScene(Screens.Menu.ToString());
        }

        public void SelectLevel()
        {
            SceneManager.LoadScene(Screens.SelectLevel.ToString());
        }

        public void Store()
        {
            SceneManager.LoadScene(Screens.Store.ToString());
        }

        public void EndGame()
        {
            SceneManager.LoadScene(Screens.EndGame.ToString());
        }

        /// <summary>
        /// The next-level screen calls this on every frame until the scene changes, so the
        /// starting points it keeps stay the same.
        /// </summary>
        public void PlayGame()
        {
            _levelStartPoints = Score.Points;
            SceneManager.LoadScene(Screens.Game.ToString());
        }

        public void RestartGame()
        {
            // Points are zeroed first, so PlayGame records 0 as the level's starting mark.
            Score.Points = 0;
            PlayGame();
        }

        /// <summary>
        /// A level lasts 100 s, so each third of it left earns a star, up to 3.
        /// </summary>
        public void LevelUp()
        {
            int points = Score.Points - _levelStartPoints;
            Settings.AllPoints += points;
            // Example: starting at 40 points and ending at 90 gives 50. Then 50 × 3 / 100 = 1 in
            // integer division, so 1 + 1 = 2 stars. Earning 0 still gives 1 star, and 100 or more
            // gives 4, which Math.Min caps at 3.
            Settings.UpdateLevelResult(Score.Level, Math.Min(3, 1 + points * 3 / 100));

            if (Score.Points > Settings.HighScore)
            {
                Settings.HighScore = Score.Points;
            }

            Score.Level++;
            // MaxLevel only ever rises.
            if (Score.Level > Settings.MaxLevel)
            {
                Settings.MaxLevel = Score.Level;
            }

            Settings.LastLevel = Score.Level;
            // Progress is saved before NextLevel loads, so quitting from that screen keeps the new
            // level.
            Settings.SaveSettings();
            SceneManager.LoadScene(Screens.NextLevel.ToString());
        }

        public void GameOver()
        {
            if (Score.Points > Settings.HighScore)
            {
                // The high score is updated here but not saved. Exit and LevelUp are the calls in
                // this class that save.
                Settings.HighScore = Score.Points;
            }

            SceneManager.LoadScene(Screens.GameOver.ToString());
        }

        public void Pause()
        {
            // The load is additive, so Game's objects stay loaded underneath, and Resume unloads
            // only the Pause scene.
            SceneManager.LoadScene(Screens.Pause.ToString(), LoadSceneMode.Additive);
        }

        public void Resume()
        {
            SceneManager.UnloadSceneAsync(Screens.Pause.ToString());
        }

        public void Exit()
        {
            Settings.SaveSettings();
            Application.Quit();
        }

        public void ShowAds(Screens screen)
        {
            // The screen's name is the placement; for example, Screens.NextLevel shows the
            // placement "NextLevel".
            Advertisement.Show(screen.ToString());
        }

        public void RateApp()
        {
            // The store address is built from Application.identifier, which the Host sets before
            // any scene loads.
            Application.OpenURL(string.Format("market://details?id={0}", Application.identifier));
        }

        public void ShowLeaderBoard()
        {
            Social.ShowLeaderboardUI();
        }
    }
}
