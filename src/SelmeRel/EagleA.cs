/*
 * Eagle that circles in depth. A front pass moves it left at full size, with its body at FISICAL_Z
 * and its face at FRONT_Z. FrontComplate then sends it to BACK_Z at 0.3 size, mirrored and with
 * the body hidden, for a slower pass to the right. BackComplate returns it to the front for the
 * next loop.
 */
using UnityEngine;
using System.Collections;
using Library;
using Lib;
using System;

namespace SelmeRel{
	/**
	 * 鷹A
	 */
	public class EagleA : Actor {
	
		public float speed;
		private Rect ViewRect;
		
		private float defSize;
		
		public override void Init(){
			base.Init();
			
			float randY = UnityEngine.Random.Range(0, 1f );
			// Start x lies between 3 and 23, at or beyond RIGHT_X, so the first pass begins at the
			// edge or farther out.
			float randX = UnityEngine.Random.Range(3f, 23f );
			
			// Read after base.Init has restored the prefab scale.
			defSize = transform.localScale.x;
			speed = UnityEngine.Random.Range(1f,3f );
					
			transform.AddPosY(randY);
			transform.SetPosX(randX);
			
			SetFrontWork();
		}
		
		private void FrontComplate(){
			
			transform.SetPosX(LEFT_X);
			transform.SetPosZ(BACK_Z);
			
			// 後ろなので小さく
			transform.Set2DSize(defSize * 0.3f);
			transform.MultiScaleX(-1);
			
			// 後ろでは描画OFF
			_body.SetActive( false );
			
			SetBackWork();
		}
		
		private void BackComplate(){
			
			transform.SetPosX(RIGHT_X);
			transform.SetPosZ( FRONT_Z );
			transform.Set2DSize(defSize);
			_body.SetActive( true );
			
			SetFrontWork();
		}
		
		// あたり判定なしなので、うまく隠す.FiedUpdateでZはデバッグのため
		private void SetBackWork(){
			
			_body.transform.SetPosZ( FISICAL_Z );
			
			// なるべく大きくいれる
			float posX = RIGHT_X;
			
			// The back pass runs at 0.4 of the speed.
			Hashtable t = new Hashtable()
			{
				{ "x", posX },
				{ "easeType",  iTween.EaseType.linear },
				{ "speed", speed * 0.4f },
				{ "oncomplete", "BackComplate" }
			};
					
			iTween.MoveTo(gameObject, t);
		}
		
		// あたり判定ありなので顔を前に.FiedUpdateでZはデバッグのため
		private void SetFrontWork(){
			
			//Body
			_body.transform.SetPosZ( FISICAL_Z );
			
			// Face
			_face.transform.SetPosZ( FRONT_Z );
			
			float posX = LEFT_X;
			
			Hashtable t = new Hashtable()
			{
				{ "x", posX },
				{ "easeType",  iTween.EaseType.linear },
				{ "speed", speed },
				{ "oncomplete", "FrontComplate" }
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
