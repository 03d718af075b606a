/*
 * Downloads an image and a link text in two coroutines started side by side: the image becomes
 * this object's material texture, and the text becomes the URL opened on click. A download with an
 * error is disposed and changes nothing.
 */
using UnityEngine;
using System.Collections;

namespace Library
{
    public class WebImageLoader : MonoBehaviour
    {
        public string imageUrl;
        public string linkTextUrl;

        private string _openUrl = string.Empty;

        public IEnumerator LoadTexture()
        {
            var www = new WWW(imageUrl);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                www.Dispose();
                yield break;
            }

            if (renderer != null)
            {
                renderer.material.mainTexture = www.texture;
            }
            www.Dispose();
        }


        public IEnumerator LoadUrlText()
        {
            var www = new WWW(linkTextUrl);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                www.Dispose();
                yield break;
            }
            _openUrl = www.text;
            www.Dispose();
        }

        void Start()
        {
            StartCoroutine(LoadTexture());
            StartCoroutine(LoadUrlText());
        }


        void OnMouseDown()
        {
            // Empty until LoadUrlText succeeds, so clicks before the text arrives or after a
            // failed download are ignored.
            if (string.IsNullOrEmpty(_openUrl))
            {
                return;   
            }

            Application.OpenURL(_openUrl);
        }
    }
}
