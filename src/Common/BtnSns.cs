/*
 * A button that posts to its serialized service through the scene's MySnsManager, using the text
 * and URL last set with SetTextAndUrl.
 */
using UnityEngine;

namespace Common
{
	public class BtnSns : Lib.NewButtonManager
	{
		[SerializeField]
		private SocialConector.ServiceType _serviceType;
		private MySnsManager _snsMan;

		protected override void Start()
		{
			base.Start();
			_snsMan = MySnsManager.GetManager();
		}

		protected override void OnMouseDown()
		{
			base.OnMouseDown();
			_snsMan.SendMessageByButton(_serviceType);
		}
	}
}
