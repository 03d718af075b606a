/*
 * Moves this object to the target's height in LateUpdate, after that frame's Update has moved the
 * target; SetTarget must come first, or the null _target throws.
 */
using Library;
using UnityEngine;

namespace SelmeRel
{
    /// <summary>
    /// Follows the target's height every frame.
    /// </summary>
    public class TargetCamera : MonoBehaviour
    {
        private GameObject _target;

        public void SetTarget(GameObject target)
        {
            _target = target;
        }

        private void LateUpdate()
        {
            transform.SetPosY(_target.transform.position.y);
        }
    }
}
