/*
 * Crow that crosses the lane back and forth like CrowA and drops eggs on a timer. Update adds the
 * elapsed time, and when it reaches eggBirthSec it clones the egg prefab just below the crow and
 * restarts the count.
 */
using UnityEngine;
using System.Collections;
using Common;
using Library;
using Lib;
using System;

namespace SelmeRel{

	// 卵を落とすカラスB
	public class CrowB : Actor {
	
		public float speed;
		public float eggBirthSec;
		
		public Actor egg;
		
		private Rect ViewRect;
		
		private float nowSec;
		
		public override void Init(){
			base.Init();
			
			VecRandomFlipper();
			
			float randY = UnityEngine.Random.Range(0, 1f );
			float randX = UnityEngine.Random.Range(LEFT_X, RIGHT_X );
			
			speed = UnityEngine.Random.Range(0.5f, _thousand / 10f + 1f );
			
			transform.AddPosY(randY);
			transform.SetPosX(randX);
			
			
			
			SetiTween();
			
			// 最低100m / 99.9km
			float min = 0.8f;
			
			// 高さで加重
			float ratio = min * ( 1 - height / Consts.MAX_HEIGHT ) + 0.1f;
			// Both bounds shrink as height rises. At height 0 the interval is 0.9-3.1 s; at half
			// of MAX_HEIGHT, ratio 0.5 is raised to 0.8 and max is 1.6.
			float max = 3f * ( 1 - height / Consts.MAX_HEIGHT ) + 0.1f;
			
			if( ratio < min ){
				ratio = min;
			}
			
			eggBirthSec = UnityEngine.Random.Range(ratio, max );
			
			FrameController frame = gameObject.GetComponentInChildren<FrameController>();
			// Faster crows pass a smaller value; speed 1 gives 0.5.
			frame.SetAllSec( 1/( speed * 2 ) );
		}
		
		// 卵を作る
		private void CreateEgg(){
			Vector3 pos = transform.position;
			Egg instance = Instantiate(egg) as Egg;
			// height is set before Init because Actor.Init places the egg at that y. The clone
			// gets the crow's parent.
			instance.height = pos.y - 0.1f;
			instance.startX = pos.x;
			
			instance.transform.parent = transform.parent;
			instance.Init();
		}
		
		private void CompleteHandler(){
			
			Vector3 pos = transform.position;
			pos.x = RIGHT_X * _vecX;
			transform.position = pos;
			
			SetiTween();
		}
		
		private void SetiTween(){
			float moveX = LEFT_X * _vecX;
			
			Hashtable t = new Hashtable()
			{
				{ "x", moveX }, 
				{ "easeType",  iTween.EaseType.linear },
				{ "speed", speed },
				{ "oncomplete", "CompleteHandler"}
			};
					
			iTween.MoveTo(gameObject, t);
			
			PlaySE();
		}
		
		protected override void Start () {	
			base.Start();
		}

		protected override void Update () {	
			base.Update();
			
			nowSec += Time.deltaTime;
			if( nowSec >= eggBirthSec ){
				CreateEgg();
				nowSec = 0;
			}
		}
	}
}
