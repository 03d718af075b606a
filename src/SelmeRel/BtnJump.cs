using UnityEngine;

namespace SelmeRel
{
    public class BtnJump : MonoBehaviour
    {
        private CatManager _catMan;
        private CatMove _catMove;

        // Use this for initialization
        private void Start()
        {
            _catMan = CatManager.Instance;
            _catMove = _catMan.GetCatMove();
        }

        // Update is called once per frame
        private void Update()
        {
        }

        /// <summary>
        /// A press makes the cat jump straight away.
        /// </summary>
        private void OnMouseDown()
        {
            _catMove.Jump();
        }
    }
}
