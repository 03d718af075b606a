/*
 * Boot scene: Start sends a platform social login request, and the first Update loads the scene
 * numbered firstSceneNo. The load does not wait for the login result, so the callback may run
 * after the scene has changed.
 */
using Common;
using UnityEngine;
using static Common.Enums;
using UnityEngine.SocialPlatforms;

namespace SceneInitialize
{
    public class SceneInitializeManager : SceneBase {

        public int firstSceneNo;


        void GameCenterLogin()
        {
            // GameCenter login request
            Social.localUser.Authenticate((bool success) =>
            {
                if (success) {
                    string logStr = "Username: " + Social.localUser.userName 
                                    + "\nUser ID: " + Social.localUser.id
                                    + "\nIsUnderage: " + Social.localUser.underage;
                } else {
                }
            });
        }

        protected override void Start()
        {
            GameCenterLogin();
        }


        protected override void Update()
        {
            // Update always runs after Start, so the login request has already been sent when this
            // load is requested.
            Application.LoadLevel(firstSceneNo);

        }
    }
}
