/*
 * Crow that hops across the lane one point at a time. Init builds a fixed six-point path at one
 * height, and SetiTween eases toward the current point. CompleteHandler advances the index, and
 * after the last point it goes back to the start side and plays the sound.
 */
using UnityEngine;
using System.Collections;
using Library;
using Lib;
using System;

namespace SelmeRel{

	// 一点ずつ止まりながら飛ぶカラスD
	public class CrowD : Actor {
	
		public float speed;
		private Vector3 defPos;
		
		private int nowPath;
		private Vector3[] path;
		
		public override void Init(){
			base.Init();
			
			nowPath = 0;
			VecRandomFlipper();
			
			// 大きさが違うから
			float randY = UnityEngine.Random.Range(0, 1f );
			float posX = RIGHT_X * _vecX;
			
			// カラスは 1km超えると速くなる
			speed = UnityEngine.Random.Range(0.1f, _thousand / 10f + 2f );
					
			transform.AddPosY(randY);
			transform.SetPosX(posX);

			defPos = transform.position;
			path = GetPath();
			SetiTween();
			
			FrameController frame = gameObject.GetComponentInChildren<FrameController>();
			frame.SetAllSec( 1/( speed * 2 ) );
			
			PlaySE();
		}
		
		// height によるパス取得
		private Vector3[] GetPath(){
			float startY = defPos.y;
			
			float diff = 6f;// RIGHT_X - LEFT_X
			int size = 6;
			
			float xSpace = diff / size;
			
			float moveZ = 0;
			
			System.Collections.Generic.List<Vector3> pList = new System.Collections.Generic.List<Vector3>();
			for( int i=0; i<size; i++ ){
				float y = startY;
				
				// The points are x = 2, 1, 0, -1, -2, -3 times _vecX, all at defPos.y. With _vecX
				// 1 the crow starts at 3 and stops six times.
				Vector3 p = new Vector3( ( RIGHT_X -(xSpace*i+1) ) * _vecX, y, moveZ);
				pList.Add( p );
			}
			
			return pList.ToArray();
		}
		
		private void CompleteHandler(){
			//一本道以外
			nowPath++;
			
			// Past the last index the crow jumps back to RIGHT_X*_vecX and the path restarts at
			// index 0.
			if( nowPath >= path.Length ){
				transform.SetPosX( RIGHT_X * _vecX );
				nowPath = 0;
				PlaySE();
			}
			
			// 戻ってきたらやり直し
			SetiTween();
		}
		
		private void SetiTween(){
			
			Hashtable t = new Hashtable()
			{
				{ "x", path[nowPath].x },
				{ "y", path[nowPath].y },
				{ "easeType",  iTween.EaseType.easeInOutCubic },
				{ "speed", speed },
				{ "oncomplete", "CompleteHandler"},
			};
					
			iTween.MoveTo(gameObject, t);
		}
		
		protected override void Start () {	
			base.Start();
		}

		protected override void Update () {	
			base.Update();
		}
	}
}
