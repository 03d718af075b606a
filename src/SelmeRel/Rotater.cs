namespace SelmeRel{
	/**
	 * 1つの象限の中で角度を往復させる
	 * 象限 q は (q-1)*90 から q*90 度
	 */
	public class Rotater {
	
		// 90度や45度ちょうどには止められないので、端の GAP 手前で折り返す
		private const float GAP = 5f;
		
		public float Speed;
		
		private float _degree;
		private float _min;
		private float _max;
		private int _vec;
		
		public Rotater( int quadrant ){
			SetQuadrant( quadrant, GAP, 1 );
		}
		
		// angle: 象限の始まりからの角度, vec: 1 で増える向き, -1 で減る向き
		public void SetQuadrant( int quadrant, float angle, int vec ){
			_min = ( quadrant - 1 ) * 90f;
			_max = quadrant * 90f;
			_degree = _min + angle;
			_vec = vec;
		}
		
		public void Update(){
			_degree += Speed * _vec;
			
			if( _degree > _max - GAP || _degree < _min + GAP ){
				_vec = -_vec;
			}
		}
		
		public float GetDegree(){
			return _degree;
		}
	}
}
