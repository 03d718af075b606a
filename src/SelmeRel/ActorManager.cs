/*
 * Spawns and recycles scenery actors area by area as the scene climbs. Start loads a CSV schedule
 * of duties grouped by height. CreateActor looks up the group for an area's height and, inside a
 * coroutine, randomly activates pooled actors near that height, at most one per frame. DeleteArea
 * hides actors lying more than 6 units below an area. Both paths share the per-type pool in
 * _actorsList, reusing inactive actors before instantiating new ones, while areaCreater supplies
 * area heights and the rain state.
 */
using Common;
using Library;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SelmeRel
{
    public class ActorManager : MonoBehaviour
    {
        public enum ActorType
        {
            Cloud,
            CrowA,
            CrowB,
            CrowC,
            CrowD,
            EagleA,
            EagleB,
            Star,
            UFO,
            Airplane,
            Fish,
            SeaBream,
        }
        /// <summary>
        /// Column indices of the schedule CSV, cast to int when reading cells, so their order must
        /// match the sheet's columns.
        /// </summary>
        private enum Col
        {
            height,
            charNo,
            entryNum,
            freaquency,
            option,
        }

        /// <summary>
        /// The chosen value's name plus .csv becomes the schedule file name, for example main.csv.
        /// </summary>
        public enum ScheduleTypes
        {
            main,
            test,
        }


        /**
     * Const
     */
        private const string PARENT_PRE_NAME = "AREA_ACTORS_";

        /**
     *  エディタからセットするデータ
     */
        public int areaSize = 6;
        /// <summary>
        /// Prefabs are indexed by the ActorType value, so their order must follow the enum.
        /// </summary>
        public Actor[] actors;
        public AreaCreater areaCreater;
        public GameObject backStage;


        /**
     *  private
     */
        [SerializeField]
        private ScheduleTypes _scheduleTypes;
        /// <summary>
        /// Keys are the heights at which each duty group starts, kept in ascending order so
        /// GetAreaInfo can stop at the first key above an area.
        /// </summary>
        private SortedList<float, List<Duty>> _dutyList; // エリアからデューティを取得
        /// <summary>
        /// Start adds an empty list for every ActorType, so pool lookups never miss a key.
        /// </summary>
        private Dictionary<ActorType, List<Actor>> _actorsList;
        private SelmeRelManager _man;


        /**
     *  publid
     */
        public void CreateActor(int areaNo)
        {
            // Spawning runs as a coroutine, so it finishes over later frames after this call
            // returns.
            StartCoroutine(CorutineCreateActor(areaNo));
        }


        public void DeleteArea(int areaNo)
        {
            // Negative area numbers are ignored.
            if (areaNo < 0)
            {
                return;
            }
            StartCoroutine(CorutineDeleteActor(areaNo));
        }


        /// <summary>
        /// The chance per try is frequency divided by 6: frequency 3 gives 0.5, and zero or a
        /// negative value never spawns, since the draw is never below 0.
        /// </summary>
        private bool isCreate(float frequency)
        {
            float per = (1f/6f) * frequency;

            float ran = Random.Range(0f, 1f);
            if (ran < per)
            {
                return true;
            }

            return false;
        }


        private GameObject CreateParent(int areaNo)
        {
            var areaName = GetAreaName(areaNo);
            return new GameObject(areaName);
        }


        /// <summary>
        /// Area 3 gives AREA_ACTORS_3.
        /// </summary>
        private string GetAreaName(int areaNo)
        {
            return PARENT_PRE_NAME + areaNo;
        }


        /// <summary>
        /// Returns the group with the largest key not above the area's height: with keys 0, 50 and
        /// 120, height 60 gets the group at 50. If the first key is already above the height, a new
        /// empty list comes back. Otherwise the stored list itself is returned, not a copy.
        /// </summary>
        private List<Duty> GetAreaInfo(int areaNo)
        {
            var height = areaCreater.GetHeight(areaNo);
            var dutyList = new List<Duty>();

            foreach (var pair in _dutyList)
            {
                if (pair.Key > height)
                {
                    break;
                }
                dutyList = pair.Value; 
            }

            return dutyList;
        }


        /// <summary>
        /// Row 0 is a header and is skipped. A new group starts only when a row's height exceeds
        /// the previous group's key, so rows must be sorted by height: heights 0, 0, 50 give a
        /// group at 0 with two duties and a group at 50 with one. A cell that does not parse
        /// throws, which stops Start.
        /// </summary>
        private SortedList<float, List<Duty>> LoadDutyList()
        {
            // eventを読み込み、ユーザ変数に格納する
            var retList = new SortedList<float, List<Duty>>();

            // スケジュールシートの読み込み
            string fileName = _scheduleTypes.ToString() + ".csv";
            string text = Lib.TextLoader.LoadFromTextByStreamingAssets(fileName);
            string[,] actorSchedules = CSVReader.SplitCsvGrid(text);

            // デューティイベントの読み込み
            var iniHeight = -1f;
            List<Duty> currendDuties = null;

            // The grid is indexed as [column, row], so dimension 1 counts rows.
            for (int row = 1; row < actorSchedules.GetLength(1); row++)
            {
                var height = float.Parse(actorSchedules[(int) Col.height, row]);
                if (iniHeight < height)
                {
                    iniHeight = height;
                    currendDuties = new List<Duty>();
                    retList.Add(iniHeight, currendDuties);
                }

                var actorType = (ActorType)int.Parse(actorSchedules[(int) Col.charNo, row]);
                var entryNum = int.Parse(actorSchedules[(int)Col.entryNum, row]);
                var frequency = float.Parse(actorSchedules[(int)Col.freaquency, row]);
                var option = actorSchedules[(int) Col.option, row];

                var sche = new Duty(actorType, entryNum, frequency, option);
                currendDuties.Add(sche);
            }
            return retList;
        }


        /// <summary>
        /// Returns the first inactive actor of the type. Otherwise it instantiates that type's
        /// prefab and adds it to the pool, so pools only grow.
        /// </summary>
        private Actor GetWaitingActor(ActorType actorType)
        {
            // 待機状態のキャラクタを返す
            var waitingActor = _actorsList[actorType];
            foreach (var actor in waitingActor)
            {
                if (!actor.gameObject.activeInHierarchy)
                {
                    return actor;
                }
            }

            // 待機状態のキャラクタがいないときは生成
            var tmp = Instantiate(actors[(int)actorType]) as Actor;
            waitingActor.Add(tmp);

            return tmp;
        }



        private void ActorCollection(float nowHeight)
        {
        }


        /// <summary>
        /// Hides pooled actors of every type that lie more than 6 units below the area's base
        /// height: for area height 36, actors below y 30 are hidden. All of the work happens in the
        /// coroutine's first step.
        /// </summary>
        private IEnumerator CorutineDeleteActor(int areaNo)
        {
            var timer = new Library.DI();
            timer.TimeStart();

            var height = areaCreater.GetHeight(areaNo);

            foreach (var dic in _actorsList)
            {
                foreach (var actor in dic.Value)
                {
                    var actorY = actor.transform.position.y;
                    var limitY = 6f;

                    if (height - actorY > limitY)
                    {
                        actor.gameObject.SetActive(false);
                    }
                }
            }
            timer.TimeEnd();
            yield break;
        }


        private IEnumerator CorutineCreateActor(int areaNo)
        {
            // エリアに応じたスケジューリングの取得
            var list = GetAreaInfo(areaNo);

            foreach (var info in list)
            {
                // エリアの高さから配置のもとになる高さを求める
                var baseHeight = areaCreater.GetHeight(areaNo);
                var entryNum = 0;

                // ハイスコアから配置鯛を初めに何匹か配置
                var startBonus = _man.preHeight / 1000f;
                if (info.actor == ActorType.SeaBream && startBonus > 0 && areaNo == 1)
                {
                    if (startBonus > 10)
                    {
                        startBonus = 10;
                    }

                    for (int i = 0; i < startBonus; i++)
                    {
                        CreateActor(info, baseHeight);
                    }
                }
                else
                {

                    // Three passes at offsets 0, 2 and 4 above the area base, each making entryNum
                    // spawn attempts.
                    for (var i = 0; i < 6; i += 2)
                    {
                        for (var entry = 0; entry < info.entryNum; entry++)
                        {
                            // Rain makes fish and sea bream ten times likelier; clear weather does
                            // the same for clouds.
                            var frequency = info.frequencyByArea;
                            if (areaCreater.IsRainy())
                            {
                                switch (info.actor)
                                {
                                    case ActorType.Fish:
                                    case ActorType.SeaBream:
                                        frequency *= 10f;
                                        break;
                                }
                            }
                            else
                            {
                                if (info.actor == ActorType.Cloud)
                                {
                                    frequency *= 10f;
                                }
                            }

                            float height = baseHeight + i*1;
                            // In area 0 this break leaves the entry loop on every pass, so area 0
                            // gets no scheduled spawns.
                            if (areaNo == 0)
                            {
                                break;
                            }

                            // Because i is always 0, 2 or 4, below 10 fps every try is skipped.
                            // Below 20 fps, clouds and the whole i = 0 pass are skipped.
                            if (SceneBase.frameRate < 20f)
                            {
                                if (info.actor == ActorType.Cloud)
                                {
                                    continue;
                                }
                            }

                            if (SceneBase.frameRate < 10f)
                            {
                                if (i % 2 == 0)
                                {
                                    continue;
                                }
                            }

                            if (SceneBase.frameRate < 20f)
                            {
                                if (i % 3 == 0)
                                {
                                    continue;
                                }
                            }

                            if (isCreate(frequency))
                            {
                                // entryNum counts spawns for this duty across all passes. Once
                                // four non-cloud actors are placed, any later successful roll
                                // breaks out, capping them at four per area.
                                if (info.actor != ActorType.Cloud)
                                {
                                    // 雲以外は４匹まで
                                    if (entryNum > 3)
                                    {
                                        break;
                                    }
                                }

                                entryNum++;
                                CreateActor(info, height);
                                // Waiting a frame after each spawn spreads spawns out to one per
                                // frame.
                                yield return 0;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// The actor is activated before its fields are set and Init runs. Its height is jittered
        /// by up to 2 units either way, so 36 lands anywhere from 34 to 38.
        /// </summary>
        private void CreateActor(Duty info, float height)
        {
            // 作成
            var act = GetWaitingActor(info.actor);
            act.gameObject.SetActive(true);
            act.height = height + Random.Range(-2f, 2f);
            act.option = info.option;
            act.areaCreater = areaCreater;
            act.Init();
        }


        void Start()
        {
            // _man is read later for preHeight when seeding sea bream.
            _man = GetComponent<SelmeRelManager>();
            _actorsList = new Dictionary<ActorType, List<Actor>>();

            // 初期化
            var actorNum = System.Enum.GetNames(typeof (ActorType)).Length;
            // Casting i to ActorType covers every value because the enum runs consecutively from
            // 0.
            for (var i = 0; i < actorNum; i++)
            {
                _actorsList.Add((ActorType) i, new List<Actor>());
            }
            // The schedule must be loaded before any CreateActor call reaches GetAreaInfo.
            _dutyList = LoadDutyList();
        }

        void Update()
        {
        }
    }
}
