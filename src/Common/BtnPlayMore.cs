/*
 * A button that calls loadGF on the GameFeatManager instance when pressed.
 */
using UnityEngine;

namespace Common
{
	public class BtnPlayMore : Lib.NewButtonManager
	{
		private GameFeatManager _gameFeatMan;

		protected override void Awake()
		{
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
			_gameFeatMan = GameFeatManager.GetInstance();
		}

		protected override void OnMouseDown()
		{
			base.OnMouseDown();
			// If Start stored null, a press only gets the base press effect.
			if(_gameFeatMan == null)
				return;

			_gameFeatMan.loadGF();
		}
	}
}
