/*
 * Memory-card board. Start picks one random cover sprite and lays out 6, 12 or 20 card prefabs by
 * difficulty, each given a face index from GetTypes. SetOpenedButton keeps at most two cards open
 * and, on the second, raises a match or mismatch flag. Update turns that flag into a coroutine
 * that removes or closes the pair after half a second and frees both slots. LateUpdate runs the
 * countdown and calls GameOver at zero. Clearing the last pair freezes the timer and awards the
 * remaining seconds as points.
 */
namespace Assets.Scripts
{
    using Assets.Scripts.Common;
    using Assets.Scripts.UI;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    using Random = UnityEngine.Random;

    /// <summary>
    /// Builds the card grid for the chosen difficulty, runs the countdown and compares opened cards
    /// in pairs. cardsLeft holds the number of cards still on the board.
    /// </summary>
    public class WorkPanelController : MonoBehaviour
    {

        public GameObject ImageButtonEasy;

        public GameObject ImageButtonNormal;

        public GameObject ImageButtonHard;

        public List<Sprite> CoverBackgrounds;

        public List<Sprite> TypeImages;

        /// <summary>
        /// Remaining time in seconds. LateUpdate subtracts frame time from it and copies it into
        /// TimeSlider, whose value becomes the bonus when the board is cleared.
        /// </summary>
        public float startingTime = 100f;

        public Slider TimeSlider;

        public Text TimeText;

        private int cardsLeft;

        GameGUIController _gameGuiController;

        private bool levelComplete;

        /// <summary>
        /// The two face-up cards. Null means that slot is free, and both slots are freed only when
        /// the half-second coroutine finishes.
        /// </summary>
        private ImageButtonController _firstButton;
        private ImageButtonController _secondButton;

        /// <summary>
        /// Set by SetOpenedButton and consumed on the next Update, which resets each flag so its
        /// coroutine starts only once.
        /// </summary>
        private bool closeButton;
        private bool hideButton;

        // Use this for initialization
        void Start()
        {
            _gameGuiController = GameObject.FindGameObjectWithTag("GUI").GetComponent<GameGUIController>();

            // The chosen layout method sets the real card count.
            cardsLeft = 0;

            // The cover index is drawn once, so every card shares the same back.
            var coverIndex = GetRandom(CoverBackgrounds.Count);

            // If choosing or building the grid throws, the Normal layout is built instead.
            try
            {
                if (GameManager.instance.Settings.Difficulty == Common.Difficulties.Easy)
                {
                    Easy(coverIndex);
                }
                else if (GameManager.instance.Settings.Difficulty == Common.Difficulties.Normal)
                {
                    Normal(coverIndex);
                }
                else
                {
                    Hard(coverIndex);
                }

            }
            catch
            {
                Normal(coverIndex);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (closeButton)
            {
                StartCoroutine(CloseButtons());

                closeButton = false;
            }

            if (hideButton)
            {

                StartCoroutine(HideButtons());

                hideButton = false;
            }
        }

        protected int GetRandom(int mod)
        {
            // The integer Random.Range excludes its upper bound, so this draws 0..99 and reduces
            // it modulo mod. With mod 6, values 0..3 come up 17 times in 100 and 4..5 come up 16
            // times. A mod of 0 throws DivideByZeroException.
            return Random.Range(0, 100) % mod;
        }

        /// <summary>
        /// Returns capacity slots holding capacity/2 different image indexes, each placed in
        /// exactly two random slots. capacity must be even, and TypeImages.Count must be at least
        /// capacity/2, or the image loop never ends.
        /// </summary>
        private int[] GetTypes(int capacity)
        {
            var list = new int[capacity];

            var usedSlots = new List<int>(capacity);
            var usedImages = new List<int>(capacity / 2);

            for (var i = 0; i < capacity / 2; i++)
            {
                int firstSlot;

                // Redraw until an unused slot appears. On pair i, 2i slots are taken, and because
                // capacity is even a free slot always remains.
                do
                {
                    firstSlot = GetRandom(capacity);
                } while (usedSlots.Contains(firstSlot));

                usedSlots.Add(firstSlot);

                int secondSlot;

                do
                {
                    secondSlot = GetRandom(capacity);
                } while (usedSlots.Contains(secondSlot));

                usedSlots.Add(secondSlot);

                int image;

                do
                {
                    image = GetRandom(TypeImages.Count);
                } while (usedImages.Contains(image));

                usedImages.Add(image);


                // Example with capacity 6: if the first pair draws slots 4 and 1 and image 7, then
                // list[4] and list[1] both hold 7.
                list[firstSlot] = image;
                list[secondSlot] = image;
            }

            return list;
        }

        private void Easy(int coverIndex)
        {
            // Easy is six cards in 3 rows of 2; cardsLeft also serves as the capacity passed to
            // GetTypes.
            cardsLeft = 6;

            int[] types = GetTypes(cardsLeft);
            int cardIndex = 0;

            // Columns sit at local x -335 and 401 (736 apart), and rows at y 664, -21 and -706
            // (685 apart).
            var y = 664.0f;

            for (var i = 0; i < 3; i++)
            {
                var x = -335.0f;

                for (var j = 0; j < 2; j++)
                {
                    var buttonObject = Instantiate(ImageButtonEasy);
                    // Passing false keeps the prefab's local layout under this panel, and the
                    // scale is then forced to 1.
                    buttonObject.transform.SetParent(this.transform, false);
                    buttonObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    var rect = buttonObject.GetComponent<RectTransform>();

                    rect.localPosition = new Vector3(x, y, 0);

                    var imageButton = buttonObject.GetComponent<ImageButtonController>();

                    // Each card gets a back-reference to this controller and its face index;
                    // SetOpenedButton compares these Type values.
                    imageButton.WorkPanelController = this;
                    imageButton.Type = types[cardIndex];
                    imageButton.SetImages(TypeImages[types[cardIndex]], CoverBackgrounds[coverIndex]);

                    x += 736.0f;

                    // cardIndex walks the types array row by row, covering 0..5 here.
                    cardIndex++;
                }

                y -= 685.0f;
            }
        }

        private void Normal(int coverIndex)
        {
            // Normal is 12 cards in 4 rows of 3: columns at x -551, -1 and 549, and rows at y 664,
            // 102, -460 and -1022.
            cardsLeft = 12;

            int[] types = GetTypes(cardsLeft);
            int cardIndex = 0;

            var y = 664.0f;

            for (var i = 0; i < 4; i++)
            {
                var x = -551.0f;

                for (var j = 0; j < 3; j++)
                {
                    var buttonObject = Instantiate(ImageButtonNormal);
                    buttonObject.transform.SetParent(this.transform, false);
                    buttonObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    var rect = buttonObject.GetComponent<RectTransform>();

                    rect.localPosition = new Vector3(x, y, 0);

                    var imageButton = buttonObject.GetComponent<ImageButtonController>();

                    imageButton.WorkPanelController = this;
                    imageButton.Type = types[cardIndex];
                    imageButton.SetImages(TypeImages[types[cardIndex]], CoverBackgrounds[coverIndex]);

                    x += 550.0f;

                    cardIndex++;
                }

                y -= 562.0f;
            }
        }

        private void Hard(int coverIndex)
        {
            // Hard is 20 cards in 5 rows of 4: columns at x -695, -246, 203 and 652, and rows 476
            // apart starting at 664.
            cardsLeft = 20;

            int[] types = GetTypes(cardsLeft);
            int cardIndex = 0;

            var y = 664.0f;

            for (var i = 0; i < 5; i++)
            {
                var x = -695.0f;

                for (var j = 0; j < 4; j++)
                {
                    var buttonObject = Instantiate(ImageButtonHard);
                    buttonObject.transform.SetParent(this.transform, false);
                    buttonObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                    var rect = buttonObject.GetComponent<RectTransform>();

                    rect.localPosition = new Vector3(x, y, 0);

                    var imageButton = buttonObject.GetComponent<ImageButtonController>();

                    imageButton.WorkPanelController = this;
                    imageButton.Type = types[cardIndex];
                    imageButton.SetImages(TypeImages[types[cardIndex]], CoverBackgrounds[coverIndex]);

                    x += 449.0f;

                    cardIndex++;
                }

                y -= 476.0f;
            }
        }

        void LateUpdate()
        {
            // Once the last pair is cleared, the timer freezes and the slider keeps the value used
            // for scoring.
            if (levelComplete)
            {
                return;
            }

            startingTime -= Time.deltaTime;
            TimeSlider.value = startingTime;

            // Shown as whole seconds; for example, 42.6 displays as 43.
            TimeText.text = Math.Round(TimeSlider.value, 0).ToString();

            if (startingTime <= 0f)
            {
                // Time is clamped to zero before GameOver is called.
                startingTime = 0f;
                GameManager.instance.GameOver();
            }
        }

        private IEnumerator CloseButtons()
        {
            // The wait lets the player see both mismatched faces before they turn back.
            yield return new WaitForSeconds(0.5f);
            _firstButton.State = ButtonState.Closed;
            _secondButton.State = ButtonState.Closed;

            // The slots are freed only now, so SetOpenedButton refuses a third card during the
            // delay.
            _firstButton = null;
            _secondButton = null;
        }

        private IEnumerator HideButtons()
        {
            yield return new WaitForSeconds(0.5f);

            _firstButton.State = ButtonState.End;
            _secondButton.State = ButtonState.End;

            // Each match removes two cards, so an Easy board is cleared after three matches.
            cardsLeft -= 2;

            if (cardsLeft == 0)
            {

                levelComplete = true;

                // Convert.ToInt32 rounds the remaining time to the nearest whole number (ties go
                // to even), so 37.6 seconds gives 38 points.
                GameManager.instance.Score.IncreasePoints(Convert.ToInt32(TimeSlider.value));

                _gameGuiController.ShowSkipButton(Convert.ToInt32(TimeSlider.value));
            }

            _firstButton = null;
            _secondButton = null;
        }

        public bool SetOpenedButton(ImageButtonController buttonController)
        {
            // While two cards are open and waiting for their coroutine, any further opening is
            // refused with false.
            if (_firstButton != null && _secondButton != null)
            {
                return false;
            }

            // The first card is only remembered here; the comparison happens when the second
            // arrives.
            if (_firstButton == null)
            {
                _firstButton = buttonController;

                return true;
            }

            _secondButton = buttonController;

            // Cards match by the face index set from GetTypes.
            if (_secondButton.Type == _firstButton.Type)
            {
                // The flags are read only in Update, so the coroutine starts on the next frame
                // rather than inside this call.
                hideButton = true;
            }
            else
            {
                closeButton = true;
            }

            return true;
        }
    }
}
