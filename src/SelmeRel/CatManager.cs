/*
 * Owns the player cat for one scene. Awake reads the selected cat type from the scene manager and
 * instantiates the prefab at that type's numeric index. Other scripts reach the cat through
 * GetCatMove, which searches the instance's children on each call. Init points _targetCamera at
 * the cat and needs Awake to have run first.
 */
using static Common.Enums;
using Lib;
using Library;
using UnityEngine;

namespace SelmeRel
{
    public class CatManager : SingletonForScene<CatManager>
    {
        [SerializeField]
        private GameObject[] _catPrefabs;
        [SerializeField]
        private TargetCamera _targetCamera;
        private GameObject _cat;
        private SelmeRelManager _sceneMan;
        private CatTypes _catType;

        public GameObject GetCat()
        {
            return GetCatMove().gameObject;
        }


        public CatMove GetCatMove()
        {
            return _cat.GetComponentInChildren<CatMove>();
        }


        public GameObject GetCatParent()
        {
            return gameObject;
        }


        public CatTypes GetCatType()
        {
            return _catType;
        }


        public void Init()
        {
            _targetCamera.SetTarget(GetCat());
        }


        protected override void Awake()
        {
            base.Awake();
            _sceneMan = SelmeRelManager.GetManager();
            _catType = _sceneMan.GetCatTypes();
            _cat = Instantiate(_catPrefabs[(int) _catType]) as GameObject;
        }
    }
}
