/*
 * Builds each screen's objects in code. BuildPrefabs runs once from the Host constructor and makes
 * the reusable templates. Build runs on every scene load: it makes the screen's root controller
 * and its child objects, fills the controller's fields and wires button and dropdown listeners to
 * its handlers. The helpers Obj, Btn, Txt, Img and Drop each make one named child under a given
 * component. The names given here are the names that commands look up and that the screen prints.
 * Sprites and audio clips are bare objects that carry only a name, so scripts can swap them and
 * the printout shows which one is in place.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The scenes and prefabs, built in code as the editor would hold them, named and wired as
    /// DESIGN.md gives them.
    /// </summary>
    public partial class Host
    {
        /// <summary>
        /// These templates are kept for the whole run, because Build hands them to scenes again
        /// each time those scenes load.
        /// </summary>
        GameObject _gameManager, _soundManager, _levelPanel, _card;

        /// <summary>
        /// Built outside any scene, so they stay templates until cloned.
        /// </summary>
        void BuildPrefabs()
        {
            _gameManager = new GameObject("GameManager");
            // GameManager.Awake looks up GameSettings on its own object, so both components must
            // sit on this template. A clone wakes its components in the order they were added.
            _gameManager.AddComponent<GameSettings>();
            _gameManager.AddComponent<GameManager>();

            _soundManager = new GameObject("SoundManager");
            // The list order must match the Sounds indexes, Click 0 through LevelUp 4. Reordering
            // the names changes which clip each index plays.
            _soundManager.AddComponent<SoundManagerController>().Sounds =
                new[] { "Click", "Ready", "Go", "GameOver", "LevelUp" }.Select(n => new AudioClip { name = n }).ToList();

            // The button template is not kept in a field; it lives on as the panel's
            // LevelButtonPrefab. When it is cloned, its click listener is pointed at the clone's
            // own controller, because Clone retargets listeners that point inside the copied tree.
            var levelButton = new GameObject("LevelButton");
            levelButton.AddComponent<Image>();
            var button = levelButton.AddComponent<Button>();
            var level = levelButton.AddComponent<LevelButtonController>();
            button.onClick.AddListener(level.ButtonClick);
            level.ButtonText = Txt(levelButton.transform, "Text");
            level.LockImage = Img(levelButton.transform, "Lock", "Lock");
            level.ImageStar1 = Img(levelButton.transform, "Star1", "Star");
            level.ImageStar2 = Img(levelButton.transform, "Star2", "Star");
            level.ImageStar3 = Img(levelButton.transform, "Star3", "Star");
            level.ImageStarEmpty1 = Img(levelButton.transform, "StarEmpty1", "StarEmpty");
            level.ImageStarEmpty2 = Img(levelButton.transform, "StarEmpty2", "StarEmpty");
            level.ImageStarEmpty3 = Img(levelButton.transform, "StarEmpty3", "StarEmpty");

            _levelPanel = new GameObject("LevelPanel");
            // The panel template holds only its script and the reference to the button template;
            // it has no buttons of its own.
            _levelPanel.AddComponent<GroupButtonsController>().LevelButtonPrefab = levelButton;

            _card = new GameObject("Card");
            _card.AddComponent<Image>();
            _card.AddComponent<Button>();
            // The card's Type and Cover images start with no sprite, so until a script assigns one
            // the screen shows no sprite name for them.
            var card = _card.AddComponent<ImageButtonController>();
            card.TypeImage = Img(_card.transform, "Type");
            card.CoverImage = Img(_card.transform, "Cover");
        }

        void Build(string scene)
        {
            switch (scene)
            {
                case "Start":
                    var loader = new GameObject("Loader").AddComponent<Loader>();
                    // GameManager.Awake keeps only the first instance and destroys any later copy
                    // that wakes, so a second trip to Start does not leave two managers in play.
                    loader.gameManager = _gameManager;
                    loader.soundManager = _soundManager;
                    var start = Controller<StartSceneController>("StartScene");
                    Btn(start, "Play", start.PlayButtonClick);
                    Btn(start, "Menu", start.MenuButtonClick);
                    Btn(start, "Rate", start.RateAppButtonClick);
                    Btn(start, "Leaderboard", start.LeaderboardButtonClick);
                    Btn(start, "Exit", start.ExitButtonClick);
                    break;
                case "Menu":
                    var menu = Controller<SettingsSceneController>("Menu");
                    // NameField is a bare InputField, and its text is what "type NameField TEXT"
                    // sets.
                    menu.NameField = Obj("NameField", menu).AddComponent<InputField>();
                    menu.LevelText = Txt(menu, "LevelText");
                    menu.HighScoreValueText = Txt(menu, "HighScore");
                    // Buttons stored in a controller field are the only ones the controller can
                    // reach directly; the rest are tied to it only through their listener.
                    menu.SoundButtonOn = Btn(menu, "SoundOn", menu.SoundOnButtonClick);
                    menu.SoundButtonOff = Btn(menu, "SoundOff", menu.SoundOffButtonClick);
                    Btn(menu, "Play", menu.PlayButtonClick);
                    Btn(menu, "Exit", menu.ExitButtonClick);
                    Btn(menu, "SelectLevel", menu.SelectLevelButtonClick);
                    Btn(menu, "Store", menu.StoreButtonClick);
                    // Drop passes no index to the handler, so DifficultyDropdownChanged and
                    // ControlsDropdownChanged have to read the value from their dropdown field.
                    menu.DifficultyDropdown = Drop(menu, "Difficulty", menu.DifficultyDropdownChanged);
                    menu.ControlsDropdown = Drop(menu, "Controls", menu.ControlsDropdownChanged);
                    menu.PlayerImage = Img(menu, "PlayerImage");
                    // This gives ten sprites, Player1 to Player10, the same count as the
                    // PlayerTypes values.
                    menu.Images = Sprites("Player", 10);
                    break;
                case "SelectLevel":
                    var select = Controller<SelectLevelSceneController>("SelectLevel");
                    select.LevelPanelPrefab = _levelPanel;
                    // Left is wired to the handler that goes down in levels, and Right to the one
                    // that goes up.
                    select.LeftButton = Btn(select, "Left", select.DownLevelClickButton);
                    select.RightButton = Btn(select, "Right", select.UpLevelsClickButton);
                    Btn(select, "Menu", select.MenuButtonClick);
                    break;
                case "Store":
                    var store = Controller<StoreSceneController>("Store");
                    store.LeftImage = Img(store, "LeftImage");
                    store.LeftLockImage = Img(store, "LeftLock", "Lock");
                    store.CurrentImage = Img(store, "CurrentImage");
                    store.CurrentLockImage = Img(store, "CurrentLock", "Lock");
                    store.RightImage = Img(store, "RightImage");
                    store.RightLockImage = Img(store, "RightLock", "Lock");
                    store.PriceText = Txt(store, "Price");
                    store.AllPointsText = Txt(store, "AllPoints");
                    Btn(store, "Left", store.LeftButtonClick);
                    Btn(store, "Right", store.RightButtonClick);
                    store.BuyButton = Btn(store, "Buy", store.BuyButtonClick);
                    Btn(store, "Menu", store.MenuButtonClick);
                    store.Images = Sprites("Player", 10);
                    break;
                case "NextLevel":
                    // This root is made directly rather than through Controller, so it never gets
                    // a gesture controller.
                    var next = new GameObject("NextLevel").AddComponent<NextLevelSceneController>();
                    next.LevelNumber = Txt(next, "LevelNumber");
                    break;
                case "Game":
                    // GUI is the only object built here with a tag, so scripts can find it by the
                    // tag "GUI".
                    var gui = new GameObject("GUI") { tag = "GUI" }.AddComponent<GameGUIController>();
                    Btn(gui, "Pause", gui.PauseButtonClick);
                    // PausePanel and StartPanel are plain child objects. Making one inactive hides
                    // everything under it on the screen, because Tree stops at inactive objects.
                    gui.PausePanel = Obj("PausePanel", gui);
                    gui.PauseTextLabel = Txt(gui, "PauseText", "Pause");
                    gui.PlayButton = Btn(gui, "Play", gui.ResumeButtonClick);
                    gui.MenuButton = Btn(gui, "Menu", gui.MenuButtonClick);
                    gui.SkipButton = Btn(gui, "Skip", gui.SkipButtonClick);
                    gui.SoundButtonOn = Btn(gui, "SoundOn", gui.SoundOnButtonClick);
                    gui.SoundButtonOff = Btn(gui, "SoundOff", gui.SoundOffBtuunClick);
                    gui.StartPanel = Obj("StartPanel", gui);
                    // The panel's Transform is passed as the parent, so Start sits under
                    // StartPanel rather than directly under GUI.
                    Btn(gui.StartPanel.transform, "Start", gui.StartButtonClick);
                    // The texts given here are what the screen shows until a script changes them.
                    gui.PointsValueLabel = Txt(gui, "Points", "0");
                    gui.LevelValueLabel = Txt(gui, "Level");
                    gui.ImageStar1 = Img(gui, "Star1", "Star");
                    gui.ImageStar2 = Img(gui, "Star2", "Star");
                    gui.ImageStar3 = Img(gui, "Star3", "Star");
                    gui.EndLevelPointTextLabel = Txt(gui, "EndLevelPoints", "Points");
                    gui.EndLevelScoreTextLabel = Txt(gui, "EndLevelScore");
                    gui.EndStar = Img(gui, "EndStar", "Star");
                    gui.HighScoreText = Txt(gui, "HighScoreText", "High score");

                    var work = new GameObject("WorkPanel").AddComponent<WorkPanelController>();
                    // A single card template serves Easy, Normal and Hard alike.
                    work.ImageButtonEasy = work.ImageButtonNormal = work.ImageButtonHard = _card;
                    // These are named Cover1 to Cover3 and Image1 to Image10.
                    work.CoverBackgrounds = Sprites("Cover", 3);
                    work.TypeImages = Sprites("Image", 10);
                    work.TimeSlider = Obj("Time", work).AddComponent<Slider>();
                    work.TimeText = Txt(work, "TimeText");
                    break;
                case "GameOver":
                    var over = Controller<GameOverSceneController>("GameOver");
                    Btn(over, "Restart", over.RestartButtonClick);
                    Btn(over, "Menu", over.MenuButtonClick);
                    Btn(over, "Exit", over.ExitButtonClick);
                    break;
                case "EndGame":
                    var end = Controller<EndGameSceneController>("EndGame");
                    end.AppButton1 = Btn(end, "App1", end.App1ButtonClick);
                    end.AppText1 = Txt(end, "AppText1");
                    end.AppButton2 = Btn(end, "App2", end.App2ButtonClick);
                    end.AppText2 = Txt(end, "AppText2");
                    end.AppButton3 = Btn(end, "App3", end.App3ButtonClick);
                    end.AppText3 = Txt(end, "AppText3");
                    Btn(end, "Close", end.CloseButtonClick);
                    // The modal is a child of EndGame with its own controller, and its buttons and
                    // text hang under the modal object. EndGame stores the modal's GameObject, not
                    // its controller.
                    var modal = Obj("ModalPanel", end).AddComponent<ModalPanelController>();
                    modal.CloseButton = Btn(modal, "ModalClose", modal.CloseButtonClick);
                    modal.AppButton = Btn(modal, "ModalApp", modal.AppButtonClick);
                    modal.AppText = Txt(modal, "ModalAppText");
                    end.ModalPanel = modal.gameObject;
                    break;
                case "Pause":
                    // The Pause scene holds only its root. GameManager.Pause loads it on top of
                    // Game, and Resume unloads it.
                    Controller<PauseSceneController>("PauseScene");
                    break;
            }
        }

        /// <summary>
        /// A screen's root object; a SceneController also gets its swipe gestures.
        /// </summary>
        static T Controller<T>(string name) where T : Component
        {
            var go = new GameObject(name);
            T controller = go.AddComponent<T>();
            // The check is made on the instance, so any subclass of SceneController also gets
            // gestures. The gesture component is added after the controller on the same object.
            if (controller is SceneController) go.AddComponent<SimpleDirectionGestureController>();
            return controller;
        }

        static GameObject Obj(string name, Component parent)
        {
            var go = new GameObject(name);
            // Passing false keeps the child's local position and scale as they are rather than
            // preserving its world placement.
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static Button Btn(Component parent, string name, UnityAction click)
        {
            GameObject go = Obj(name, parent);
            go.AddComponent<Image>();
            Button button = go.AddComponent<Button>();
            button.onClick.AddListener(click);
            return button;
        }

        static Text Txt(Component parent, string name, string text = "")
        {
            Text label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static Image Img(Component parent, string name, string sprite = null)
        {
            Image image = Obj(name, parent).AddComponent<Image>();
            // With no sprite name, the Image has no sprite, and Screen prints nothing in angle
            // brackets for it.
            image.sprite = sprite == null ? null : new Sprite { name = sprite };
            return image;
        }

        static Dropdown Drop(Component parent, string name, UnityAction changed)
        {
            Dropdown dropdown = Obj(name, parent).AddComponent<Dropdown>();
            // The new index is dropped here; only the handler call goes through.
            dropdown.onValueChanged.AddListener(value => changed());
            return dropdown;
        }

        static List<Sprite> Sprites(string prefix, int count)
        {
            // Numbering starts at 1: Sprites("Cover", 3) gives Cover1, Cover2 and Cover3, and a
            // count of 0 gives an empty list.
            return Enumerable.Range(1, count).Select(i => new Sprite { name = prefix + i }).ToList();
        }
    }
}
