/*
 * Crow that flies straight across the lane at a random height and in a random direction. After
 * each pass it goes back to its starting side and plays its sound again.
 */
using UnityEngine;
using System.Collections;
using Library;
using Lib;
using System;

namespace SelmeRel{

	// ぶつかると止まるカラスA
	public class CrowA : Actor {
	
		public float speed;
		
		private float _startY;
		
		public override void Init(){
			base.Init();
			
			// 大きさが違うから
			float randY = UnityEngine.Random.Range(0, 1f );
			float randX = UnityEngine.Random.Range(LEFT_X, RIGHT_X );
			
			// カラスは 1km超えると速くなる
			speed = UnityEngine.Random.Range(0.5f, _thousand / 10f + 1f );
					
			transform.AddPosY(randY);
			transform.SetPosX(randX);
			
			// _startY includes the random offset. Each pass targets it and CompleteHandler
			// restores it, so any vertical drift is undone.
			_startY = transform.position.y;
			
			VecRandomFlipper();
			
			SetiTween();
		}
		
		private void CompleteHandler(){
			
			Vector3 pos = transform.position;
			pos.x = RIGHT_X * _vecX;
			pos.y = _startY;
			
			transform.position = pos;
			
			// 戻ってきたらやり直し
			SetiTween();
		}
		
		private void SetiTween(){
			
			// With _vecX 1 the crow runs from 3 to -3; with _vecX -1 it runs from -3 to 3.
			float moveX = LEFT_X * _vecX;
		
			Hashtable t = new Hashtable()
			{
				{ "y", _startY }, 
				{ "x", moveX },
				{ "easeType",  iTween.EaseType.linear },
				{ "speed", speed },
				{ "oncomplete", "CompleteHandler"},
			};
					
			iTween.MoveTo(gameObject, t);
			
			PlaySE();
		}
		
		protected override void Start () {	
			base.Start();
		}

		protected override void Update () {	
			base.Update();
		}
	}
}
