/*
 * Level-group browser that shows one instantiated panel prefab at a time, numbered by
 * currentNumber. Moving up or down destroys the current panel and builds a new one with the new
 * number, so only one group exists at a time. Escape and the Menu key both return to the menu.
 */
namespace Assets.Scripts.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    public class SelectLevelSceneController : SceneController
    {
        #region Constructors and Destructors

        public GameObject LevelPanelPrefab;

        public Button LeftButton;

        public Button RightButton;

        /// <summary>
        /// The single live panel instance; it is replaced, never reused, on each page change.
        /// </summary>
        private GameObject currentGroup;

        /// <summary>
        /// Zero-based group number. DownLevelClickButton stops it going below 0, and no upper bound
        /// is applied here.
        /// </summary>
        private int currentNumber;

        public SelectLevelSceneController()
        {
        }

        #endregion

        #region Methods

        private void Awake()
        {
        }

        private void Start()
        {
            CreateGroupButtons();
        }

        private void CreateGroupButtons()
        {
            currentGroup = Instantiate(LevelPanelPrefab);
            currentGroup.transform.SetParent(this.transform, false);
            currentGroup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            GroupButtonsController groupButtonsController = currentGroup.GetComponent<GroupButtonsController>();

            groupButtonsController.Number = currentNumber;
        }

        private void OnGUI()
        {
            // Runs on every GUI event, so the left button disables itself on group 0 without the
            // click handlers touching it.
            LeftButton.interactable = currentNumber != 0;
        }

        private void Update()
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                MenuButtonClick();
            }

            if (Input.GetKey(KeyCode.Menu))
            {
                MenuButtonClick();
            }
        }

        public override void onLeft()
        {

        }

        public override void onRight()
        {

        }

        #endregion

        public void UpLevelsClickButton()
        {
            SoundManagerController.instance.PlaySound(Common.Sounds.Click);

            currentNumber++;
            // Deactivating first hides the old panel at once, because Destroy only takes effect at
            // the end of the frame.
            currentGroup.SetActive(false);
            Destroy(currentGroup);
            CreateGroupButtons();
        }

        public void DownLevelClickButton()
        {
            if (currentNumber == 0)
            {
                return;
            }

            SoundManagerController.instance.PlaySound(Common.Sounds.Click);

            currentNumber--;
            currentGroup.SetActive(false);
            Destroy(currentGroup);
            CreateGroupButtons();
        }
    }
}
