/*
 * IsPushed becomes true on click and is never reset in this class.
 */
using Common;
using UnityEngine;
using Library;
using Lib;

namespace SelmeRel
{
    public class BtnExit : ButtonManager
    {
        public bool IsPushed;

        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            IsPushed = true;
        }
    }
}
