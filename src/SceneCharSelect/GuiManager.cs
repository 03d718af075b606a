/*
 * Hides the character buttons the player's high score has not yet unlocked, choosing the Japanese
 * or English button set by the manager's language. Buttons are only ever deactivated here, never
 * reactivated.
 */
using Library;
using UnityEngine;
using Lib;

namespace SceneCharSelect
{
    public class GuiManager : SingletonForScene<GuiManager>
    {
        [SerializeField]
        private GameObject[] buttonsEn;
        [SerializeField]
        private GameObject[] buttonsJp;
        private SceneCharSelectManager _man;

        /// <summary>
        /// Each value minus one indexes the button arrays: escape is 0, yokai 1 and title 2.
        /// </summary>
        enum ButtonType
        {
            other,
            escape,
            yokai,
            title,
        }

        void SetButtonEnable()
        {
            var lang = _man.GetLangage();

            var objs = buttonsJp;
            if (lang != SystemLanguage.Japanese)
            {
                objs = buttonsEn;
                // For any language other than Japanese, the escape button is hidden whatever the
                // score.
                objs[(int) ButtonType.escape - 1].SetActive(false);
            }

            // ハイスコアが高いときのみキャラを選択可能
            int hScore = _man.GetHighScore();

            // Thresholds rise by button: below 5000 hides index 0, below 10000 index 1, below
            // 20000 index 2; for example, a score of 12000 hides only index 2.
            if (hScore < 5000)
            {
                objs[(int) ButtonType.escape - 1].SetActive(false);
            }

            if (hScore < 10000)
            {
                objs[(int) ButtonType.yokai - 1].SetActive(false);
            }

            if (hScore < 20000)
            {
                objs[(int) ButtonType.title - 1].SetActive(false);
            }
        }

        protected override void Start()
        {
            base.Start();
            _man = SceneCharSelectManager.GetManager();
            SetButtonEnable();
        }
    }
}
