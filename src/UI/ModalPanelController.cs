/*
 * Promo pop-up whose PackageName and visuals are filled in by the end-game scene. Its app button
 * opens that package's Play Store page, and its close button hides the panel.
 */
using Assets.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI
{
    public class ModalPanelController : MonoBehaviour
    {
        public Button CloseButton;
        public Button AppButton;

        public Text AppText;
        
        public string PackageName;        

        void Start()
        {

        }

        void Update()
        {

        }

        public void AppButtonClick()
        {
            Application.OpenURL(string.Format("market://details?id={0}", PackageName));
        }

        public void CloseButtonClick()
        {
            gameObject.SetActive(false);
        }
    }
}
