/*
 * Lays out a 3-by-6 grid of level buttons from a prefab and tracks which one is highlighted. Each
 * button gets its level number and a reference back to this group. Buttons report clicks through
 * UnselectButton, which clears the previous button's highlight.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{    
    /// <summary>
    /// Builds one page of the level-select grid; page Number starts at level Number * 18 + 1.
    /// </summary>
    public class GroupButtonsController : MonoBehaviour
    {        
        public GameObject LevelButtonPrefab;
        public int Number;

        LevelButtonController _selectedLevelController;

        void Awake()
        {

        }

        void Start()
        {
            // Example: page 1 starts at level 19, after the 3 rows of 6 buttons of page 0.
            int level = Number * 18 + 1;
            
            // Rows sit at y 380, 120 and -140. Columns sit at x -780, -470, -160, 150, 460 and 770
            // in the parent's local space.
            float y = 380f;
            for (int i = 0; i < 3; i++)
            {
                float x = -780f;

                for (int j = 0; j < 6; j++)
                {
                    GameObject buttonObj = Instantiate<GameObject>(LevelButtonPrefab);
                    // Passing false keeps the prefab's local layout instead of preserving its
                    // world position under the new parent.
                    buttonObj.transform.SetParent(this.transform, false);
                    buttonObj.transform.localScale = new Vector3(1, 1, 1);
                    buttonObj.GetComponent<RectTransform>().localPosition = new Vector3(x, y, 0);

                    LevelButtonController controller = buttonObj.GetComponent<LevelButtonController>();                    
                    controller.Level = level;
                    controller.PanelButtonsController = this;

                    // The button for the current score level starts highlighted. The selection is
                    // tracked only within this page.
                    if(level == GameManager.instance.Score.Level)
                    {
                        _selectedLevelController = controller;
                        controller.IsSelected = true;
                    }
                    else
                    {
                        controller.IsSelected = false;
                    }
                    
                    x += 310f;
                    level += 1;
                }

                y -= 260f;
            }
        }

        public void UnselectButton(LevelButtonController controller)
        {
            // Clicking the already selected button leaves it highlighted, because its level
            // matches.
            if(_selectedLevelController != null && _selectedLevelController.Level != controller.Level)
            {
                _selectedLevelController.UnSelected();
            }

            _selectedLevelController = controller;
        }
    }
}
