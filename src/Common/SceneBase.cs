/*
 * Base for scene controllers. On Awake it fetches the ProjectManager singleton, sets up a 640×960
 * GuiScaler, reads the system language and fades in from black. Update measures the frame rate
 * every half second and stores it in a static property. A scene change fades to black, then loads
 * the scene by name once the fader is no longer active.
 */
using UnityEngine;
using System.Collections;
using Library;

namespace Common
{
	public abstract class SceneBase : MonoBehaviour
	{
		private const float INTERVAL = 0.5f;
		private float		oldTime;
		private int			frame;

		protected ProjectManager _pm;
		protected GuiScaler	_guiScaler;
		protected SystemLanguage _langage;
		protected FadeControl _fader;

		public static float frameRate{ get; private set; }

		protected virtual void Awake()
		{
			_pm = Singleton<ProjectManager>.GetInstance();
			_guiScaler = new GuiScaler(640, 960, false);
			_langage = Application.systemLanguage;

			_fader = gameObject.AddComponent<FadeControl>();
			_fader.fade(1f, new Color(0, 0, 0, 1), new Color(0, 0, 0, 0));	
		}


		protected virtual void Start()
		{
			oldTime = Time.realtimeSinceStartup;
		}
		
		protected virtual void Update()
		{
			++frame;

			float deltaTiem = Time.realtimeSinceStartup - oldTime;
			if(deltaTiem >= INTERVAL)
			{
				// E.g. 30 frames over 0.5 s gives 60.
				frameRate = frame/deltaTiem;
				oldTime = Time.realtimeSinceStartup;
				frame = 0;
			}
		}

		public virtual void MoveSheen(Enums.Shenes scene)
		{
			SceneFadeMove(scene.ToString());
		}

		//画面移動
		public void SceneFadeMove(string name)
		{
			_fader.fade(1f, new Color(0, 0, 0, 0), new Color(0, 0, 0, 1));
			StartCoroutine(FadeMover(name));
		}

		IEnumerator FadeMover(string name)
		{
			while (true)
			{
				// Checked every frame, so the level loads only after the fade-out ends.
				if(!_fader.isActive())
				{
					Application.LoadLevel(name);
					yield break;
				}
				
				yield return 0;
			}
		}

		public SystemLanguage GetLangage(){ return _langage; }

		public int GetHighScore()
		{
			// Slot 0 holds the best score, because the ranking is kept highest first.
			return _pm.GetRankingData()[0].score;
		}

		public void SetLocalizeObject()
		{
			// Hides objects tagged with the other language: on Japanese systems, English-tagged
			// objects are hidden; on all others, Japanese-tagged ones are.
			string objTag = SystemLanguage.Japanese.ToString();
			if(_langage == SystemLanguage.Japanese)
			{
				objTag = SystemLanguage.English.ToString();
			}

			//影オブジェクトのアクティブフラグ・OFF
			GameObject[] localObjects = GameObject.FindGameObjectsWithTag(objTag);
			foreach(GameObject obj in localObjects)
			{
				obj.SetActive(false);
			}
		}

		protected void Quit()
		{
			Application.Quit();
		}
	}
}
