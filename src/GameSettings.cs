/*
 * Holds the player's settings and progress and keeps them in Unity PlayerPrefs, under the key
 * names in the nested Settings class and under per-level "Level_{n}" keys. LoadSetting must run
 * before the other members are used. It fills the backing fields, parses the enum values from
 * their stored names, and then builds the in-memory list of level results that GetStarCount and
 * UpdateLevelResult read. The Controls, Difficulty, MaxLevel, AllPoints and HighScore setters
 * write through to PlayerPrefs at once. The plain fields PlayerName, PlayerType, SoundMode and
 * LastLevel change only in memory until SaveSettings writes them. Player-type unlocks are separate
 * flags that are read and set directly in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assets.Scripts.Common;

namespace Assets.Scripts
{
    public class GameSettings : MonoBehaviour
    {
        public string PlayerName;
        public PlayerTypes PlayerType;
        public SoundMode SoundMode;
        public bool ShowHelp;

        /// <summary>
        /// Stored as the enum member's name, which LoadSetting turns back into a value with
        /// Enum.Parse.
        /// </summary>
        Controls _controls;
        public Controls Controls
        {
            get { return _controls; }
            set
            {
                _controls = value;
                PlayerPrefs.SetString(Settings.Controls, Enum.GetName(typeof(Controls), _controls));
            }
        }

        Difficulties _difficulty;
        public Difficulties Difficulty
        {
            get { return _difficulty; }
            set
            {
                _difficulty = value;
                PlayerPrefs.SetString(Settings.Difficulties, Enum.GetName(typeof(Difficulties), _difficulty));
            }
        }

        /// <summary>
        /// Highest unlocked level. LoadSetting defaults it to 1, and LoadLevelResults reads that
        /// many level results.
        /// </summary>
        int _maxLevel;
        public int MaxLevel
        {
            get { return _maxLevel; }
            set
            {
                _maxLevel = value;
                PlayerPrefs.SetInt(Settings.MaxLevel, _maxLevel);
            }
        }

        int _allPoints;
        public int AllPoints
        {
            get { return _allPoints; }
            set
            {
                _allPoints = value;
                PlayerPrefs.SetInt(Settings.AllPoints, _allPoints);
            }
        }

        int _highScore;
        public int HighScore
        {
            get { return _highScore; }
            set
            {
                _highScore = value;
                PlayerPrefs.SetInt(Settings.HighScore, _highScore);
            }
        }
        /// <summary>
        /// Plain field loaded with default 1; only SaveSettings writes it to PlayerPrefs.
        /// </summary>
        public int LastLevel;

        /// <summary>
        /// Index i holds the result of level i + 1. The list is null until LoadSetting runs.
        /// </summary>
        List<int> _levelResults;

        /// <summary>
        /// ShowHelp is set to true on every load, because it is never read from PlayerPrefs.
        /// </summary>
        public void LoadSetting()
        {
            ShowHelp = true;
            // Writes the backing fields directly, so loading doesn't push the same values back
            // through the write-through setters.
            _maxLevel = PlayerPrefs.GetInt(Settings.MaxLevel, 1);
            _allPoints = PlayerPrefs.GetInt(Settings.AllPoints, 0);
            _highScore = PlayerPrefs.GetInt(Settings.HighScore, 0);
            LastLevel = PlayerPrefs.GetInt(Settings.LastLevel, 1);
            PlayerName = PlayerPrefs.GetString(Settings.PlayerName);
            
            // Each enum is read by name, with a default name for a missing key. A stored string
            // that isn't a member makes Enum.Parse throw, and the catch picks a fallback value.
            try
            {
                PlayerType = (PlayerTypes)Enum.Parse(typeof(PlayerTypes), PlayerPrefs.GetString(Settings.PlayerType, Enum.GetName(typeof(PlayerTypes), PlayerTypes.Type1)));
            }
            catch (Exception) { PlayerType = PlayerTypes.Type1; }

            try
            {
                // A missing key defaults to SoundOn, but a stored value that can't be parsed falls
                // back to SoundOff.
                SoundMode = (SoundMode)Enum.Parse(typeof(SoundMode), PlayerPrefs.GetString(Settings.SoundMode, Enum.GetName(typeof(SoundMode), Common.SoundMode.SoundOn)));
            }
            catch { SoundMode = Common.SoundMode.SoundOff; }

            try
            {
                // Unlike the fields above, Difficulty and Controls are assigned through their
                // property setters, so loading also writes the parsed or fallback name back to
                // PlayerPrefs.
                Difficulty = (Difficulties)Enum.Parse(typeof(Difficulties), PlayerPrefs.GetString(Settings.Difficulties, Enum.GetName(typeof(Difficulties), Difficulties.Easy)));
            }
            catch (Exception) { Difficulty = Difficulties.Easy; }
            try
            {
                Controls = (Controls)Enum.Parse(typeof(Controls), PlayerPrefs.GetString(Settings.Controls, Enum.GetName(typeof(Controls), Common.Controls.Default)));
            }
            catch (Exception) { Controls = Controls.Default; }

            // Must come after _maxLevel is loaded, because _maxLevel decides how many results are
            // read.
            LoadLevelResults();
        }

        /// <summary>
        /// Writes MaxLevel and HighScore again, together with the fields that have no write-through
        /// setter. AllPoints is stored only by its setter, and ShowHelp isn't stored at all.
        /// </summary>
        public void SaveSettings()
        {
            PlayerPrefs.SetInt(Settings.MaxLevel, _maxLevel);
            PlayerPrefs.SetInt(Settings.HighScore, _highScore);
            PlayerPrefs.SetInt(Settings.LastLevel, LastLevel);

            PlayerPrefs.SetString(Settings.PlayerName, PlayerName);
            PlayerPrefs.SetString(Settings.PlayerType, Enum.GetName(typeof(PlayerTypes), PlayerType));
            PlayerPrefs.SetString(Settings.SoundMode, Enum.GetName(typeof(SoundMode), SoundMode));
            PlayerPrefs.SetString(Settings.Difficulties, Enum.GetName(typeof(Difficulties), Difficulty));
            PlayerPrefs.SetString(Settings.Controls, Enum.GetName(typeof(Controls), Controls));
        }

        private void LoadLevelResults()
        {
            // Reads Level_1 through Level_MaxLevel, with a missing key giving 0. With MaxLevel 3
            // the list holds the results of levels 1, 2 and 3; with MaxLevel 0 or less it stays
            // empty.
            _levelResults = new List<int>();
            for (int i = 1; i <= _maxLevel; i++)
            {
                int result = 0;
                try { result = PlayerPrefs.GetInt(string.Format("Level_{0}", i), 0); }
                catch (Exception) { result = 0; }
                _levelResults.Add(result);
            }
        }

        /// <summary>
        /// Keeps the better result, in memory and in PlayerPrefs, when the level is already in the
        /// list; a level past the end is appended, which lands at the right index only when level
        /// equals Count + 1.
        /// </summary>
        public void UpdateLevelResult(int level, int result)
        {
            if(_levelResults.Count >= level)
            {
                if(_levelResults[level - 1] >= result) return;
                _levelResults[level - 1] = result;
            }
            else
            {
                _levelResults.Add(result);
            }
            
            PlayerPrefs.SetInt(string.Format("Level_{0}", level), result);
        }

        /// <summary>
        /// Returns the in-memory result for a 1-based level, or 0 when the level is past the end of
        /// the list. A level of 0 or less (index below zero) and a null list before LoadSetting
        /// both throw, are caught, and also give 0.
        /// </summary>
        public int GetStarCount(int level)
        {
            try
            {
                if (_levelResults.Count >= level)
                {
                    return _levelResults[level - 1];
                }
                else
                {
                    return 0;
                }                
            }
            catch (Exception) {
                return 0;
            }
        }

        /// <summary>
        /// Unlock flags live under "PlayerType" followed by the enum's integer value. That key is
        /// separate from the plain "PlayerType" key, which holds the chosen type. Type1 counts as
        /// available when no flag is stored; every other type counts as locked.
        /// </summary>
        public bool CheckPlayerTypeAvailable(PlayerTypes type)
        {
            if(type == PlayerTypes.Type1)
            {
                return PlayerPrefs.GetInt(string.Format("{0}{1}", Settings.PlayerType, (int)type), 1) == 1;
            }
            else
            {
                return PlayerPrefs.GetInt(string.Format("{0}{1}", Settings.PlayerType, (int)type), 0) == 1;
            }
        }

        /// <summary>
        /// Only ever sets the flag to 1; nothing in this class locks a type again.
        /// </summary>
        public void SetPlayerTypeAvailable(PlayerTypes type)
        {
            PlayerPrefs.SetInt(string.Format("{0}{1}", Settings.PlayerType, (int)type), 1);
        }

        /// <summary>
        /// Key names for PlayerPrefs. The per-level result keys and the unlock flag keys are
        /// formatted inline instead.
        /// </summary>
        static class Settings
        {
            public static string PlayerType = "PlayerType";
            public static string SoundMode = "SoundMode";
            public static string PlayerName = "PlayerName";
            public static string MaxLevel = "MaxLevel";
            public static string LastLevel = "LastLevel";
            public static string HighScore = "HighScore";
            public static string Difficulties = "Difficulties";
            public static string Controls = "Controls";
            public static string AllPoints = "AllPoints";
        }
    }
}
