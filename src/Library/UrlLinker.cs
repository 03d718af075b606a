/*
 * Opens the inspector-set url through Application.OpenURL when this object's collider is clicked.
 */
using UnityEngine;


namespace Library
{
    public class UrlLinker : MonoBehaviour
    {
        public string url;

        void Start()
        {
        }

        void Update()
        {
        }


        void OnMouseDown()
        {
            Application.OpenURL(url);
        }
    }
}
