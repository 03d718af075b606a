using UnityEngine;
using Library;

namespace SelmeRel{

	// カラスBが落とす卵
	public class Egg : Actor {
	
		public float startX;
		public float speed = 3f;
		
		public override void Init(){
			base.Init();
			
			transform.SetPosX( startX );
		}
		
		protected override void Update () {	
			base.Update();
			
			transform.AddPosY( -speed * Time.deltaTime );
			
			// 見えなくなるまで落ちたら消える。カラスBが毎回新しく作るから
			if( height - transform.position.y > 10f ){
				Destroy( gameObject );
			}
		}
	}
}
