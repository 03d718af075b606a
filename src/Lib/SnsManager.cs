/*
 * Posts text and a URL to Twitter, Facebook or LINE from a coroutine, optionally attaching a
 * screenshot. SendSneAndCapture deletes the old image, requests a new screenshot and sets
 * _useCapture, so the coroutine waits until the file exists before posting; SendSns alone does not
 * wait unless a capture is pending. The image lives in the persistent data folder and is deleted
 * at Start and at OnDestroy.
 */
using UnityEngine;
using System.Collections;


namespace Lib
{
	/// <summary>
	/// Registers under SingletonForScene&lt;SnsManager&gt;, so a subclass is stored under the
	/// SnsManager type.
	/// </summary>
	public class SnsManager : SingletonForScene<SnsManager>
	{
		static private string _imageName = "sns_send_picture.png";
		private bool _useCapture;

		private IEnumerator Coroutine_PostMessage(SocialConector.ServiceType type, string text, string url)
		{
			// Stays empty when no capture is pending.
			string imgPath = string.Empty;
			if(_useCapture)
			{
				imgPath = GetCaptureImagePath();

				// GetCaptureImagePath never returns null, so this wait runs whenever a capture is
				// pending.
				if(imgPath != null)
				{
					while(!System.IO.File.Exists(imgPath))
					{
						yield return 0;
					}
				}
			}
			
			switch(type)
			{
			case SocialConector.ServiceType.twitter:
				SocialConector.PostMessage(type, text, url, imgPath);
				break;
			case SocialConector.ServiceType.facebook:
				// Facebook gets the URL appended to the text as well as passed on its own.
				SocialConector.PostMessage(type, text + " " + url, url, imgPath);
				break;
			case SocialConector.ServiceType.line:
				// LINE is reached by opening a URL holding the UTF-8 escaped text, a space and the
				// URL, with no image.
				Application.OpenURL("http://line.naver.jp/R/msg/text/?"+ WWW.EscapeURL(text, System.Text.Encoding.UTF8) + WWW.EscapeURL(" ") + WWW.EscapeURL(url, System.Text.Encoding.UTF8));
				break;
			}

			// Cleared after posting, so the next plain SendSns does not wait for an image.
			_useCapture = false;
            yield break;
        }

        private static void SetImageName(string imageName)
		{
			_imageName = imageName;
		}

		//撮影後にメッセージ送信
		public void SendSneAndCapture(SocialConector.ServiceType type, string text, string url)
		{
			Capture();
			SendSns(type, text, url);
		}

		//メッセージ送信
		public void SendSns(SocialConector.ServiceType type, string text, string url)
		{
			StartCoroutine(Coroutine_PostMessage(type, text, url));
		}

		//イメージ削除
		public void DeleteImage()
		{
			string path = GetCaptureImagePath();
			if(System.IO.File.Exists(path))
			{
				Library.FileManager.DeleteFile(path);
			}
		}

		private string GetCaptureImagePath()
		{
			string imgPath = string.Empty;
			
			//イメージ指定があれば優先
			if(imgPath == string.Empty)
			{
				// Builds the full path in persistentDataPath from _imageName, the same name
				// Capture passes to the screenshot call.
				imgPath = Application.persistentDataPath + "/" + _imageName;
			}

			return imgPath;
		}

		
		/// <summary>
		/// スクリーンショットを撮影
		/// </summary>
		private void Capture()
		{
			// The earlier screenshot goes first, so the wait is for this one.
			DeleteImage();
			//指定して撮影
			Application.CaptureScreenshot(_imageName);
			_useCapture = true;
		}

		protected override void Start ()
		{
			base.Start();
			DeleteImage();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			DeleteImage();
		}
	}
}
