using Common;
using static Common.Enums;
using Library;
using UnityEngine;

namespace ObvoliaCommon
{
    /// <summary>
    /// Returns to the title through the ObvoliaBase on the assigned manager object.
    /// </summary>
    public class BtnHome : ButtonManager
    {
        public GameObject manager;

        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            var man = manager.GetComponent<ObvoliaBase>();
            man.MoveSheen(Shenes.Title);
        }
    }
}
