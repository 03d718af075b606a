/*
 * Runs the character-select scene by building a sequence chain that starts at SeqPreInit in Awake
 * and advancing it every frame. It also passes the chosen cat type on to _pm.SetSelectCatTypes.
 */
using Common;
using static Common.Enums;
using Lib;
using Library;
using UnityEngine;

namespace SceneCharSelect
{
    public class SceneCharSelectManager : SceneBase
    {

        private SequenceManager _seqMan;


        public static SceneCharSelectManager GetManager()
        {
            // Each call searches the scene by object name, so callers such as the buttons keep the
            // result from their Start.
            return GameObject.Find(Consts.MANAGER_NAME).GetComponent<SceneCharSelectManager>();
        }


        public void SetSelectChar(CatTypes type)
        {
            _pm.SetSelectCatTypes(type);
        }


        protected override void Awake()
        {
            base.Awake();
            _seqMan = new SequenceManager(new SeqPreInit());
        }

        // Use this for initialization
        protected override void Start()
        {
            SetLocalizeObject();
        }

        // Update is called once per frame
        protected override void Update()
        {
            // Each frame hands control to the current sequence step, which may name the next one.
            _seqMan.Update();
        }
    }
}
