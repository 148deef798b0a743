/*
 * Keeps one persistent loader object that downloads asset bundles, either from the streaming
 * assets folder or from a configured base URL, and registers them in a static dictionary keyed by
 * bundle name. Callers use the static entry points to mount a bundle with a coroutine, pull assets
 * out of it, and mark it for unloading. A later UnloadAssetDBProcesas pass drops marked entries
 * whose bundle has become null. Most static entry points do nothing without an instance, but
 * UnloadDBAll and the multi-argument Load overloads dereference it directly. ReadDataSet and
 * Resource read from Resources and never touch the bundle dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using System.Linq;


namespace CoreSystem
{
    /// <summary>
    /// Singleton component; the static assetDB outlives any single instance, so entries survive
    /// ClearInstance.
    /// </summary>
    [UnityEngine.AddComponentMenu("Core/AssetLoad")]
    public class AssetLoad : MonoBehaviour
    {
        /// <summary>このクラスオブジェクト.</summary>
        private static AssetLoad _instance = null;

        /// <summary>アセットバンドルの実体管理マップ.</summary>
        public static Dictionary<string, AssetDBElement> assetDB = new Dictionary<string, AssetDBElement>();



        /// <summary>初期化</summary>
        void Awake()
        {
            // A second copy destroys its own GameObject, so the first instance created is the one
            // that persists across scene loads.
            if (_instance != null)
            {
                Destroy(gameObject);
                return;
            }

            _instance = this;
            DontDestroyOnLoad(gameObject);

            // AssetsPath is static and is overwritten by each instance that gets past the
            // duplicate check.
            AssetsPath = GetAssetsPath();

            // Every new instance starts in local mode with no base URL until SetStorageMode is
            // called.
            assetURL = string.Empty;
            LoadHTTP = false;
            
            Debug.Log($"AssetLoad.Standby".Green());
        }
        /// <summary>
        /// Only forgets the reference and leaves the existing GameObject alive, so a following
        /// AddAssetLoad builds a second one.
        /// </summary>
        public static void ClearInstance()
        {
            _instance = null;
        }

        //初期化シーケンス
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        //************************************************************//

        /// <summary>システムオブジェクトを追加.</summary>
        public static void AddAssetLoad()
        {
            // Unity runs Awake inside AddComponent on an active object, so _instance is set by the
            // time this returns.
            if (_instance == null)
            {
                GameObject go = new GameObject("AssetLoad");
                go.AddComponent<AssetLoad>();
            }
        }

        /// <summary>
        /// b selects HTTP mode when true; the call is silently ignored if no instance exists yet.
        /// </summary>
        public static void SetStorageMode(bool b, string url)
        {
            if (_instance != null)
            {
                _instance._SetStorageMode(b, url);
            }
        }
        void _SetStorageMode(bool b, string url)
        {
            LoadHTTP = b;
            assetURL = url;
        }
        public string GetAssetsPath()
        {
            string GetAssetsPath = Application.streamingAssetsPath;
            return GetAssetsPath;
        }

        /// <summary>ストレージモード.
        /// ローカルの時=FALSE, HTTPの時=TRUE
        /// </summary>
        public bool LoadHTTP;
        public static string AssetsPath;
        public string assetURL = string.Empty;

        //----------------------------------------------------------//

        /// <summary>未使用データは消す。</summary>
        void _UnloadAssetDBProcesas()
        {
            // Keys are copied first because removing from the dictionary while enumerating it
            // would throw.
            List<string> orges = new List<string>(assetDB.Keys);
            for (int i = 0; i < orges.Count; i++)
            {
                assetDB[orges[i]].Unload(false);
                // Only entries left with a null bundle after Unload(false) are removed; the rest
                // stay for a later pass.
                if ( assetDB[orges[i]].bundle == null )
                {
                    assetDB.Remove(orges[i]);
                }
            }
            Debug.Log($"UnloadAssetDBProcesas = {assetDB.Count}");
        }

        public static void UnloadAssetDBProcesas()
        {
            if (_instance!=null)
            {
                // 使用中データは次回に回す。
                _instance._UnloadAssetDBProcesas();
            }
        }

        /// <summary>終了化.</summary>
        public void UnloadAssetDB(string file, bool b=false)
        {
            // Only the parsed bundle part is used as the key; b appears only in the log line.
            AssetBundleNames rv = new AssetBundleNames(file);
            if (assetDB.ContainsKey(rv.bundle) == true)
            {
                assetDB[rv.bundle].SetUnload();
            }
            Debug.Log($"UnloadAssetDB({file}:{b}) = {assetDB.Count}".Yellow());
        }

        public void UnloadAssetDB(AssetBundleNames rv)
        {
            if (assetDB.ContainsKey(rv.bundle) == true)
            {
                assetDB[rv.bundle].SetUnload();
                Debug.Log($"UnloadAssetDB({rv.bundle}) = {assetDB.Count}".Yellow());
            }
        }
        public void UnloadAssetDBContains(string pd)
        {
            List<string> orges = new List<string>();
            string[] keys = assetDB.Keys.ToArray();

            for (int i = 0; i < keys.Length; i++)
            {
                // Case-sensitive substring test on the key, e.g. pd "chara" matches "chara01" and
                // "npc_chara"; an empty pd matches every key.
                if (keys[i].Contains(pd) == true)
                {
                    orges.Add(keys[i]);
                }
            }
            for (int i = 0; i < orges.Count; i++)
            {
                assetDB[orges[i]].SetUnload();
            }
            Debug.Log($"UnloadAssetDBContains({pd}) = {assetDB.Count}");
        }
       
        public void UnloadAssetDBAll()
        {
            foreach (var orge in new List<string>(assetDB.Keys))
            {
                // Unload(true) is called on each entry before the whole dictionary is cleared.
                assetDB[orge].Unload(true);
                assetDB[orge] = null;
            }
            assetDB.Clear();
        }

        public static bool IsAssetDB(string pd)
        {
            // Exact bundle-name lookup, unlike the substring match used by UnloadAssetDBContains.
            return assetDB.ContainsKey(pd);
        }

        //----------------------------------------------------------//

        /// <summary>終了化.</summary>
        public static void UnloadDBAll()
        {
            // Throws NullReferenceException when no instance exists, since there is no null check
            // here.
            _instance.UnloadAssetDBAll();
        }



        //************************************************************//

        public static T ReadDataSet<T>() where T : class
        {
            // The path comes from the type name, e.g. a class ItemTable reads the Resources text
            // asset "dataset/ItemTable".
            return ReadDataSet<T>("dataset/" + typeof(T).Name);
        }

        public static T ReadDataSet<T>(string name) where T : class
        {
            Debug.Log("ReadDataSet(" + typeof(T)+ ")= " + name);

            T to = null;
            TextAsset asset = Resources.Load<TextAsset>(name);
            if (asset != null)
            {
                to = BinaryLoad.JsonToObject<T>(asset.text);
            }

            // Null results from a missing text asset and from a failed JSON conversion both land
            // here and are only logged.
            if (to == null)
            {
                Debug.LogError("ReadDataSet.生成失敗= " + name);
            }

            return to;
        }


        //************************************************************//

        public string GetURI(string file)
        {
            string scheme = string.Empty;
            string path = AssetsPath;
            // In HTTP mode with an empty assetURL, the streaming path is used as-is with no file
            // scheme added.
            if (LoadHTTP == true)
            {
                if (!string.IsNullOrEmpty(assetURL))
                {
                    scheme = assetURL + "/" + file;
                }
                else
                {
                    scheme = path + "/" + file;
                }
            }
            else
            {
                if (path.Contains("://") == true || path.Contains(":///") == true)
                {
                    scheme = path + "/" + file;
                }
                else
                {
                    scheme = "file:///" + path + "/" + file;
                }
            }
            return scheme;
        }



        //----------------------------------------------------------//
        // シーンバンドル

        public IEnumerator AssetLoadeStreamingAssets(AssetBundleNames callback, bool ch)
        {
            string scheme = GetURI(callback.bundle);
            // The whole bundle is downloaded into memory and then built with LoadFromMemory, so
            // the same code serves local and HTTP sources.
            using (UnityWebRequest www = UnityWebRequest.Get(scheme))
            {
                www.Send();
                yield return new WaitWhile(() => !www.isDone);

                // On a request error only a warning is logged and no entry is added, so a later
                // LoadAsset returns null.
                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.LogWarning("【log.resource:assetbundle.web】" + www.error);
                }
                else
                {
                    AssetBundle bundle = AssetBundle.LoadFromMemory(www.downloadHandler.data);

                    if (bundle != null)
                    {
                        AssetDBElement DBS = new AssetDBElement(bundle);
                        // Stored under the bundle name, replacing any entry already held under
                        // that name.
                        assetDB[callback.bundle] = DBS;
                    }
                }
            }

        }

        public static T Resource<T>(string fn) where T : UnityEngine.Object
        {
            // "path:name" loads every T under path and returns the first one named name, e.g.
            // "ui/icons:sword" picks "sword" from "ui/icons"; text after a second colon is
            // ignored, and null comes back if nothing matches.
            if (fn.Contains(":")==true)
            {
                // ( ':')で分割
                string[] fns = fn.Split(':');

                // コンポーネントが一致するオブジェクトを列挙し、それぞれ処理する
                T[] sprites = Resources.LoadAll<T>(fns[0]);
                return Array.Find<T>(sprites, sprite =>
                    sprite.name.Equals(fns[1])
                );
            }
            else
            {
                return Resources.Load<T>(fn);
            }
        }
        /// <summary>アセットバンドル読み込み.</summary>
        public static IEnumerator AssetBundleMount(string file)
        {
            AssetBundleNames callback = new AssetBundleNames(file);

            if (_instance != null)
            {
                // Yielding the nested enumerator makes this coroutine wait until the download and
                // registration finish.
                yield return _instance.AssetLoadeStreamingAssets(callback, false);
            }
            yield break;

        }

        /// <summary>コールバック付きのアセットバンドル読み込み.</summary>
        public static IEnumerator MountLoad<T>(string file, Action<T> ac) where T : UnityEngine.Object
        {
            AssetBundleNames fn = new AssetBundleNames(file);

            if (_instance != null)
            {
                // The callback runs after the download and receives null if the mount or the
                // lookup failed.
                yield return _instance.AssetLoadeStreamingAssets(fn, false);

                T sp = _instance.LoadAsset<T>(fn);
                ac(sp);

                // The bundle is marked for unloading right after the callback, so the asset should
                // be used or stored inside the callback.
                _instance.UnloadAssetDB(fn);
            }
            yield break;
        }

        /// <summary>コールバック付きのアセットバンドル読み込み.</summary>
        public static IEnumerator MountLoad<T>(AssetBundleNames fn, Action<T> ac) where T : UnityEngine.Object
        {
            if (_instance != null)
            {
                yield return _instance.AssetLoadeStreamingAssets(fn, false);

                T sp = _instance.LoadAsset<T>(fn);
                ac(sp);

                _instance.UnloadAssetDB(fn);
            }
            yield break;
        }


        // バンドルなしアンマウント
        public static void AssetBundleUnMount(string pd, bool b = false)
        {
            if (_instance != null)
            {
                // b is not passed on; the string overload parses pd into its bundle name.
                _instance.UnloadAssetDB(pd);
            }
        }
        public static void AssetBundleUnMountContains(string pd)
        {
            if (_instance != null)
            {
                _instance.UnloadAssetDBContains(pd);
            }
        }




        // シーンオブジェクト読み込み
        /// <summary>
        /// スプライトを読み込んでアンマウントする.
        /// </summary>
        public static T LoadToUnMount<T>(string fn) where T : UnityEngine.Object
        {
            T sp = null;
            if (_instance != null)
            {
                // Does no download; the bundle must already be mounted, otherwise null is returned
                // and nothing is marked.
                AssetBundleNames rv = new AssetBundleNames(fn);
                sp = _instance.LoadAsset<T>(rv);
                _instance.UnloadAssetDB(rv);
            }
            return sp;

        }

        public static T Load<T>(string fn) where T : UnityEngine.Object
        {
            T sp = null;
            if (_instance != null)
            {
                AssetBundleNames rv = new AssetBundleNames(fn);
                // Leaves the bundle mounted, unlike LoadToUnMount.
                sp = _instance.LoadAsset<T>(rv);
            }
            return sp;
        }

        /// <summary>スプライトを取得.</summary>
        public static T Load<T>(string bu, string fn) where T : UnityEngine.Object
        {
            AssetBundleNames rv = new AssetBundleNames(bu, fn);
            // No instance check here; calling before AddAssetLoad throws.
            return _instance.LoadAsset<T>(rv);
        }
        /// <summary>スプライトを取得.</summary>
        public static T Load<T>(string bu, string fn, string sb) where T : UnityEngine.Object
        {
            AssetBundleNames rv = new AssetBundleNames(bu, fn, sb);
            return _instance.LoadAsset<T>(rv);
        }
        public static T Load<T>(AssetBundleNames rv) where T : UnityEngine.Object
        {
            return _instance.LoadAsset<T>(rv);
        }




        public T LoadAsset<T>(AssetBundleNames rv) where T : UnityEngine.Object
        {
            T so = null;
            try
            {
                if (assetDB.ContainsKey(rv.bundle))
                {
                    // With a sub name, the main asset and its sub-assets are loaded and the first
                    // one whose name equals sub is picked, e.g. one sprite out of a sliced sheet.
                    if (string.IsNullOrEmpty(rv.sub) == false)
                    {
                        T[] list2 = assetDB[rv.bundle].bundle.LoadAssetWithSubAssets<T>(rv.file);
                        for (int i = 0; i < list2.Length; i = i + 1)
                        {
                            if (list2[i].name == rv.sub)
                            {
                                so = list2[i];
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without a sub name, the asset named file is loaded directly.
                        so = assetDB[rv.bundle].bundle.LoadAsset<T>(rv.file);
                    }
                }

                // Logs an error line for any null result, including when the bundle is not
                // mounted.
                Debug.Log(so == null ? $"LoadAsset.LoadAsset.error = {rv.bundle}@{rv.file}:{rv.sub}".Red() : $"LoadAsset.LoadAsset.loaded = {rv.bundle}@{rv.file}:{rv.sub}".Cyan());
            }
            catch (Exception)
            {
            }
            // Any exception inside the lookup is swallowed, so callers see only null.
            return so;
        }

        // GUI連動 ------------------------------------------------//
        /// <summary>スプライト変更時システム.</summary>
        public static void UpdateImage(Image sp, string ff)
        {
            AssetBundleNames rv = new AssetBundleNames(ff);
            // An empty string clears the image without loading anything.
            if (ff == string.Empty)
            {
                sp.sprite = null;
            }
            else if (sp.sprite == null || sp.name != rv.file)
            {
                sp.sprite = Load<Sprite>(rv);
            }
        }
    }
}
/// <summary>
/// Empty generic class marked obsolete, holding only serialization attributes and a new()
/// constraint on T.
/// </summary>
[System.Serializable]
[global::System.Runtime.Serialization.DataContract]
[Obsolete]
public class BaseDataSet<T> where T : new()
{
}
