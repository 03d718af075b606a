using Common;
using static Common.Enums;
using Library;
using UnityEngine;

namespace SceneCommon
{
    /// <summary>
    /// Returns to the title through the SceneBase on the assigned manager object.
    /// </summary>
    public class BtnHome : ButtonManager
    {
        public GameObject manager;

        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            var man = manager.GetComponent<SceneBase>();
            man.MoveSheen(Shenes.Title);
        }
    }
}
