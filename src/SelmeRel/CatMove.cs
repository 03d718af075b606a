/*
 * Drives the player cat through four states, Sit, Jump, Hold and RunUp; SwitchAction shows only
 * the child sprites for the current state. Jump applies an impulse aimed by the Rotater angle. A
 * tagged wall hit calls Capture, which turns physics off and either climbs while bonus height
 * remains or holds on. FixedUpdate advances the climb, the rotation and the rainy slide, while
 * Update keeps the sprites on the body. Init must run first, because it caches the exit button,
 * the Rotater and the sprite scales the rest uses.
 */
using UnityEngine;
using System;
using System.Collections;
using Common;
using System.Collections.Generic;
using Lib;
using Library;

namespace SelmeRel
{
	public class CatMove : MonoBehaviour {

		[SerializeField]
		private float _firstAngle = 10f;

		[SerializeField]
		private float _rainyFallSpeed = 0.005f;
		
		[SerializeField]
		private Vector2 _jumpPower = new Vector2(7f,10f);
		
		[SerializeField]
		private float _rollingSpeed = 1f;

		[SerializeField]
		private float _climbSpeed = 0.2f;
		
		// 4つのクオータービュー
		private const int QUADRANT_L = 4;   // 4
		/// <summary>
		/// QUADRANT_L is the starting quadrant and the one set after a right-wall capture;
		/// QUADRANT_R is set after a left-wall capture.
		/// </summary>
		private const int QUADRANT_R = 1;   // 1
		
		// 上昇力が尽きるまで猶予
		private const float RESUQUE_TIME = 10f;

		public GameObject face;
		public GameObject body;
		public GameObject jump;
		public GameObject hold;
		public GameObject climb;
		
		public Vector3 faceOffset = new Vector3(0,0);
		public bool coreDraw = false;

		public AreaCreater areaCreater;
		
		public AudioClip seFall;
		public AudioClip seCapture;
		public AudioClip seEnemyCollider;
		public AudioClip seJump;
		public AudioClip seStart;
		public AudioClip seRunUp;

		/// <summary>
		/// Extra climb height added by AddBonus. A capture with a positive value starts a RunUp,
		/// and reaching that height in FixedUpdate clears it to 0.
		/// </summary>
		public float bonusRunUpHeight{ get; private set; }
		
		public Action _action{ get; private set; }
		private Vector3 _faceScale;
		private Vector3 _holdScale;
		
		private Rotater _rotater;
		public enum BillType{
			L,
			R,
		}
		
		private float _startY;
		private float _preActionTime = 0;
		private Quaternion _defRotate;
		private Vector3 _defPosition;
		/// <summary>
		/// _bonusStartHeight is the y where the current climb began, and _climbHight is the height
		/// climbed since then.
		/// </summary>
		private float _bonusStartHeight;
		private float _climbHight;
		private BtnExit _btnExit;
		private GuiManager _guiMan;
		
		public bool IsRunUp(){
			return _action == Action.RunUp;
		}
			
		public void PlaySE( AudioClip clip ){
			AudioSource audioSource = GetComponent<AudioSource>();
			audioSource.PlayOneShot(clip);
		}
		
		// リザルトのため
		public bool IsResque(){
			// True only outside RunUp, once more than RESUQUE_TIME seconds have passed without a
			// state change; Update then shows the exit button.
			if( _action == Action.RunUp ){
				return false;
			}
			if( Time.time - _preActionTime > RESUQUE_TIME ){
				return true;
			}
				
			return false;
		}
		
		/// <summary>
		/// Refuses while already jumping, or while the body spins around z in any state but Sit.
		/// The coroutine turns the collider back on 0.05 s later, undoing the ColliderSet(false)
		/// from Capture or RunUp.
		/// </summary>
		public void Jump(){

			// ジャンプ中 or 回転中は飛べない
			if( _action == Action.Jump || 
				_action != Action.Sit && rigidbody.angularVelocity.z != 0f ){
				return;
			}
			
			// ジャンプ -> 着水 -> botech free を防止
			StartCoroutine( ColliderSetByWaitSec( 0.05f ,true ) );
			
			float vec = GetVector();
			float degree = _rotater.GetDegree();
			
			// While a climb is in progress the angle is fixed at 45 degrees toward the other side.
			if( _climbHight > 0f ){
				// 45固定
				degree = 45f * vec;
			}
			
			float climbRad = Mathf.Deg2Rad * degree;
			
			// On the right wall vec is -1, so 45 degrees with _jumpPower (7,10) gives an impulse
			// of about (-4.95, 7.07); Abs leaves the direction to vec and keeps y upward.
			float x = vec * ( Mathf.Abs( Mathf.Cos( climbRad ) ) * _jumpPower.x );
			float y = Mathf.Abs( Mathf.Sin( climbRad ) ) * _jumpPower.y;
			Vector3 vel = new Vector3( x, y, 0 );

			rigidbody.AddForce( vel , ForceMode.Impulse );
			
			jump.transform.localRotation = Quaternion.Euler( 0,0, degree + 90 * -vec );
			
			SwitchAction( Action.Jump );
			
			PlaySE( seJump );
		}
		
		public float GetHeight(){
			float y = transform.position.y - _startY;
			if( y < 0 ){
				y = 0;
			}
			
			return y;
		}
		
		/// <summary>
		/// Returns -1 right of x 0 and 1 otherwise, so jumps and offsets point toward the center; x
		/// exactly 0 counts as left.
		/// </summary>
		private float GetVector(){
			float x = transform.position.x;
			float vec = 1;
			if( x > 0 ){
				vec = -1;
			}
					
			return vec;
		}
		
		// 登る
		public void RunUp( BillType billPos ){
			
			ColliderSet(false);
			
			// The climb sprite gets a positive x scale on the L side and a negative one on the R
			// side.
			float x = Mathf.Abs( climb.transform.localScale.x );
			float vec = 1.0f;
			if( billPos == BillType.R ){
				vec = -1f;
			}
			
			climb.transform.SetScaleX(x*vec);			
						
			SwitchAction( Action.RunUp );
			
			PlaySE( seRunUp );
		}
		// Runupを引き伸ばす
		public void AddBonus( float val ){
			bonusRunUpHeight += val;
		}
		
		// 残りの上昇力
		public int GetRestClimbHeight(){
			return (int)( bonusRunUpHeight - _climbHight );
		}
		
		private void SwitchAction( Action newAct ){
			face.SetActive( false );
			body.SetActive( false );
			jump.SetActive( false );
			hold.SetActive( false );
			climb.SetActive( false );
			
			switch( newAct ){
			case Action.Sit:
				face.SetActive( true );
				body.SetActive( true );
				break;
			case Action.Jump:
				jump.SetActive( true );
				break;
			case Action.RunUp:
				climb.SetActive( true );
				climb.transform.position = transform.position;
				// A fresh climb records its start y. A RunUp entered while _climbHight is still
				// positive keeps the old start, so progress carries over.
				if( _climbHight <= 0 ){
					_bonusStartHeight = transform.position.y;
				}
				
				break;
			case Action.Hold:
				face.SetActive( true );
				hold.SetActive( true );
				break;
			}
			
			// リザルトのために記録
			if( _action != newAct ){
				// Only a real change resets the rescue timer and hides the exit button; repeating
				// the same state leaves both alone.
				_preActionTime = Time.time;
				_btnExit.gameObject.SetActive(false);
			}
			
			_action = newAct;
		}
		private void Capture( BillType billPos ){
		
			Vector3 faceScale = _faceScale;
			Vector3 holdScale = _holdScale;			
			
			// 回転をキャプチャを向いている方向の座標系へセットしておく
			_rotater.SetQuadrant( QUADRANT_R , _firstAngle, 1 );
			        
			// 右向きの場合
			if( billPos == BillType.R ){
				// A right-wall capture replaces the setting above with the mirrored quadrant,
				// angle 90 - _firstAngle and direction -1.
				_rotater.SetQuadrant( QUADRANT_L, 90f - _firstAngle, -1 );
			}
			
			// キャプチャ、顔の向き調整
			float vec = GetVector();
			// Built from the scales cached in Init rather than the current ones, so repeated
			// captures do not compound the flip.
			faceScale.x = _faceScale.x*-vec;
			holdScale.x = _holdScale.x*-vec;
			
			// 向いてるいる方向に向かせる
			face.transform.localScale = faceScale;
			hold.transform.localScale = holdScale;
						
			// Collider and gravity stay off while holding or climbing; only the delayed call from
			// Jump or the end of a climb turns them back on.
			ColliderSet(false);
			
			PlaySE( seCapture );
						
			// 足りない場合は落ちるだけ
			if( bonusRunUpHeight > 0 ){
				
				// 高さを稼いだ場合は駆け上がる
				RunUp( billPos );
				
				return;
			}
			
			SwitchAction(Action.Hold);
		}
		private void Rotate(){
			_rotater.Update();
			Vector3 angle = face.transform.localEulerAngles;
			
			float degree = _rotater.GetDegree();
			angle.z = degree;
			
			face.transform.localEulerAngles = angle;
		}
		private void ResetTransform(){
			transform.rotation = _defRotate;
			transform.SetPosZ(_defPosition.z);
		}
		private void ColliderSet( bool val ){
			CapsuleCollider collider = GetComponent<CapsuleCollider>();
			
			collider.enabled = val;
			
			if( val ){
				rigidbody.WakeUp();
				rigidbody.useGravity = true;
			}else{
				rigidbody.Sleep();
				rigidbody.useGravity = false;
			}
		}
		private float GetRainyFallY(){
			float nowHeight = transform.position.y;
			// Slide speed grows with 1000-unit levels and is capped. With the default speed, y
			// 2500 gives level 3, then 0.015, capped to 0.01, then halved and negated to -0.005
			// per physics step.
			int nowLv = Mathf.CeilToInt( nowHeight / 1000 );
			float fallY = _rainyFallSpeed * nowLv;
			
			float maxFall = 0.01f;
			
			if( fallY > maxFall ){
				fallY = maxFall;
			}
			
			fallY = fallY * -1 / 2;
									
			return fallY;
		}
		// 着水後に設定する
		private IEnumerator ColliderSetByWaitSec( float sec, bool val ){
			yield return new WaitForSeconds( sec );
			ColliderSet(val);
		}
		
		private void Init(){
			
			// _btnExit must exist before the first SwitchAction below. _startY becomes the zero
			// point for GetHeight.
			_guiMan = SingletonForScene<GuiManager>.Instance;
			_btnExit = _guiMan.GetBtnExit();
			
			// 90度や45度っていう100%値は限定できないからゆるく入れる
			// → gapで決定
			_rotater = new Rotater( QUADRANT_L );
			
			_rotater.Speed = _rollingSpeed;
			_faceScale = face.transform.localScale ;
			_holdScale = hold.transform.localScale ;
			
			SwitchAction(Action.Sit );

			renderer.enabled = coreDraw;

			_startY = transform.position.y;
			_defRotate = transform.rotation;
			_defPosition = transform.position;
			
			// 開始効果音
			PlaySE( seStart );
		}
		
		// Use this for initialization
		private void Start () {
			Init();
		}
		
		// Update is called once per frame
		private void Update () {
			
			// 顔と体の追従を調整
			switch( _action ){
			case Action.Sit:
				Vector3 facePos = transform.position;
				facePos.z = face.transform.position.z;
				facePos.x += faceOffset.x;
				facePos.y += faceOffset.y;
				face.transform.position = facePos;
				
				Vector3 bodyPos = transform.position;
				bodyPos.z = body.transform.position.z;
				body.transform.position = bodyPos;
				break;
				
			case Action.Jump:
				Vector3 pos = transform.position;
				pos.z = jump.transform.position.z;
				jump.transform.position = pos;
				break;
			case Action.RunUp:
				break;
			case Action.Hold:
				float vec = GetVector();
				
				Vector3 holdFacePos = transform.position;
				holdFacePos.z = face.transform.position.z;
				holdFacePos.x += (( faceOffset.x + .2f )*-vec);
				holdFacePos.y += faceOffset.y;
				face.transform.position = holdFacePos;
				
				Vector3 holdHoldPos = transform.position;
				holdHoldPos.z = hold.transform.position.z;
				holdHoldPos.x += -vec * .2f;
				hold.transform.position = holdHoldPos;

				break;
			}
			
			if( IsResque() ){
				_btnExit.gameObject.SetActive(true);
			}
		}
		
		private void FixedUpdate(){
			switch( _action ){
			case Action.RunUp:
				climb.transform.position = transform.position;
				climb.transform.AddPosX( GetVector() * -0.4f );
				
				// Progress is measured from _bonusStartHeight. Once it passes the bonus, both
				// counters reset, physics returns, and the cat is captured on the side chosen by
				// the sign of x.
				_climbHight = transform.position.y - _bonusStartHeight;
				
				if( _climbHight > bonusRunUpHeight ){
					// 足りる
					bonusRunUpHeight = 0;
					_climbHight = 0;
								
					ColliderSet( true );
					BillType c = BillType.L;
					if( transform.position.x > 0 ){
						c = BillType.R;
					}
					
					Capture( c );
				}else{
					// The rise is _climbSpeed per physics step, doubled while more than 100
					// remains (0.2 becomes 0.4), and fixed at 0.15 below 20 fps.
					float addY = _climbSpeed;
					
					// 加速してミス判定を歩きやすくする
					if( GetRestClimbHeight() > 100 ){
						addY *= 2;
					}
					
					if( SceneBase.frameRate < 20 ){
						addY = 0.15f;
					}
					
					transform.AddPosY( addY );
					
					// 顔の進めないけど頑張るベロ
					float vec = GetVector();
					// Shifts the climb sprite back by 0.2*vec, so while rising its net offset is
					// -0.2*vec instead of -0.4*vec.
					climb.transform.AddPosX( -0.2f* -vec);
					
				}
				
				break;
			case Action.Sit:
				Rotate();
				break;
			case Action.Hold:
				Rotate();
				
				if( areaCreater.IsRainy() ){
					transform.AddPosY( GetRainyFallY() );
				}
				break;
			}
		}
		
		// collider
		private void OnCollisionEnter(Collision col){
			// The tag picks the reaction: a wall captures on its side, Ground returns to Sit, and
			// any other tag only plays the enemy hit sound.
			string str = col.gameObject.tag;

			switch( str ){
			case "R-wall":
				Capture( BillType.R );
				break;
			case "L-wall":
				Capture( BillType.L );
				break;
			case "Ground":
				SwitchAction( Action.Sit );
				break;
			default:
				
				PlaySE( seEnemyCollider );
				break;
			}
		}

		public enum Action{
			Jump,
			Sit,
			Hold,
			RunUp,
		}
	}
}
