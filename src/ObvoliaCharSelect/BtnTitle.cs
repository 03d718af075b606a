using static Common.Enums;
using Lib;

namespace ObvoliaCharSelect
{
    /// <summary>
    /// Returns from character select to the title scene.
    /// </summary>
    public class BtnTitle : NewButtonManager
    {
        private ObvoliaCharSelectManager _man;

        protected override void Start()
        {
            base.Start();
            _man = ObvoliaCharSelectManager.GetManager();
        }


        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            _man.MoveSheen(Common.Enums.Shenes.Title);
        }
    }
}
