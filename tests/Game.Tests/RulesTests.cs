/*
 * Checks game rules through xUnit tests built on Play. Some tests load GameSettings directly from
 * key=value preference strings. Others start the game and drive it with Run commands, faked
 * touches and frames. They then assert on settings, stored preferences and the shown UI. Each
 * settings test calls LoadSetting before querying, and each game test calls Start before Run.
 */
using Assets.Scripts;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Environment;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, grouped by the part that holds them.
    /// </summary>
    public class RulesTests : Play
    {
        /// <summary>
        /// Calls Prefs before creating the component so the strings are in place when LoadSetting
        /// runs on the fresh GameSettings.
        /// </summary>
        static GameSettings LoadSettings(params string[] prefs)
        {
            Prefs(prefs);
            var settings = new GameObject().AddComponent<GameSettings>();
            settings.LoadSetting();
            return settings;
        }

        [Fact]
        public void SettingsFallBackWhenAStoredNameNoLongerExists()
        {
            // Every stored name here lies outside its enum, so each setting must fall back to its
            // first or default value, and Easy must be written back under Difficulties.
            var settings = LoadSettings("PlayerType=Type99", "SoundMode=Loud", "Difficulties=Crazy", "Controls=Tilt");

            Assert.Equal(PlayerTypes.Type1, settings.PlayerType);
            Assert.Equal(SoundMode.SoundOff, settings.SoundMode);
            Assert.Equal(Difficulties.Easy, settings.Difficulty);
            Assert.Equal(Controls.Default, settings.Controls);
            Assert.Equal("Easy", PlayerPrefs.GetString("Difficulties"));
        }

        [Fact]
        public void UpdateLevelResultKeepsTheBetterResult()
        {
            var settings = LoadSettings("MaxLevel=3");

            // A 3-star result followed by a 1-star result for level 1 must leave 3, both in memory
            // and under Level_1. Level 4 was never set and reads 0.
            settings.UpdateLevelResult(1, 3);
            settings.UpdateLevelResult(1, 1);

            Assert.Equal(3, settings.GetStarCount(1));
            Assert.Equal(3, PlayerPrefs.GetInt("Level_1"));
            Assert.Equal(0, settings.GetStarCount(4));
        }

        [Fact]
        public void OnlyTheFirstPlayerTypeIsFreeUntilAnotherIsBought()
        {
            var settings = LoadSettings();
            Assert.True(settings.CheckPlayerTypeAvailable(PlayerTypes.Type1));
            Assert.False(settings.CheckPlayerTypeAvailable(PlayerTypes.Type2));

            settings.SetPlayerTypeAvailable(PlayerTypes.Type2);
            Assert.True(settings.CheckPlayerTypeAvailable(PlayerTypes.Type2));
        }

        /// <summary>
        /// Worked cases: 33 seconds left gives 1 star, 34 gives 2, and 67 and 100 give 3. The
        /// seconds added as points must also end up in AllPoints.
        /// </summary>
        [Theory]
        [InlineData(33, 1)]
        [InlineData(34, 2)]
        [InlineData(67, 3)]
        [InlineData(100, 3)]
        public void LevelUpGivesAStarForEachThirdOfTheTimeLeft(int secondsLeft, int stars)
        {
            Start();
            Run("click Play");
            GameManager.instance.Score.IncreasePoints(secondsLeft);
            GameManager.instance.LevelUp();

            Assert.Equal(stars, GameManager.instance.Settings.GetStarCount(1));
            Assert.Equal(secondsLeft, GameManager.instance.Settings.AllPoints);
        }

        [Fact]
        public void NormalBoardHasTwelveCards()
        {
            Start("Difficulties=Normal");
            Run("click Play");
            Assert.Equal(12, Cards().Length);
        }

        [Fact]
        public void StoreWrapsAroundAtBothEnds()
        {
            Start();
            // Left from the first type wraps to Player10 with Player1 on its right. Right then
            // returns to Player1 with Player10 on its left.
            Run("click Menu", "click Store", "click Left");
            Assert.Equal("Player10", Get<Image>("CurrentImage").sprite.name);
            Assert.Equal("Player1", Get<Image>("RightImage").sprite.name);

            Run("click Right");
            Assert.Equal("Player1", Get<Image>("CurrentImage").sprite.name);
            Assert.Equal("Player10", Get<Image>("LeftImage").sprite.name);
        }

        [Fact]
        public void LevelSelectPagesHoldEighteenLevelsEach()
        {
            // With MaxLevel 20, the second page's first button reads 19, so a page holds 18
            // levels, and Left is enabled there to return to level 1.
            Start("MaxLevel=20");
            Run("click Menu", "click SelectLevel", "click Right");
            Assert.Equal("19\nLevel", Host.Find("LevelButton(Clone)").transform.GetChild(0).GetComponent<Text>().text);
            Assert.True(Get<Button>("LevelButton(Clone)", 2).interactable);
            Assert.True(Get<Button>("Left").interactable);

            Run("click Left");
            Assert.Equal("1\nLevel", Host.Find("LevelButton(Clone)").transform.GetChild(0).GetComponent<Text>().text);
        }

        /// <summary>
        /// Simulates one swipe from (500,500) by (x,y): a Began touch and an Ended touch, each in
        /// its own frame. It then clears touches and waits briefly so the result can show.
        /// </summary>
        void Drag(float x, float y)
        {
            Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) } };
            Engine.Frame();
            Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(500 + x, 500 + y) } };
            Engine.Frame();
            Input.touches = new Touch[0];
            Run("wait 0.05");
        }

        [Fact]
        public void SwipesUnder150PixelsAreIgnoredAndEqualAxesCountAsVertical()
        {
            Start();
            Run("click Menu");
            // A 100 by 100 drag is under the 150-pixel limit and leaves Menu shown. A 200 by 200
            // drag has equal axes, counts as vertical and opens EndGame.
            Drag(100, 100);
            Assert.True(Shown("Menu"));

            Drag(200, 200);
            Assert.True(Shown("EndGame"));
        }

        [Fact]
        public void EndScreenHidesTheModalWhenTheFirstPromoIsDisabled()
        {
            Start();
            // The first promo is disabled and the second enabled. After Escape, the modal and App1
            // must be hidden while AppText2 shows the second name.
            GameManager.instance.ApplicationSettings.PromoItems.Add(new PromoItem { AppName = "One", Enabled = false });
            GameManager.instance.ApplicationSettings.PromoItems.Add(new PromoItem { AppName = "Two", Enabled = true });
            Run("key Escape");

            Assert.False(Shown("ModalPanel") || Shown("App1"));
            Assert.Equal("Two", Text("AppText2"));
        }
    }
}
