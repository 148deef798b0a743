/*
 * Manages one character's status panel: the portrait, HP and MP gauges, condition icons, particle
 * effects and hover and target highlights. MakeStatus sets up the panel from a StatusCode and the
 * character's DivisionData, and UpdateStatus replays the gauges and changes the portrait half a
 * second later. ViewAilment rebuilds the condition icons from the skills of every unit in the
 * division and keeps them in the conditions list, which SetButton and DestroyAliment also use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem.SoundManager;
using CoreSystem;
using CoreSystem.Expander;
using BattleSystem.Selnevex;

namespace BattleSystem
{
    using DataSet;
    /// <summary>
    /// キャラクター状態管理クラス
    /// </summary>
    public class StatusControl : MonoBehaviour
    {
        //コンポーネント群

        [SerializeField] BattleView view;
        /// <summary>
        /// Its mode flag decides whether OnClick opens the unit details.
        /// </summary>
        [SerializeField] SkillEffectInformation skillInfo;

        [SerializeField] UnitData unit;
        [SerializeField] DivisionData division;

        [SerializeField] int _side;
        public int side { get => _side; }
        [SerializeField] int localNumber;


        [SerializeField] GameObject face;
        [SerializeField] Image onMouseImage;
        [SerializeField] GameObject conditionArea, conditionPrefab, button, particleObject;
        [SerializeField] GameObject tipParent;

        [SerializeField] GameObject HP, MP;
        [SerializeField] GameObject target;
        List<GameObject> conditions = new List<GameObject>();
        List<GameObject> particles;
        [SerializeField] List<Material> materials;

        [SerializeField] List<GameObject> hitEffectPlayers;

        List<string> hideIconID = new List<string>()
        {
            "SC062"//食いしばり
        };

        StatusCode code;

        //起動時関数
        private void Start()
        {

            particles = new List<GameObject>();

        }

        public bool DEATH { get => division.DEATH; }

        /// <summary>
        /// ステータス構築
        /// </summary>
        /// <param name="sc">キャラのステータスコードと振る舞い</param>
        /// <returns></returns>
        public IEnumerator MakeStatus(StatusCode sc, DivisionData dd)
        {
            // The StatusCode is stored for the life check below, and the division's first unit
            // becomes the reference unit for ViewAilment.
            code = sc;

            division = dd;
            unit = dd.units[0];

            // A gauge is optional; it is only driven when the object is assigned and has a
            // GaugeControl.
            if (!HP.IsNull() && HP.GetComponent<GaugeControl>())
            {
                HP.GetComponent<GaugeControl>().InitPlayGauge(sc.hp);
            }
            if (!MP.IsNull() && MP.GetComponent<GaugeControl>())
            {
                MP.GetComponent<GaugeControl>().InitPlayGauge(sc.mp);
            }

            ViewAilment();
            // On side 0 the portrait expression follows hp[1] / hp[0], e.g. hp [200, 80] gives 0.4
            // and expression 2; other sides load the sprite named by sc.file.
            if (sc.side == 0 && sc.face.Count > 0)
            {
                Debug.Log("HP=" + string.Join("/", sc.hp.ConvertAll(a => a.ToString()).ToArray()) + "  face=" + sc.face[0]);
                SetStandbyFace((float)sc.hp[1] / (float)sc.hp[0], sc.face[0]);
            }
            else if (sc.face.Count > 0)
            {
                face.GetComponent<Image>().sprite = AssetLoad.Load<Sprite>(sc.file);
            }
            // "Death" applies materials[0] to the portrait, and any other life value clears the
            // material.
            switch (code.life)
            {
                case "Death":

                    face.GetComponent<Image>().material = materials[0];
                    break;
                default:
                    face.GetComponent<Image>().material = null;
                    break;
            }
            yield break;

        }
        /// <summary>
        /// 状態の更新
        /// </summary>
        /// <param name="sc"></param>
        public IEnumerator UpdateStatus(StatusCode sc)
        {
            code = sc;

            if (!HP.IsNull()&& HP.GetComponent<GaugeControl>())
            {
                HP.GetComponent<GaugeControl>().PlayGauge(sc.hp);
            }
            if (!MP.IsNull() && MP.GetComponent<GaugeControl>())
            {
                MP.GetComponent<GaugeControl>().PlayGauge(sc.mp);
            }


            ViewAilment();
            // The portrait changes half a second after the gauges start moving.
            yield return new WaitForSeconds(.5f);


            if (sc.side == 0 && sc.face.Count > 0)
            {
                Debug.Log("HP=" + string.Join("/", sc.hp.ConvertAll(a => a.ToString()).ToArray()) + "  face=" + sc.face[0]);
                SetStandbyFace((float)sc.hp[1] / (float)sc.hp[0], sc.face[0]);
            }
            else if (sc.face.Count > 0)
            {
                face.GetComponent<Image>().sprite = AssetLoad.Load<Sprite>(sc.file);
            }
            switch (code.life)
            {
                case "Death":
                    face.GetComponent<Image>().material = materials[0];
                    break;
                default:
                    face.GetComponent<Image>().material = null;
                    break;
            }

        }

        void SetStandbyFace(float hp, int f)
        {
            // The checks overwrite each other in turn: a ratio of 1 gives 0, 0.6 gives 1, 0.4
            // gives 2, 0.2 gives 3 and exactly 0 gives 4.
            int eff = 0;
            if(hp < 1)
            {
                eff = 1;
            }
            if(hp < 0.5f)
            {
                eff = 2;
            }
            if (hp < 0.25f)
            {
                eff = 3;
            }
            if (hp == 0)
            {
                eff = 4;
            }

            // Face 12 with expression 2 gives "faces@bf_0012:E02".
            string targetFile = $"faces@bf_{f.ToString("0000")}:E{eff.ToString("00")}";

            face.GetComponent<Image>().sprite = AssetLoad.Load<Sprite>(targetFile);
            Debug.Log("表情File：" +targetFile);
        }

        public void PlayerStatusHitEffect(ActionCode ac)
        {
            // The category picks an index into hitEffectPlayers: 回復 1, 支援 2, 異常 3 and anything
            // else 0, so the list needs four entries.
            int type = 0;//参照値
            switch (ac.category)
            {
                case "回復":
                    type = 1;
                    break;
                case "支援":
                    type = 2;
                    break;
                case "異常":
                    type = 3;
                    break;
            }


            // The effect is placed at this panel's position under its parent and removed after 2.5
            // s.
            var effect=Instantiate(hitEffectPlayers[type], transform.position, Quaternion.identity, transform.parent.transform);
            Destroy(effect, 2.5f);
        }

        /// <summary>
        /// 状態異常のアイコン表示
        /// </summary>
        public void ViewAilment()
        {
            //UnitDataを見て表示する
            Debug.Log($"[{unit.unitDatas.name}]状態アイコン表示{(unit.skills.skills.skill.Count)}");
            // Existing icons are cleared first, so repeated calls do not duplicate them.
            DestroyAliment();

            for (int i = 0; i < division.units.Count; i++)
            {
                // Empty slots and units with index -1 get no icons.
                if (division.units[i].IsNull()) { continue; }
                if (division.units[i].index == -1) { continue; }
                for (int j = 0; j < (division.units[i].skills.skills.skill.Count); j++)
                {
                    Debug.Log(division.units[i].skills.skills.skill[j].name);
                    // Whether a skill counts is checked against the division's first unit,
                    // whichever unit owns it.
                    var check = FunctionDataSet.Instance.skillsControlF.CheckCount(division.units[i].skills.skills.skill[j], division.units[0]);
                    if (!check) { continue; }
                    // IDs in hideIconID0 are hidden only at power 0, and IDs in hideIconID1 are
                    // always hidden.
                    if (EffectData.hideIconID0.Contains(division.units[i].skills.skills.skill[j].id) && division.units[i].skills.skills.skill[j].power == 0) { continue; }
                    if (EffectData.hideIconID1.Contains(division.units[i].skills.skills.skill[j].id)) { continue; }
                    var condition = Instantiate (conditionPrefab, conditionArea.transform);
                    condition.GetComponent<ConditionControl>().InitCondition(view, this, division.units[i], division.units[i].skills.skills.skill[j]);
                    conditions.Add(condition);
                }
            }


        }
        public void DestroyAliment()
        {
            foreach (var condition in conditions)
            {

                Destroy(condition);
            }
            // Clearing after destroying keeps the list limited to live icons.
            conditions.Clear();
        }

        /// <summary>
        /// 自分の攻撃ターンかどうか
        /// </summary>
        /// <param name="sw"></param>
        public void SetButton(bool sw)
        {
            button.GetComponent<Button>().interactable = sw;
            // Each condition icon's button follows the panel button.
            for (int i = 0; i < conditions.Count; i++)
            {
                conditions[i].GetComponent<ConditionControl>().button.interactable = sw;
            }
        }
        /// <summary>
        /// 状態異常アイコン表示用の親
        /// </summary>
        public Transform GetTipParent { get => tipParent.transform; }

        /// <summary>
        /// キャラにエフェクトかける
        /// </summary>
        /// <param name="name"></param>
        public void CreateParticle(string name)
        {
            // The prefab is loaded as "fx@" + name, given sorting order 10, scaled to 0.01 and
            // tracked in particles for DestroyParticle.
            var particle = Instantiate(AssetLoad.Load<GameObject>("fx@" + name), particleObject.transform);
            EffectData.SetSortingOrder(10, particle, true);
            particle.transform.localScale = new Vector3(.01f, .01f, .01f);
            particles.Add(particle);

        }
        public void DestroyParticle(GameObject obj)
        {
            
            // Unity's bool check skips null or already destroyed objects.
            if (obj)
            {
                particles.Remove(obj);
                Destroy(obj);
            }
        }


        public void OnClick(ButtonEventData b)
        {
            Debug.Log("OnClick("+b.buttonIndex +"):" + skillInfo.mode);
            // Only in skillInfo's mode does a click play the sound and pass the division and
            // current portrait to the detail view.
            if (skillInfo.mode)
            {
                SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/SE0895_general_04");
                skillInfo.ChangeUnitInformation(division,face.GetComponent<Image>().sprite);
            }
            
            
        }
        public void OnEnter(ButtonEventData b)
        {
            SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TMA1_click9h");
            // Pulses the hover overlay endlessly until OnExit kills the tween and hides it with
            // alpha 0.
            onMouseImage.DOColor(new Color(1, 1, .5f, .5f), 1f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }
        public void OnExit(ButtonEventData b)
        {
            onMouseImage.DOKill();
            onMouseImage.color = new Color(1, 1, .5f, 0);
        }

        //ターゲット表示
        public void SetTarget(bool sw)
        {
            if (sw)
            {
                // On, the marker fades to 0.25 alpha and back in a loop; off, the tween is killed
                // and full opaque white is restored before the Image is hidden.
                target.GetComponent<Image>().DOFade(.25f, .5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                target.GetComponent<Image>().DOKill();
                target.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            target.GetComponent<Image>().enabled = sw;
        }
    }
}
