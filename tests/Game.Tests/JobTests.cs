/*
 * Plays the game through the host's text commands (click, type, pick, swipe, key, wait) and checks
 * the results after each job. It looks at the objects and texts shown, the saved PlayerPrefs and
 * the state of GameManager.instance. Every test first calls Play.Start with its own preferences,
 * which builds a new Host on the shared static engine. The engine's state carries over between
 * tests, which is why the assembly turns off parallel test runs. Run returns the log lines that
 * the commands caused, and some tests check for sounds, opened links or quitting in that log.
 */
using System.IO;
using System.Linq;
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
    /// One test a job, through the player's scenes.
    /// </summary>
    public class JobTests : Play
    {
        /// <summary>
        /// The settings come from PlayerPrefs given before the host starts. After two scene
        /// changes, the same GameManager must remain, with exactly one object holding each manager,
        /// so loading a scene must not create another copy.
        /// </summary>
        [Fact]
        public void StartMakesOneOfEachManagerWithSettingsLoadedAndKeepsThem()
        {
            Start("HighScore=7");
            GameManager manager = GameManager.instance;

            Run("click Menu", "click Store");

            Assert.Same(manager, GameManager.instance);
            Assert.Equal(7, manager.Settings.HighScore);
            Assert.Single(Engine.Objects, o => o.GetComponent<GameManager>() != null);
            Assert.Single(Engine.Objects, o => o.GetComponent<SoundManagerController>() != null);
            Assert.True(Shown("Store"));
        }

        /// <summary>
        /// The saved values are checked only after Play, so editing in the menu alone is not
        /// enough. Picking Difficulty 2 is stored as the text Hard, and the click on SoundOn leaves
        /// SoundOff shown. Level 3 deals 20 cards, while level 1 deals 6 in the tests below.
        /// </summary>
        [Fact]
        public void MenuShowsAndEditsTheSettingsAndPlaySavesThem()
        {
            Start("PlayerName=Bob", "LastLevel=3", "MaxLevel=3", "HighScore=40");
            Run("click Menu");
            Assert.Equal("Bob", Get<InputField>("NameField").text);
            Assert.Equal("3", Text("LevelText"));
            Assert.Equal("40", Text("HighScore"));

            Run("type NameField Ann", "pick Difficulty 2", "pick Controls 0", "click SoundOn");
            Assert.True(Shown("SoundOff"));
            Run("click Play");

            Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
            Assert.Equal("Hard", PlayerPrefs.GetString("Difficulties"));
            Assert.Equal("SoundOff", PlayerPrefs.GetString("SoundMode"));
            Assert.Equal(3, GameManager.instance.Score.Level);
            Assert.Equal(20, Cards().Length);
        }

        /// <summary>
        /// Swiping right from the menu leads to level selection, and swiping up leads to the end
        /// screen.
        /// </summary>
        [Fact]
        public void MenuSwipesLeadToTheirScreens()
        {
            Start();
            Run("click Menu", "swipe right");
            Assert.True(Shown("SelectLevel"));
            Run("click Menu", "swipe up");
            Assert.True(Shown("EndGame"));
        }

        /// <summary>
        /// With MaxLevel=2 and two stars saved for level 1, the first button shows Star2 and
        /// StarEmpty3 but not Star3. Button 2 can be clicked, button 3 is locked, and the second
        /// child of button 3 is active.
        /// </summary>
        [Fact]
        public void SelectLevelShowsLocksAndStarsAndSelects()
        {
            Start("MaxLevel=2", "Level_1=2");
            Run("click Menu", "click SelectLevel");

            Assert.True(Shown("Star2") && !Shown("Star3") && Shown("StarEmpty3"));
            Assert.True(Get<Button>("LevelButton(Clone)", 2).interactable);
            Assert.False(Get<Button>("LevelButton(Clone)", 3).interactable);
            Assert.True(Host.Find("LevelButton(Clone)", 3).transform.GetChild(1).gameObject.activeSelf);

            Run("click LevelButton(Clone) 2", "click Menu");
            Assert.Equal("2", Text("LevelText"));
        }

        /// <summary>
        /// With 250 points the next look costs 200 and shows its lock. Buying it leaves 50 points
        /// and makes Type2 the player type. The look after that cannot be bought with the 50 left.
        /// </summary>
        [Fact]
        public void StoreBuysALookWithPointsAndLocksWhatCostsMore()
        {
            Start("AllPoints=250");
            Run("click Menu", "click Store", "click Right");
            Assert.Equal("200", Text("Price"));
            Assert.True(Shown("CurrentLock"));

            Run("click Buy");
            Assert.Equal("50", Text("AllPoints"));
            Assert.False(Shown("CurrentLock"));
            Assert.Equal(PlayerTypes.Type2, GameManager.instance.Settings.PlayerType);

            Run("click Right");
            Assert.False(Get<Button>("Buy").interactable);
        }

        /// <summary>
        /// The board of level 1 has 6 cards in three pairs. A second card that does not match stays
        /// open, and a third click does nothing until the wait closes both. The timer starts at 100
        /// and shows 99 after one second.
        /// </summary>
        [Fact]
        public void LevelMatchesPairsClosesOthersAndEndsWithPointsAndSkip()
        {
            Start();
            Run("click Play", "click Start");
            var cards = Cards();
            Assert.Equal(6, cards.Length);
            Assert.All(cards.GroupBy(c => c.Type), pair => Assert.Equal(2, pair.Count()));

            // first is card 1, and other is the 1-based position of the first card whose type
            // differs, so the first two clicks never match. For types A,B,A,C,B,C: first=1,
            // other=2, third=3.
            int first = 1, other = cards.Select((c, i) => (c, i)).First(x => x.c.Type != cards[0].Type).i + 1;
            int third = Enumerable.Range(1, 6).First(n => n != first && n != other);
            Run("click Card(Clone) " + first, "click Card(Clone) " + other, "click Card(Clone) " + third);
            Assert.Equal(ButtonState.Opened, cards[other - 1].State);
            Assert.Equal(ButtonState.Closed, cards[third - 1].State);
            Run("wait 1");
            Assert.True(cards.All(c => c.State == ButtonState.Closed && !c.TypeImage.gameObject.activeSelf));
            Assert.Equal("99", Text("TimeText"));

            MatchAll();
            // The points equal the time left, shown as EndLevelScore. It must lie between 90 and
            // 99 after the second that was waited and the three 0.6 s pair waits.
            int left = int.Parse(Text("EndLevelScore"));
            Assert.InRange(left, 90, 99);
            Assert.Equal(left, GameManager.instance.Score.Points);
            Assert.True(Shown("Skip"));
        }

        /// <summary>
        /// Before Start the clock stays at 100 even after a second of waiting. Pausing covers the
        /// board, and clicking Play hides both pause objects again. The sound toggle also works
        /// from the game screen.
        /// </summary>
        [Fact]
        public void HudStartsFrozenPausesResumesTogglesSoundAndLeaves()
        {
            Start();
            Run("click Play", "wait 1");
            Assert.Equal("100", Text("TimeText"));
            Run("click Start", "click Pause");
            Assert.False(Shown("StartPanel"));
            Assert.True(Shown("PauseScene") && Shown("PausePanel"));

            Run("click Play");
            Assert.False(Shown("PauseScene") || Shown("PausePanel"));
            Run("click SoundOn");
            Assert.Equal(SoundMode.SoundOff, GameManager.instance.Settings.SoundMode);
            Run("click Pause", "click Menu");
            Assert.True(Shown("Menu"));
        }

        /// <summary>
        /// Skipping after level 1 saves MaxLevel and LastLevel as 2 and three stars for level 1,
        /// all as strings. After two seconds the board of level 2 shows, with 6 cards like level 1.
        /// </summary>
        [Fact]
        public void NextLevelRecordsTheLevelThenStartsTheNext()
        {
            Start();
            Run("click Play", "click Start");
            MatchAll();
            Run("click Skip");
            Assert.Equal("2", Text("LevelNumber"));
            Assert.Equal("2", PlayerPrefs.GetString("MaxLevel"));
            Assert.Equal("2", PlayerPrefs.GetString("LastLevel"));
            Assert.Equal("3", PlayerPrefs.GetString("Level_1"));

            Run("wait 2");
            Assert.Equal("2", Text("Level"));
            Assert.Equal(6, Cards().Length);
        }

        /// <summary>
        /// A level lasts 100 seconds, so a wait of 100.1 s ends it. A Restart click in the first
        /// half second after GameOver is ignored, and one after that shows StartPanel again.
        /// </summary>
        [Fact]
        public void GameOverComesWhenTimeRunsOutAndHoldsInputHalfASecond()
        {
            Start();
            Run("click Play", "click Start", "wait 100.1");
            Assert.True(Shown("GameOver"));

            Run("click Restart");
            Assert.True(Shown("GameOver"));
            Run("wait 0.5", "click Restart");
            Assert.True(Shown("StartPanel"));
        }

        /// <summary>
        /// Only enabled promos added to ApplicationSettings are used here. They fill AppText1 and
        /// AppText2, and App3 stays hidden. The modal shows the first promo.
        /// </summary>
        [Fact]
        public void EndScreenShowsThePromosAndOpensTheirStorePages()
        {
            Start();
            GameManager.instance.ApplicationSettings.PromoItems.Add(new PromoItem { AppName = "One", PackageName = "com.example.one", Enabled = true });
            GameManager.instance.ApplicationSettings.PromoItems.Add(new PromoItem { AppName = "Two", PackageName = "com.example.two", Enabled = true });
            Run("key Escape");

            Assert.Equal("One", Text("AppText1"));
            Assert.Equal("Two", Text("AppText2"));
            Assert.False(Shown("App3"));
            Assert.Equal("One", Text("ModalAppText"));
            // The market link for the clicked promo's package shows up in Run's log, and Close
            // leads to quit.
            Assert.Contains("open market://details?id=com.example.two", Run("click App2"));
            Assert.Contains("quit", Run("click Close"));
        }

        [Fact]
        public void PauseOverlaySwipeRightGoesToTheMenu()
        {
            Start();
            Run("click Play", "click Start", "click Pause", "swipe right");
            Assert.True(Shown("Menu"));
            Assert.False(Shown("PauseScene"));
        }

        /// <summary>
        /// After SoundOn is clicked, no log line contains "sound" during a whole level, its game
        /// over and the return to the menu.
        /// </summary>
        [Fact]
        public void SoundOffSilencesEverySound()
        {
            Start();
            Assert.Contains("sound Click", Run("click Menu"));
            Run("click SoundOn");
            string log = Run("click Play", "click Start", "wait 100.1", "click Menu");
            Assert.DoesNotContain("sound", log);
        }

        /// <summary>
        /// Once PlayerPrefs is opened on a file, every set writes through to it. Opening the file
        /// again and building a new Host without Start acts as a restart. The file is deleted
        /// before the asserts, so it goes even when one of them fails.
        /// </summary>
        [Fact]
        public void ProgressSurvivesARestart()
        {
            string file = Path.GetTempFileName();
            Start();
            PlayerPrefs.Open(file);
            Run("click Menu", "type NameField Ann", "click Play", "click Start");
            MatchAll();
            Run("click Skip");

            PlayerPrefs.Open(file);
            host = new Host();
            Run("click Menu");
            File.Delete(file);
            Assert.Equal("Ann", Get<InputField>("NameField").text);
            Assert.Equal("2", Text("LevelText"));
        }
    }
}
