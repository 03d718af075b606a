using UnityEngine;

namespace SelmeRel{
	/**
	 * 子オブジェクトを1コマずつ切り替えるパラパラアニメ
	 */
	public class FrameController : MonoBehaviour {
	
		private const float DEFAULT_SEC = 0.5f;
		
		private float[] _frameSecs;
		private int _nowFrame;
		private float _nowSec;
		
		public void SetAllSec( float sec ){
			for( int i=0; i<_frameSecs.Length; i++ ){
				_frameSecs[i] = sec;
			}
		}
		
		// 指定したコマだけ表示
		private void ShowFrame( int no ){
			for( int i=0; i<transform.childCount; i++ ){
				transform.GetChild(i).gameObject.SetActive( i == no );
			}
		}
		
		private void Awake(){
			_frameSecs = new float[ transform.childCount ];
			SetAllSec( DEFAULT_SEC );
			ShowFrame( _nowFrame );
		}
		
		private void Update(){
			_nowSec += Time.deltaTime;
			
			if( _nowSec >= _frameSecs[_nowFrame] ){
				_nowSec = 0;
				_nowFrame = ( _nowFrame + 1 ) % _frameSecs.Length;
				ShowFrame( _nowFrame );
			}
		}
	}
}
