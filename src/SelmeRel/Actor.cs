/*
 * Base component for the moving obstacles. Awake records the starting transform and, when a
 * default sound is set, adds an AudioSource. Init restores that transform on each call, places the
 * object at its height, re-enables its Body and Face children and derives the height levels.
 * Subclasses call base.Init first, then add their own movement using the shared lane bounds, _vecX
 * and the level fields.
 */
using UnityEngine;
using Common;
using Library;
using Lib;
using System;

namespace SelmeRel{
	/**
	 * アクター共通、仮想クラス
	 */
	public class Actor : MonoBehaviour {
		/// <summary>
		/// Play-area bounds shared by subclasses: x runs from LEFT_X to RIGHT_X, bodies sit at
		/// FISICAL_Z, fronts at FRONT_Z and far passes at BACK_Z.
		/// </summary>
		public const float RIGHT_X 		= 3f;
		public const float LEFT_X 			= -3f;
		public const float BLOCK_H 		= 1f;
		public const float FRONT_Z 		= -3f;
		public const float BACK_Z 		= 8f;
		public const float FISICAL_Z 		= 0f;
	
		public string option;
		
		public float height;
		
		// オーディオプレファブ
		public AudioClip defaultSE;
		
		public AreaCreater areaCreater;
		
		protected GameObject _body;
		protected GameObject _face;
		
		protected AudioSource _audioSource;
		
		/// <summary>
		/// Horizontal direction: Init sets it to -1, and VecRandomFlipper sets it to 1 or -1;
		/// subclasses multiply their x targets by it.
		/// </summary>
		protected float _vecX;
		
		// 高さレベル
		protected int _thousand;
		protected int _hundred;
		
		/// <summary>
		/// Filled in Awake and written back by every Init, so a reused object restarts from its
		/// prefab transform.
		/// </summary>
		private Vector3 _defPos;
		private Vector3 _defScale;
		private Quaternion _defRotation;
		
		/// <summary>
		/// Skips playing below 20 fps, when the object is inactive, or while a clip is still
		/// playing; a null argument falls back to defaultSE.
		/// </summary>
		public void PlaySE( AudioClip audio = null){
			
			// フレームレートが低いときは再生しない
			if( SceneBase.frameRate < 20 ){
				return;
			}
			
			if( !gameObject.activeInHierarchy ){
				return;
			}
			
			if( _audioSource.isPlaying == true ){
				return;
			}
			
			AudioClip playClip = audio;
			if( audio == null ){
				playClip = defaultSE;
			}
			
			_audioSource.clip = playClip;
			_audioSource.Play();
		}
		
		// 仮想
		public virtual void Init(){
			_vecX = -1f;
			
			transform.position = _defPos;
			transform.localScale = _defScale;
			transform.localRotation = _defRotation;
		
			transform.SetPosY(height);
			
			Transform bodyFind = transform.FindChild("Body");
			if( bodyFind != null ){
				_body = bodyFind.gameObject;
				_body.gameObject.SetActive(true);
				_body.transform.SetPosZ( FISICAL_Z );
			}
			
			Transform faceFind = transform.FindChild("Face");
			if( faceFind != null ){
				_face = faceFind.gameObject;
				_face.gameObject.SetActive(true);
			}
				
			// Levels round up: height 250 gives _hundred 3 and _thousand 1, and height 0 gives 0
			// for both.
			_hundred = Mathf.CeilToInt( height / 100 );
			_thousand = Mathf.CeilToInt( height / 1000 );
			
			ResetAngle();
		}
		
		protected void ResetAngle(){
			transform.localRotation = Quaternion.Euler( Vector3.zero );
			if( rigidbody != null ){
				rigidbody.angularVelocity = Vector3.zero;
			}
		}
		
		// ランダムに左右反転
		protected void VecRandomFlipper( float val = 0.5f ){
			
			// Sets _vecX to 1, then with chance val flips it to -1 and calls MultiScaleX with it;
			// Init restores the default scale first, so repeated Inits do not stack the flip.
			float r = UnityEngine.Random.value;
			_vecX = 1;
			
			if( r < val ){
				_vecX = -1;
				transform.MultiScaleX(_vecX);
				_body.transform.SetPosZ( FISICAL_Z );
			}
		}

		// 共通の Unity event メソッドをオーバーライドするから
		// 仮想で定義しておく
		
		protected virtual void Awake(){
			_defPos = transform.position;
			_defScale = transform.localScale;
			_defRotation = transform.localRotation;
			
			if( defaultSE != null ){
				_audioSource = gameObject.AddComponent<AudioSource>();
				_audioSource.playOnAwake = false;
			}
		}
		
		protected virtual void Start () {
		}

		protected virtual void Update () {	
		}
	}
}
