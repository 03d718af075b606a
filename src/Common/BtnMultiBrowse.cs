/*
 * A button that opens an address chosen by platform when pressed: the iOS field on iPhone, the
 * Android field on Android, and otherwise a fixed web page.
 */
using UnityEngine;

namespace Common
{
	public class BtnMultiBrowse : Lib.NewButtonManager
	{
		[SerializeField] 
	    private string _AndroidUrl = "market://search?q=pub:bralalioApps";

		[SerializeField] 
		private string _iOSUrl = "itms-apps://itunes.com/apps/BRALALIO";

        protected override void OnMouseDown()
        {
			base.OnMouseDown();
			// This is the fallback for every platform other than iPhone and Android, such as the
			// editor or a desktop build.
			string url = "http://apps.bralalio.example/jp/";
			switch(Application.platform)
			{
			case RuntimePlatform.IPhonePlayer:
				url = _iOSUrl;
				break;
			case RuntimePlatform.Android:
				url = _AndroidUrl;
				break;
			}
			Application.OpenURL(url);
        }
    }
}
