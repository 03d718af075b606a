/*
 * On click, adds a bonus of 1000 to the cat's CatMove and then runs it up with BillType.L. The
 * CatMove is looked up once in Start.
 */
using UnityEngine;

namespace SelmeRel
{
    public class BtnClimb : MonoBehaviour
    {
        private CatMove _catMove;

        // Use this for initialization
        private void Start()
        {
            var man = CatManager.Instance;
            _catMove = man.GetCatMove();
        }

        // Update is called once per frame
        private void Update()
        {
        }

        private void OnMouseDown()
        {
            _catMove.AddBonus(1000);
            _catMove.RunUp(CatMove.BillType.L);
        }

        private void OnMouseUp()
        {
        }
    }
}
