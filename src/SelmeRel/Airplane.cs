/*
 * Airplane that crosses from right to left in an endless loop. Init picks a start x and a speed,
 * and each tween runs linearly to LEFT_X minus the width. CompleteHandler then moves the plane
 * back past RIGHT_X and restarts the tween, which plays the sound on every pass.
 */
using UnityEngine;
using System.Collections;
using Library;
using Lib;
using System;

namespace SelmeRel{
	/***
	 * 飛行機
	 */
	public class Airplane : Actor {
	
		public float speed;
		
		private float width;
	
		public override void Init(){
			base.Init();
			
			// Width is twice the x scale; with scale 1 it is 2, so the plane travels from up to 5
			// down to -5.
			width = transform.localScale.x * 2;
			float randomX = UnityEngine.Random.Range( LEFT_X, RIGHT_X + width );
			transform.SetPosX( randomX );
			
			speed = UnityEngine.Random.Range( 0.5f, 1f );
			
			SetiTween();
		}
		
		private void CompleteHandler(){
			
			Vector3 pos = transform.position;
			pos.x = RIGHT_X + width;
			transform.position = pos;
			
			SetiTween();
		}
		
		private void SetiTween(){
			float moveX = LEFT_X;
		
			Hashtable t = iTween.Hash("x", moveX - width, 
					"easeType",  iTween.EaseType.linear,
					"speed", speed,
					"oncomplete", "CompleteHandler"
					);
					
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
