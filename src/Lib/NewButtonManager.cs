/*
 * Base button behaviour for Unity mouse events. A press shifts the button by offsetX/offsetY from
 * its rest position, plays audioClip and disables its colliders so it cannot be pressed twice. A
 * release or re-enable restores the rest position and, when _isReuse is set, turns the colliders
 * back on. The rest position is taken in local space at Awake and updated by the SetNewPosition
 * methods.
 */
using UnityEngine;

namespace Lib
{
	public class NewButtonManager : MonoBehaviour
	{
		public AudioClip audioClip;
		
		protected Vector3 _defLocalPos;

		[SerializeField]
		public bool _isReuse;
		private AudioSource _audioSource;

		public float offsetX = 0.05f;
		public float offsetY = -0.05f;

		public void SetNewPosition2D(Vector2 pos)
		{
			Vector3 lPos = new Vector3(pos.x, pos.y, transform.position.z);
			transform.position = lPos;
			// Records the resulting local position as the new rest spot, so later presses and
			// releases return here.
			_defLocalPos = transform.localPosition;
		}

		public void SetNewPosition(Vector3 pos)
		{
			transform.position = pos;
			_defLocalPos = transform.localPosition;
		}

		public void SetReuse(bool val)
		{
			_isReuse = val;
		}

		protected void PlaySE(AudioClip clip)
		{
			// A source exists only if audioClip was set at Awake; otherwise nothing plays.
			if(_audioSource == null) return;

			_audioSource.clip = clip;
			_audioSource.Play();
		}

		private void PlaySE()
		{
			if(_audioSource == null || audioClip == null) return;

			_audioSource.clip = audioClip;
			_audioSource.Play();
		}

		protected void Reuse()
		{
			if (collider != null)
				collider.enabled = true;

			if (collider2D != null)
				collider2D.enabled = true;
		}

		protected virtual void Awake()
		{
			// With no clip, no AudioSource is added, and both PlaySE overloads then return early.
			if(audioClip != null)
				_audioSource = gameObject.AddComponent<AudioSource>();

			_defLocalPos = transform.localPosition;
		}
	
		protected virtual void Start()
		{
		}
	
		protected virtual void Update()
		{
		}
			
		protected virtual void OnMouseDown()
		{
			// Offsets from the rest position, not the current one, so repeated presses don't
			// drift. E.g. a rest position of (1,2) becomes (1.05,1.95).
			Vector3 press = _defLocalPos;
			press.x += offsetX;
			press.y += offsetY;
			transform.localPosition = press;

			PlaySE();

			// With the colliders off, no further mouse events arrive until Reuse turns them back
			// on.
			if (collider != null)
				collider.enabled = false;

			if (collider2D != null)
				collider2D.enabled = false;
		}

		protected virtual void OnMouseUp()
		{
			transform.localPosition = _defLocalPos;

			if(_isReuse)
				Reuse();
		}

		//Viewの切り替えタイミングでActiveになっていると、OnMouseUpが反応しないので、
		//EnableにてPosとReuseをリセットする
		protected virtual void OnEnable ()
		{
			transform.localPosition = _defLocalPos;

			if(_isReuse)
				Reuse();
		}
	}
}
