/*
 * Button that runs the base click handling and then asks the inspector-assigned scene manager to
 * move to character select. Update is overridden empty, so the base per-frame code does not run.
 */
using Common;
using static Common.Enums;
using Library;
using UnityEngine;

namespace SceneCommon
{
    public class BtnNikukyu : ButtonManager
    {
        public SceneBase manager;

        // Use this for initialization
        protected override void Start()
        {
            base.Start();
        }

        // Update is called once per frame
        protected override void Update()
        {
        }

        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            manager.MoveSheen(Shenes.CharSelect);
        }
    }
}
