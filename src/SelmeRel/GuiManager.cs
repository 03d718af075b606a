using Lib;
using UnityEngine;

namespace SelmeRel
{
    /// <summary>
    /// Holds the jump game's exit button.
    /// </summary>
    public class GuiManager : SingletonForScene<GuiManager>
    {
        [SerializeField]
        private BtnExit _btnExit;

        public BtnExit GetBtnExit()
        {
            return _btnExit;
        }
    }
}
