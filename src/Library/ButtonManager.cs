/*
 * An older button base. A press moves it by the offsets from the world position saved at Start,
 * plays the clip and disables its collider. A release restores the position but leaves the
 * collider off until a subclass calls Reuse.
 */
using UnityEngine;

namespace Library
{
	public class ButtonManager : MonoBehaviour
	{
		public AudioClip audioClip;
		private Vector3 _defPos;
		private AudioSource _audioSource;

		public float offsetX = 0.05f;
		public float offsetY = -0.05f;

		protected virtual void Awake()
		{
			_audioSource = gameObject.AddComponent<AudioSource>();		
		}

		private void PlaySE()
		{
			if(_audioSource == null || audioClip == null) return;

			_audioSource.clip = audioClip;
			_audioSource.Play();
		}
		
		protected void Reuse()
		{
			this.collider.enabled = true;
		}
		
		protected virtual void Start()
		{
			// The rest position is in world space and taken at Start, so moving the button
			// afterwards is not picked up.
			_defPos = this.transform.position;
		}

		protected virtual void Update()
		{
	
		}

		protected virtual void OnMouseDown()
		{
			Vector3 press = _defPos;
			press.x += offsetX;
			press.y += offsetY;
			this.transform.position = press;

			PlaySE();
			this.collider.enabled = false;
		}

		protected virtual void OnMouseUp()
		{
			this.transform.position = _defPos;
		}
	}
}
