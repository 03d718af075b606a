/*
 * Eagle that alternates front and back passes like EagleA, but its front pass follows a four-point
 * curve at FRONT_Z at twice its speed. FrontComplate resets the whole position to LEFT_X, the
 * stored height and BACK_Z, then shrinks and mirrors the eagle and hides the body. The back pass
 * runs right at 0.4 speed, and BackComplate restores front depth and size before the next front
 * pass.
 */
using UnityEngine;
using System.Collections;
using Library;
using Lib;
using System;

namespace SelmeRel{
	/**
	 * 鷹B
	 */
	public class EagleB : Actor {
	
		public float speed;
		
		float defSize;
		private Vector3 defPos;
		
		public override void Init(){
			base.Init();
			
			float randY = UnityEngine.Random.Range(0, 1f );
			_body.transform.SetPosZ( FISICAL_Z );
			
			defSize = transform.localScale.x;
			speed = UnityEngine.Random.Range(2f,5f );
			
			float randX = UnityEngine.Random.Range(3f, 23f );
					
			transform.AddPosY(randY);
			transform.SetPosX(randX);
			
			// defPos keeps the start height that every front curve and back pass is measured from.
			defPos = transform.position;
			
			SetFrontWork();
		}
		
		// 表面かどうか
		private bool isFront(){
						
			if( transform.position.z == FRONT_Z ){
				return true;
			}
			
			return false;
		}
		
		private void FrontComplate(){
			
			// Z:8 からやり直しなので新しいPosを定義
			transform.position = new Vector3(LEFT_X, defPos.y, BACK_Z );
			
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
			
			SetFrontWork();
		}
		
		// あたり判定なしなので、うまく隠す.FiedUpdateでZはデバッグのため
		private void SetBackWork(){
			
			float posX = RIGHT_X;
			
			Hashtable t = new Hashtable()
			{
				{ "x", posX },
				{ "easeType",  iTween.EaseType.linear },
				{ "speed", speed * 0.4f },
				{ "oncomplete", "BackComplate" }
			};
					
			iTween.MoveTo(gameObject, t);
		}
		
		// 前に出す
		private Vector3[] GetPath(){
			float startY = defPos.y;
			
			System.Collections.Generic.List<Vector3> pList = new System.Collections.Generic.List<Vector3>();
			
			// The curve rises 1.5 above the start at x 1, dips 3 below it at x -1, and ends level
			// at LEFT_X.
			pList.Add( new Vector3( RIGHT_X, startY, FRONT_Z) );
			pList.Add( new Vector3( 1f, startY + 1.5f, FRONT_Z) );
			pList.Add( new Vector3( -1f, startY - 3f, FRONT_Z) );
			pList.Add( new Vector3( LEFT_X, startY, FRONT_Z) );
			
			return pList.ToArray();
		}
		
		// あたり判定ありなので顔を前に.FiedUpdateでZはデバッグのため
		private void SetFrontWork(){
			// Depth and body are set here, so the body is visible again from the start of every
			// front pass.
			transform.SetPosZ( FRONT_Z );
			
			_body.SetActive( true );
			_body.transform.SetPosZ( FISICAL_Z );
			
			Vector3[] paths = GetPath();
			
			Hashtable t = new Hashtable()
			{
				{ "path", paths },
				{ "easeType",  iTween.EaseType.linear },
				{ "speed", speed * 2f },
				{ "oncomplete", "FrontComplate" }
			};
					
			iTween.MoveTo(gameObject, t);
			
			_body.transform.SetPosZ( FISICAL_Z );
			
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
