/*
 * The scene's SNS manager: it holds the text and URL to share and sends them when a BtnSns is
 * pressed. Awake stores it in a static field, which GetManager returns.
 */
using UnityEngine;
using Lib;

namespace Common
{
	public class MySnsManager : SnsManager
	{
		private static MySnsManager sMe;
		private string _sendText;
		private string _url;

		public static MySnsManager GetManager(){return sMe;}

		public void SendMessageByButton(SocialConector.ServiceType snsType)
		{
			SendSns(snsType, _sendText, _url);
		}

		public void SetTextAndUrl(string text, string url=null)
		{
			// A null or empty url falls back to APP_JUMP_URL; both platform branches give the same
			// value.
			if(string.IsNullOrEmpty(url))
			{
				//URLデフォルト
				if(Application.platform == RuntimePlatform.Android)
					url = Consts.APP_JUMP_URL;
				else
					url = Consts.APP_JUMP_URL;
			}
			_sendText = text;
			_url = url;
		}

		protected override void Awake()
		{
			base.Awake();
			sMe = this;
		}
	}
}
