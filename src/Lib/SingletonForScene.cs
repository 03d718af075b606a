/*
 * Keeps the first instance of T to run Awake in a static field and destroys the game object of any
 * later one; Instance returns that stored object, or null before any Awake. Each closed type T has
 * its own static field.
 */
using UnityEngine;

namespace Lib
{
	/// <summary>
	/// Singleton for scene.
	/// 今回はstaticで実装して、親クラスの型を付けて継承しました
	/// </summary>
	public class SingletonForScene<T> : MonoBehaviour where T : MonoBehaviour {

		private static T s_obj;

		/// <summary>
		/// MonoBehaviourクラスのインスタンスを取得を要求する
		/// </summary>
		/// <value>The instance.</value>
		public static T Instance
		{
			get{ return s_obj; }
		}

		protected virtual void Awake()
		{
			if(s_obj != null)
			{
				Destroy(this.gameObject);
				return;
			}

			s_obj = this as T;
		}

		protected virtual void Start () {
		
		}
		
		protected virtual void Update () {
		
		}

		protected virtual void OnDestroy()
		{

		}
	}
}
