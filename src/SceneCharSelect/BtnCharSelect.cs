/*
 * Character-select button that stores its inspector-set cat type with the scene manager and then
 * moves to the jump game scene. The type is stored first, so it is already set when the scene
 * change begins.
 */
using static Common.Enums;
using Lib;

namespace SceneCharSelect
{
    public class BtnCharSelect : NewButtonManager
    {
        [UnityEngine.SerializeField]
        private Common.Enums.CatTypes _catType;
        private SceneCharSelectManager _man;

        protected override void Start()
        {
            base.Start();
            _man = SceneCharSelectManager.GetManager();
        }


        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            _man.SetSelectChar(_catType);
            _man.MoveSheen(Common.Enums.Shenes.JumpGame);
        }
    }
}
