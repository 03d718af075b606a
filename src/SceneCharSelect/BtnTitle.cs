/*
 * Sends the player from character select back to the title scene when clicked, using a scene
 * manager looked up once at start.
 */
using static Common.Enums;
using Lib;

namespace SceneCharSelect
{
    /// <summary>
    /// Returns from character select to the title scene.
    /// </summary>
    public class BtnTitle : NewButtonManager
    {
        private SceneCharSelectManager _man;

        protected override void Start()
        {
            base.Start();
            // Cached here, so each click reuses this manager instead of looking it up again.
            _man = SceneCharSelectManager.GetManager();
        }


        protected override void OnMouseDown()
        {
            base.OnMouseDown();
            _man.MoveSheen(Common.Enums.Shenes.Title);
        }
    }
}
