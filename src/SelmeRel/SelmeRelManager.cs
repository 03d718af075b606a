using Common;
using Lib;
using UnityEngine;

namespace SelmeRel
{
    /// <summary>
    /// Scene manager of the jump game, on the "_Manager" object beside ActorManager. Makes the
    /// areas above the cat as it rises, recycles those left below, and saves the score at exit.
    /// </summary>
    public class SelmeRelManager : SceneBase
    {
        /// <summary>
        /// The high score as a height (score / 10).
        /// </summary>
        public float preHeight { get; private set; }

        private ActorManager _actorManager;
        private AreaCreater _areaCreater;
        private GuiManager _guiManager;
        private CatMove _catMove;
        private float _maxHeight;
        private int _nextAreaNo;


        public static SelmeRelManager GetManager()
        {
            return GameObject.Find(Consts.MANAGER_NAME).GetComponent<SelmeRelManager>();
        }


        public Enums.CatTypes GetCatTypes()
        {
            // CatManager may wake before this manager, so the singleton is read here, not _pm.
            return Library.Singleton<ProjectManager>.GetInstance().GetSelectCatTypes();
        }


        protected override void Awake()
        {
            base.Awake();
            preHeight = GetHighScore() / 10f;
        }


        protected override void Start()
        {
            base.Start();
            _actorManager = GetComponent<ActorManager>();
            _areaCreater = _actorManager.areaCreater;

            CatManager.Instance.Init();
            _catMove = CatManager.Instance.GetCatMove();
            _catMove.areaCreater = _areaCreater;

            _guiManager = SingletonForScene<GuiManager>.Instance;
        }


        /// <summary>
        /// Areas are made here, not in Start, because AreaCreater makes its wall pools in its own
        /// Start.
        /// </summary>
        protected override void Update()
        {
            base.Update();

            if (_catMove.GetHeight() > _maxHeight)
            {
                _maxHeight = _catMove.GetHeight();
            }

            // The area above the cat is made before it gets there; the one two below is recycled.
            var catAreaNo = _areaCreater.GetAreaNo(_catMove.transform.position.y);
            while (_nextAreaNo <= catAreaNo + 1)
            {
                _areaCreater.CreateByAreaNo(_nextAreaNo);
                _actorManager.CreateActor(_nextAreaNo);
                _areaCreater.DeleteArea(_nextAreaNo - 2);
                _actorManager.DeleteArea(_nextAreaNo - 2);
                _nextAreaNo++;
            }

            var btnExit = _guiManager.GetBtnExit();
            if (btnExit.IsPushed)
            {
                btnExit.IsPushed = false;
                // The score is the highest height reached, in tenths.
                _pm.SetRecentScore(new ScoreData((int)(_maxHeight * 10), GetCatTypes()));
                MoveSheen(Enums.Shenes.Ranking);
            }
        }
    }
}
