/*
 * Reports whether the first current touch, cast as a ray from the main camera, strikes the given
 * object's collider before any other collider.
 */
using Lib;
using Common;
using static Common.Enums;
using UnityEngine;

namespace Library
{
    public class TouchMnager : SingletonForScene<TouchMnager>
    {
        public bool IsTouched(GameObject obj)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
            RaycastHit hit = new RaycastHit();
            Physics.Raycast(ray, out hit);
            // A ray that hits nothing leaves the collider null, so a miss counts as not touched.
            if (hit.collider == null)
            {
                return false;
            }
            if (hit.collider.gameObject == obj)
            {
                return true;
            }
            return false;
        }
    }
}
