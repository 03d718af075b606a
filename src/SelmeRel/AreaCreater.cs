/*
 * Builds the wall boxes area by area and drives rain and the background colour. Each area is
 * BOX_ROW_NUM rows of box prefabs at x -2 and 2, drawn from per-material pools in _walls and
 * hidden once they sit more than 6 units below a deleted area. Creating an area counts rain down
 * or may start it, using particles and a JukeBox song change, and sets a new sky colour that
 * Update fades toward. areaSize is computed in Awake, and GetHeight and GetAreaNo depend on it.
 */
using System.Collections;
using System.Collections.Generic;
using Common;
using Library;
using UnityEngine;
using Lib;
using Random = UnityEngine.Random;
using Debug = UnityEngine.Debug;

namespace SelmeRel
{
    public class AreaCreater : MonoBehaviour
    {
        enum Songs
        {
            CatWhite,
            CatBlack,
            CatYellow,
            Snow
        }

        /**
      * Const
      */
        public const int BOX_ROW_NUM = 6;
        public const float BOX_HEIGHT = 1f;
        public const string AREA_PRE_NAME = "AREA";
        public const int CLOUD_MAX_NUM = 100;
        public const float CLOUD_Z = 5f;
        public const float CLOUD_SIZE_MIN = 0.05f;
        public const float CLOUD_SIZE_MAX = 1f;
        /// <summary>
        /// Rain can start only in areas numbered above this value.
        /// </summary>
        public const int RAINY_IN_AREA = 3;// 何エリアに1回雨のルーチンを回すか
        /// <summary>
        /// Used both as a time limit in seconds for a rain spell and as a limit compared with the
        /// cat's remaining climb height.
        /// </summary>
        public const int MAX_RAINY_SEC = 60;
        public const float COLOR_CHANGE_SEC = 5f;
        private const int RAIN_MIN_COUNT = 30;


        /**
      *  エディタからセットするデータ
      */
        public GameObject boxPrefab;
        public Material[] materials;
        /// <summary>
        /// Number of rainy areas left; any value above 0 means it is raining, and each new area
        /// takes one off.
        /// </summary>
        public int rainyCount;
        public GameObject backGround;
        public Color rainColor;
        public Color sunnyColor;
        public GameObject rainSystem;
        public float frameRate;
        public GameObject backStage;
        public Color[] airColors;
        public float airChangeAreaNum = 300; // この高さごとに背景の色を変える
        public float airChangeTimes = 10; // 変色にかかる時間


        /**
     *  プロパティ
     */
        public float areaSize { get; private set; } // 自動計算で求める
        private ParticleSystem _rain;
        private float defEmissionRate;
        private JukeBox _jukeBox;
        /// <summary>
        /// Wall pools keyed by material index, with one list for each material.
        /// </summary>
        private Dictionary<int, List<GameObject>> _walls;

        private float _rainStartTime;

        /// <summary>
        /// Chance for each eligible area that rain begins, compared against Random.value.
        /// </summary>
        [SerializeField]
        private float _rainyInRate;
        private Songs _playerSong;

        private CatMove _catMove;

        private Color _bgFromColor;
        private Color _bgToColor;
        private float _bgChangeSec;
        private float _bgChangeTime;


        /**
     *  publid
     */
        public float GetHeight(int areaNo)
        {
            // Base height of an area: area 3 with areaSize 6 is at 18.
            return areaNo*areaSize;
        }


        public bool IsRainy()
        {
            if (rainyCount > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Wall building runs over later frames, while the colour target is set at once.
        /// </summary>
        public void CreateByAreaNo(int areaNo)
        {
            StartCoroutine(CorutineCreateByAreaNo(areaNo));
            SetAirColor(areaNo);
        }


        public int GetAreaNo(float height)
        {
            // Rounds up: with areaSize 6, height 13 gives area 3, while exactly 12 gives 2.
            return Mathf.CeilToInt(height / areaSize);
        }


        public void DeleteArea(int areaNo)
        {
            if (areaNo < 0)
            {
                return;    
            }
            WallCollection(areaNo);
        }


        public void SetAirColor(int areaNo)
        {
            var height = GetHeight(areaNo);
            // The colour index moves up every airChangeAreaNum units and wraps. With 300 and 4
            // colours, height 1000 gives 3, and height 1300 gives 4 % 4 = 0.
            var idx = (int)(height / airChangeAreaNum) % airColors.Length;
            ChangedBackgroundColor(airColors[idx], airChangeTimes);
        }


        /// <summary>
        /// Does nothing when the cat's remaining climb height exceeds MAX_RAINY_SEC. Otherwise,
        /// with chance _rainyInRate, it sets rainyCount to a random int from 30 up to, but not
        /// including, 30 + ceil(height/1000): height 2500 gives 30 to 32. Returns true only when
        /// rain starts.
        /// </summary>
        private bool RainyCreate(float height)
        {
            if (_catMove.GetRestClimbHeight() > MAX_RAINY_SEC)
            {
                return false;    
            }

            var heightD = Mathf.CeilToInt(height/1000f);

            var ran = Random.value;
            if (ran > _rainyInRate)
            {
                return false;
            }

            // 雨を降らす
            var min = RAIN_MIN_COUNT;
            var max = min + heightD;
            rainyCount = Random.Range(min, max);

            // Restores the full emission rate, which Update may have cut during slow frames.
            _rain.emissionRate = defEmissionRate;
            _rain.Play();
            _jukeBox.FadePlay((int) Songs.Snow);
            _rainStartTime = Time.time;
            return true;
        }


        private string GetAreaName(int areaNo)
        {
            return AREA_PRE_NAME + areaNo;
        }


        private GameObject GetAreaParent(int areaNo)
        {
            // フォルダを作成
            var areaName = GetAreaName(areaNo);
            return new GameObject(areaName);
        } 


        /// <summary>
        /// With sec 0 or less, the colour is applied at once, and the fade then runs from that
        /// colour to itself, so it holds. Otherwise the fade starts from the current colour.
        /// </summary>
        private void ChangedBackgroundColor(Color col, float sec)
        {
            // A time of 0 sets the colour at once.
            if (sec <= 0)
            {
                backGround.renderer.material.color = col;
            }
            _bgFromColor = backGround.renderer.material.color;
            _bgToColor = col;
            _bgChangeSec = sec;
            _bgChangeTime = 0;
        }


        private void UpdateBackGroundColor()
        {
            _bgChangeTime += Time.deltaTime;
            // t is elapsed time over duration, and Color.Lerp clamps it, so the target colour
            // holds after the end: 2.5 s into a 10 s fade is a quarter of the way.
            var t = _bgChangeSec > 0 ? _bgChangeTime / _bgChangeSec : 1f;
            backGround.renderer.material.color = Color.Lerp(_bgFromColor, _bgToColor, t);
        }


        /// <summary>
        /// Reuses an inactive wall of the given material. Otherwise it instantiates the prefab,
        /// gives it that material and adds it to the pool.
        /// </summary>
        private GameObject GetWaitingWall(int matNo)
        {
            // 待機状態の環境物体を返す
            var waitingWalls = _walls[matNo];
            foreach (var wall in waitingWalls)
            {
                if (!wall.activeInHierarchy)
                {
                    return wall;
                }
            }

            // 待機状態の環境物体がいないときは生成
            var tmp = Instantiate(boxPrefab) as GameObject;
            tmp.renderer.material = materials[matNo];
            _walls[matNo].Add(tmp);
            return tmp;
        }


        private void WallCollection(int areaNo)
        {
            StartCoroutine(CorutineDeleteArea(areaNo));
        }


        /// <summary>
        /// Takes one rainy area off the count; at 0 or below it stops the particles and returns to
        /// the cat's song.
        /// </summary>
        private void StopRain()
        {
            rainyCount--;
            if (rainyCount <= 0)
            {
                _rain.Stop();
                _jukeBox.FadePlay((int)_playerSong);
            }
        }


        private IEnumerator CorutineCreateByAreaNo(int areaNo)
        {
            var timer = new DI();
            timer.TimeStart();

            var size = boxPrefab.transform.localScale;
            var height = GetHeight(areaNo);

            var posXs = new float[] { -2, 2 };
            var tags = new string[]{"L-wall", "R-wall"};
            var offsetY = size.y/2 - 0.3f;

            // Rain state is read before the count is lowered, so an area that ends rain cannot
            // also start new rain.
            var preRainy = rainyCount > 0;
            if (rainyCount > 0)
            {
                StopRain();
            }

            // A value of 1 makes the modulo check pass for every area.
            var rainyCheckArea = 1;
            if (preRainy == false && areaNo > RAINY_IN_AREA && areaNo % rainyCheckArea == 0)
            {
                RainyCreate(height);
            }

            for (int row = 0; row < BOX_ROW_NUM; row++)
            {
                // 段ごとのタイルの切り替え
                var baseMatNo = (areaNo/10) % (materials.Length/2);
                var matNo = baseMatNo * 2 + row % 2;

                for (int col = 0; col < posXs.Length; col++)
                {
                    // Rows stack upward one box height at a time from the area base, shifted up by
                    // half a box minus 0.3.
                    var y = height + offsetY + size.y * (row);
                    var pos = new Vector3(posXs[col], y, 0);

                    // オブジェクトの取得
                    var obj = GetWaitingWall(matNo);
                    obj.SetActive(true);
                    obj.transform.position = pos;

                    // 左右の壁であることをタグにセットする
                    obj.tag = tags[col];
                }
                // One row is placed per frame.
                yield return 0;
            }

            timer.TimeEnd();
        }


        /// <summary>
        /// Hides walls of every material that lie more than 6 units below the area's base; the work
        /// completes in the first step.
        /// </summary>
        private IEnumerator CorutineDeleteArea(int areaNo)
        {
            var height = GetHeight(areaNo);

            foreach (var dic in _walls)
            {
                foreach (var wall in dic.Value)
                {
                    var wallY = wall.transform.position.y;
                    var limitY = 6f;
                    if (height - wallY > limitY)
                    {
                        wall.SetActive(false);
                    }
                }
            }

            var timer = new DI();
            timer.TimeStart();

            yield break;
        }


        void Awake()
        {
            // Unity runs every Awake in a loaded scene before any Start, so areaSize is ready when
            // other scripts start.
            areaSize = boxPrefab.transform.localScale.y*BOX_ROW_NUM;
            _rain = rainSystem.GetComponent<ParticleSystem>();
        }

        // Use this for initialization
        void Start()
        {
            // A time of 0 applies the sunny colour immediately.
            ChangedBackgroundColor(sunnyColor, 0);
            // The starting emission rate is kept so rain can be reset to it after slow-frame cuts.
            defEmissionRate = _rain.emissionRate;
            _jukeBox = gameObject.GetComponent<JukeBox>();

            // 音楽をかける
            var catType = CatManager.Instance.GetCatType();
            _catMove = CatManager.Instance.GetCatMove();

            // The cast goes by number, so cat type 0 plays CatWhite, 1 CatBlack and 2 CatYellow.
            _playerSong = (Songs) catType;
            _jukeBox.FadePlay((int) _playerSong);

            // 初期化
            _walls = new Dictionary<int, List<GameObject>>();
            // One pool per material, so every matNo chosen while building an area has a list.
            for (int i = 0; i < materials.Length; i++)
            {
                _walls[i] = new List<GameObject>();
            }
        }

        // Update is called once per frame
        void Update()
        {
            // frameRate is an inspector field here; while rain plays and frameRate is below 20,
            // emission drops to a tenth.
            if (_rain.isPlaying && frameRate < 20)
            {
                _rain.emissionRate = defEmissionRate / 10;
            }

            if (IsRainy())
            {
                // After MAX_RAINY_SEC seconds of rain, StopRain runs every frame, so the count
                // reaches 0 within a few frames.
                if (Time.time - _rainStartTime > MAX_RAINY_SEC)
                {
                    StopRain();
                }
            }

            UpdateBackGroundColor();
        }
    }
}
