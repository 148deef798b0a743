/*
 * Loads a battle map by name: it mounts the asset bundle under "BattleMaps/", loads the scene of
 * the same name additively and makes it the active scene. It then turns off a "FlyCam" object if
 * one exists and collects four spawn transforms. isLoad is set only once all of this succeeds, so
 * callers can poll it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BattleSystem.Selnevex
{
    public class StageLoader : MonoBehaviour
    {
        public List<Transform> positions;

        private Scene scene;
        private GameObject stage;

        public bool isLoad = false;

        public IEnumerator LoadStageScene(string fn)
        {
            yield return CoreSystem.AssetLoad.AssetBundleMount("BattleMaps/" + fn);
            yield return SceneManager.LoadSceneAsync(fn, LoadSceneMode.Additive);

            var scene = SceneManager.GetSceneByName(fn);

            // If the scene is not valid, the coroutine stops and isLoad stays false.
            if (!scene.IsValid())
            {
                Debug.LogError("ステージシーンがないです：" + fn);
                yield break;
            }


            // The scene's root object must carry exactly the scene's name.
            stage = GameObject.Find(fn);
            SceneManager.SetActiveScene(scene);

            var flyCam = GameObject.Find("FlyCam");
            if (flyCam)
            {
                flyCam.SetActive(false);
                Debug.Log("テストカメラ無効");
            }


           Debug.Log("ステージ名=" + stage.name);

            positions = new List<Transform>();
            for (int i=0;i< 4; i++)
            {
                // positions[i] is taken from GuideBeacons/Pos{i}, so the stage needs Pos0 to Pos3.
                positions.Add(stage.transform.Find($"GuideBeacons/Pos{i}").transform);
            }

            isLoad = true;

        }
    }
}
