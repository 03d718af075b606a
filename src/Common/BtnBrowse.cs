/*
 * A button that opens its serialized url with Application.OpenURL when pressed; its other
 * overrides only pass through to the base button behaviour.
 */
using UnityEngine;

namespace Common
{
	public class BtnBrowse : Lib.NewButtonManager
	{
		[SerializeField]
		private string	url = string.Empty;

		protected override void Awake()
		{
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
		}

		protected override void Update()
		{
			base.Update();
		}

		protected override void OnMouseUp()
		{
			base.OnMouseUp();
		}

		protected override void OnMouseDown()
		{
			base.OnMouseDown();
			// Opens on press, not on release, right after the base press offset and sound.
			Application.OpenURL(url);
		}
	}
}
