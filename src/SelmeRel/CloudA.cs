/*
 * Background cloud that drifts right to left in a loop. Init sets its speed, depth, size and a
 * breathing scale tween. Each pass of SetiTween also picks again which child cloud sprite is
 * shown, based on the weather.
 */
using UnityEngine;
using System.Collections;
using Library;
using Lib;
using System;

namespace SelmeRel{

	/**
	 * 雲A
	 */
	public class CloudA : Actor {
		public GameObject[] clouds;
		
		
		public float speed;
		
		private const string OP_FRONT = "F";
		private const string OP_BACK = "B";
		
		enum CloudType{
			Sunny,
			Rainy,
			Thunder,
		}
		
		public override void Init(){
			base.Init();
			
			float z = BACK_Z + 1f;

			// Rainy weather raises the speed range from 0.1-0.5 to 1-2.
			float randSpeed = UnityEngine.Random.Range(0.1f, 0.5f );
			if( areaCreater.IsRainy() ){
				randSpeed = UnityEngine.Random.Range(1f, 2f );
			}
			speed = randSpeed;
			
			// 2D なのであまり意味ないけど
			float randY = UnityEngine.Random.Range(0, 1f );
			
			float randX = UnityEngine.Random.Range(LEFT_X, RIGHT_X );
			
			// 後ろほど小さく
			transform.Set2DSize(randSpeed);
			
			transform.AddPosY( randY );
			// Faster clouds are drawn larger and sit slightly nearer: speed 0.3 gives z 9 - 0.03 =
			// 8.97.
			transform.SetPosZ(z - randSpeed / 10);
			transform.SetPosX(randX);
			
			// 呼吸させる
			AutoScaler();
			
			// Cloud
			
			foreach( var cloud in clouds ){
				cloud.gameObject.SetActive( true );
				cloud.transform.position = transform.position;
				
				// サイズの確保に必要
				cloud.transform.SetScaleX( 0.64f ); // 2D size -> 2
				cloud.transform.SetScaleY( 0.64f ); // 2D size -> 2
			}
			SetiTween();
		}
		
		// 敵判定のないクラウドは引越し
		private void SetCloud(){
			// The clouds array must follow CloudType order: Sunny, Rainy, Thunder. In rain, about
			// one pass in five shows Thunder and the rest show Rainy.
			foreach( var cloud in clouds ){
				cloud.renderer.enabled = false;
			}
			
			if( !areaCreater.IsRainy() ){
				clouds[ (int)CloudType.Sunny ].renderer.enabled = true;
				return;
			}
			
			float r = 0.8f;
			
			if( UnityEngine.Random.Range(0,1f) > r ){
				clouds[ (int)CloudType.Thunder ].renderer.enabled = true;
				return;
			}
			
			clouds[ (int)CloudType.Rainy ].renderer.enabled = true;
		}
		
		private void CompleteHandler(){
			
			Vector3 pos = transform.position;
			pos.x = RIGHT_X;
			transform.position = pos;
			
			SetiTween();
		}
		
		private void SetiTween(){
			// The target lies past LEFT_X by 2*speed, so -6 at speed 1.5; CompleteHandler then
			// restarts the cloud from RIGHT_X.
			float moveX = LEFT_X - 2f * speed;
		
			Hashtable t = 
				new Hashtable(){
					{ "x", moveX },
					{ "easeType",  iTween.EaseType.linear },
					{ "speed", speed },
					{ "oncomplete", "CompleteHandler" }
				};
					
			iTween.MoveTo(gameObject, t);
			
			SetCloud();
		}
		/// <summary>
		/// Ping-pongs the scale toward 0.2 of the current size, each leg lasting 2/speed seconds (4
		/// s at speed 0.5), so speed must be set first.
		/// </summary>
		private void AutoScaler(){
			
			Hashtable t = new Hashtable(){
								{ "x", transform.localScale.x * 0.2 },
								{ "y", transform.localScale.y * 0.2 },
								{ "looptype", iTween.LoopType.pingPong },
								{ "easetype", iTween.EaseType.easeInOutQuad },
								{ "time", 2f / speed },
							};
							
			iTween.ScaleTo( gameObject, t );
		}
		
		protected override void Start () {	
			base.Start();
		}

		protected override void Update () {	
			base.Update();
		}
	}
}
