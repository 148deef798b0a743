/*
 * Small battle helpers. AnimationEvent holds flags that animation events set. CutinLaser colours
 * its images, and CutinOffset derives cut-in offsets from unit data. DivisionSwitchController
 * copies sprites onto icons. EffectData keeps a static cache of particle prefabs and sets sorting
 * orders on an effect and all its descendants, which it collects with the GetAll extension.
 */
using System.Collections.Generic;
using CoreSystem;
using BattleSystem;
using DataSet;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Tacticsoft;

namespace BattleSystem_DORREZO
{
    //--------------------
    /// <summary>
    /// クリック切り替え用
    /// </summary>
    public class AnimationEvent : MonoBehaviour
    {
        [HideInInspector]
        public bool isShoot = false;
        public bool isAttack = false;

        public void SetAttackEnd()
        {
            isAttack = true;
        }

        public void SetEvent()
        {
            isShoot = true;
        }

        public void ResetEvent()
        {
            isShoot = false;
        }

    }

    //--------------------
    public class CutinLaser : MonoBehaviour
    {
        public List<RawImage> image;

        public void Init()
        {
            // Both images get the same colour, so the list needs at least two entries.
            image[0].color = new Color(0.7411765f, 0.2627451f, 0.8745098f, 1.0f);
            image[1].color = new Color(0.7411765f, 0.2627451f, 0.8745098f, 1.0f);
        }
    }
    //--------------------
    public static class CutinOffset
    {
        public static List<int> GetOffset(string fn)
        {
            List<int> offset = DataSetDef.SetInitialize(2, 0);
            // A unit with this id must exist in unitDataSet.
            UnitDataSet unit = UserDataSet.unitDataSet.Find(a => a.id == fn);

            offset[0] = unit.offset[0];//YOffset
            // X is shifted left by 150, so a stored 200 gives 50; Y is copied as it is.
            offset[1] = unit.offset[1] - 150;//XOffset

            return offset;
        }
    }

    //--------------------
    /// <summary>
    /// ディビジョンチェンジボタンに表示するアイコンの変更
    /// </summary>
    public class DivisionSwitchController : MonoBehaviour
    {
        public List<Image> icons;

        void Start()
        {


        }

        void Update()
        {

        }

        public void SetIconImage(List<Sprite> ic)
        {
            // Loops over icons.Count, so ic needs at least as many sprites as there are icons.
            for (int d = 0; d < icons.Count; d++)
            {
                icons[d].sprite = ic[d];
            }
        }
    }

    //--------------------
    public class EffectData : MonoBehaviour
    {
        public List<Transform> unit;
        public List<GameObject> effects;
        public List<int> level;


        /// <summary>
        /// A static list shared by every caller for as long as the class is loaded; it only grows.
        /// </summary>
        public static List<GameObject> effectCache = new List<GameObject>();

        public static GameObject CheckEffectCache(string fn)
        {
            GameObject set;

            //エフェクトオプションがオフの時
            if (!OptionSaveSet.Save.battleOption.particle)
            {
                set = AssetLoad.Resource<GameObject>("EmptyEffect");
                return set;
            }

            // A found GameObject converts to true through Unity's object bool operator, and the
            // same Find runs again below.
            bool check = effectCache.Find(a => a.name == fn);
            Debug.Log($"エフェクトキャッシュチェック：{check}");

            if (check)
            {
                set = effectCache.Find(a => a.name == fn);
            }
            else
            {
                set = AssetLoad.Resource<GameObject>("Particle/" + fn);
                SetEffectCache(set);
            }

            return set;
        }
        private static void SetEffectCache(GameObject obj)
        {
            // Duplicates are checked by reference.
            bool check = effectCache.Find(a => a == obj);
            if (!check)
            {
                effectCache.Add(obj);
            }

        }

        /// <summary>
        /// ユニット番号に応じた描画順
        /// </summary>
        /// <param name="u">ユニット</param>
        /// <returns></returns>
        public static int LevelOrder(int u)
        {
            // Valid for u from 0 to 5: units 0 to 2 map to -55, -35 and -15, and units 3 to 5 to
            // -45, -25 and -5. Any other index throws.
            List<int> order = new List<int> { -55, -35, -15, -45, -25, -5 };

            return order[u];
        }

        /// <summary>
        /// ユニット番号の描画順をエフェクトと全ての子に設定
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="effects"></param>
        /// <returns></returns>
        public static int SetSortingOrder(int orderNumber, GameObject effects)
        {
            // A two-argument call binds here rather than to the overloads with optional
            // parameters. For unit 1 it gives -35 + 1 = -34.
            int order = EffectData.LevelOrder(orderNumber) + 1;
            return SetSortingOrder(order, effects, false);
        }

        /// <summary>
        /// standbyが0以下の場合はユニット番号の描画順、それ以外はstandbyの値を設定
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="effects"></param>
        /// <param name="standby"></param>
        /// <returns></returns>
        public static int SetSortingOrder(int orderNumber, GameObject effects, int standby = -1)
        {
            // For unit 4, standby 0 gives -25 + 1 = -24, while standby 10 gives 10.
            int order = standby <= 0
                ? EffectData.LevelOrder(orderNumber) + 1
               : standby;

            return SetSortingOrder(order, effects, false);
        }

        /// <summary>
        /// Sets the order on the root's particle renderer and on every descendant's. When
        /// setLayerUI is true, only the descendants move to the "UI" layer.
        /// </summary>
        public static int SetSortingOrder(int orderNumber, GameObject effects, bool setLayerUI = false)
        {
            if (effects.GetComponent<ParticleSystem>() && effects.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>())
            {
                effects.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>().sortingOrder = orderNumber;
            }

            List<GameObject> father = effects.GetAll();
            foreach (GameObject children in father)
            {
                if (children.GetComponent<ParticleSystem>() && children.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>())
                {
                    children.GetComponent<ParticleSystem>().transform.GetComponent<Renderer>().sortingOrder = orderNumber;
                }
                if (setLayerUI)
                {
                    children.layer = LayerMask.NameToLayer("UI");
                }

            }

            return orderNumber;
        }
    }

    //--------------------
    public static class GetAllChildren
    {
        public static List<GameObject> GetAll(this GameObject obj)
        {
            List<GameObject> allChildren = new List<GameObject>();
            GetChildren(obj, ref allChildren);
            return allChildren;
        }

        public static void GetChildren(GameObject obj, ref List<GameObject> allChildren)
        {
            // GetComponentInChildren checks the object itself first, so this is obj's own
            // Transform.
            Transform children = obj.GetComponentInChildren<Transform>(); //objの全ての子要素を取得

            if (children.childCount == 0)//子要素がない場合処理を抜ける
            {
                return;
            }
            else
            {

                // Depth-first: each child is added before its own children, so A holding B (which
                // holds C) and D yields B, C, D, without A.
                foreach (Transform child in children) //全ての子要素にループ
                {
                    allChildren.Add(child.gameObject);            //子要素のリストに格納
                    GetChildren(child.gameObject, ref allChildren);//子要素の子要素を取得
                }
            }
        }
    }
}
