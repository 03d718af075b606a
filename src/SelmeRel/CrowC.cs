/*
 * Crow that zigzags across the lane. It starts on the side given by _vecX and follows a six-point
 * path whose even points are raised. After each pass, CompleteHandler moves it back and builds a
 * new path with a freshly drawn rise.
 */
using UnityEngine;
using System.Collections;
using Library;
using Lib;
using System;

namespace SelmeRel{

	// 上下に揺れながら飛ぶカラスC
	public class CrowC : Actor {
	
		public float speed;
		private Vector3 defPos;
		
		public override void Init(){
			base.Init();
			
			// 大きさが違うから
			float randY = UnityEngine.Random.Range(0, 1f );
			
			// カラスは 1km超えると速くなる
			speed = UnityEngine.Random.Range(0.5f, _thousand / 10f + 1f );
					
			transform.AddPosY(randY);
			VecRandomFlipper();
			
			float randSide = LEFT_X;
			// _vecX 1 starts the crow at RIGHT_X; _vecX -1 starts it at LEFT_X.
			if( _vecX == 1 ){
				randSide = RIGHT_X;
			}
			transform.SetPosX(randSide);
			
			defPos = transform.position;
						
			SetiTween();
			
			FrameController frame = gameObject.GetComponentInChildren<FrameController>();
			frame.SetAllSec( 1/( speed * 2 ) );
		}
		
		// height によるパス取得
		private Vector3[] GetPath(){
			float startY = defPos.y;
			
			float randSpace = float.Parse( _hundred.ToString().Left( 1 ) );
			// The rise is drawn between 1 and a bound parsed from _hundred.
			float randUp = UnityEngine.Random.Range( 1f, randSpace );
			
			float diff = 6f;// RIGHT_X - LEFT_X
			int size = 6;
			
			float xSpace = diff / size;
			
			float moveZ = 0;
			
			System.Collections.Generic.List<Vector3> pList = new System.Collections.Generic.List<Vector3>();
			for( int i=0; i<size; i++ ){
				float y = startY;
				if( i % 2 == 0 ){
					y += randUp;
				}
				
				// xSpace is 1, so the points are x = 2, 1, 0, -1, -2, -3 times _vecX. Indices 0, 2
				// and 4 carry the rise above defPos.y.
				Vector3 p = new Vector3( ( RIGHT_X -(xSpace*i+1) ) * _vecX, y, moveZ);
				pList.Add( p );
			}
			
			return pList.ToArray();
		}
		
		private void CompleteHandler(){
			
			Vector3 pos = transform.position;
			pos.x = RIGHT_X * _vecX;
			
			transform.position = pos;
			
			// 戻ってきたらやり直し
			SetiTween();
		}
		
		private void SetiTween(){
			Vector3[] paths = GetPath();
			
			Hashtable t = new Hashtable()
			{
				{ "path", paths },
				{ "easeType",  iTween.EaseType.linear },
				{ "speed", speed * 2 },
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
