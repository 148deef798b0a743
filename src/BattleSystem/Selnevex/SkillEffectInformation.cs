/*
 * Drives the battle panel that lists skill effects. Initialized picks the first occupied division
 * of battleParty[1] and shows it through ChangeUnitInformation. That method fills the header with
 * name, tribe, level, stats and attributes, then builds one prefab row for each visible skill of
 * every unit in the division. ViewEnvPlayer and ViewEnvEnemy instead blank the header and list the
 * skills held by battleParty 0 or 1 as a whole. Rows are kept in skillObjects and removed by
 * SkillDestroy before each rebuild, while Show and Hide slide the panel on its y axis and switch
 * UiHandler buttons at the start and end of each slide.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using DataSet;
using CoreSystem;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// スキル効果一覧の制御・管理を行います。
    /// </summary>
    public class SkillEffectInformation : MonoBehaviour
    {
        [SerializeField] private BattleView view;
        [SerializeField] private BattleCalc calc;
        [SerializeField] private UiHandler ui;
        [SerializeField] private GameObject panel;
        [SerializeField] private Image face;
        [SerializeField] private Button close;
        [SerializeField] private TextMeshProUGUI nameText;
        [SerializeField] private TextMeshProUGUI tribeText;
        [SerializeField] private TextMeshProUGUI levelTitle;
        [SerializeField] private TextMeshProUGUI levelText;
        [SerializeField] private TextMeshProUGUI statusText;
        [SerializeField] private List<TextMeshProUGUI> attributeText;
        [SerializeField] private List<Image> attributeImage;
        [SerializeField] private TextMeshProUGUI equipText;
        [SerializeField] private TextMeshProUGUI unitText;
        [SerializeField] private List<GameObject> SkillEnvs;
        [SerializeField] private GameObject parent;
        [SerializeField] private GameObject effectPrefab;
        /// <summary>
        /// Initialized must create this list before any method that calls SkillDestroy runs.
        /// </summary>
        private List<GameObject> skillObjects;
        /// <summary> 子ウィンドウの起動状態 </summary>
        public bool mode;
        /// <summary> 表示中のデータ </summary>
        private DataSet.DivisionData dd;

        /// <summary>
        /// 初期化処理。
        /// </summary>
        public void Initialized()
        {
            // This is set true here and set false in AllDestroy when the panel closes.
            mode = true;
            skillObjects = new List<GameObject>();
            // Only the first five divisions are checked, and the loop stops at the first non-null
            // one. If all five are null, nothing is shown and dd keeps its earlier value.
            for(int i=0;i<5;i++)
            {
                if(calc.battleParty[1].division[i].IsNull())
                {
                    continue;
                }
                dd = calc.battleParty[1].division[i];
                // LoadImage loads the first unit's face sprite, so ChangeUnitInformation receives
                // null and keeps that sprite.
                LoadImage(dd.units[0].unitDatas.image);
                ChangeUnitInformation(dd, null);
                break;
            }
        }

        /// <summary>
        /// 表示する部隊を変更します。
        /// </summary>
        /// <param name="d">DivisionData</param>
        public void ChangeUnitInformation(DataSet.DivisionData d, Sprite sp)
        {
            // Rows from the previous view are removed before CreateSkillEffect builds the new
            // ones.
            SkillDestroy();

            dd = d;
            // A null sprite leaves the current face unchanged.
            if (!sp.IsNull())
            {
                face.sprite = sp;
            }
            nameText.text = dd.unique;
            tribeText.text = string.Format("種族：{0}", dd.units[0].unitDatas.tribe);
            // Indices 0 to 3 hold ATK, DEF, TEC and MND; 4 and 6 make up the HP pair and 5 and 7
            // the MP pair in the format string below.
            List<int> sta = FunctionDataSet.Instance.calcStatusF.GetStatus(dd);
            List<int> att = dd.attribute;
            List<string> sr = DataSetDef.SetInitialize<string>(4, string.Empty);
            // 1000 is the neutral rate: 1200 gives ↑, 1000 gives a space and 800 gives ↓. The same
            // rule holds for all four stats, and only the first unit's rates are read.
            sr[0] = (dd.units[0].work.statusRate.pow > 1000) ? "↑" : (dd.units[0].work.statusRate.pow == 1000) ? " " : "↓";
            sr[1] = (dd.units[0].work.statusRate.def > 1000) ? "↑" : (dd.units[0].work.statusRate.def == 1000) ? " " : "↓";
            sr[2] = (dd.units[0].work.statusRate.tec > 1000) ? "↑" : (dd.units[0].work.statusRate.tec == 1000) ? " " : "↓";
            sr[3] = (dd.units[0].work.statusRate.mnd > 1000) ? "↑" : (dd.units[0].work.statusRate.mnd == 1000) ? " " : "↓";
            Debug.Log("POW=" + dd.units[0].work.statusRate.pow);
            Debug.Log("DEF=" + dd.units[0].work.statusRate.def);
            Debug.Log("TEC=" + dd.units[0].work.statusRate.tec);
            Debug.Log("MND=" + dd.units[0].work.statusRate.mnd);
            // The first HP figure shown, sta[6], turns red when sta[4] exceeds it. For example,
            // sta[4]=500 and sta[6]=320 print 320 in red over 500, while equal values use the same
            // lavender for both. MP compares sta[5] with sta[7] in the same way.
            string h_col=(sta[4] > sta[6]) ? "FF0000" : "AEA2F8FF";
            string m_col=(sta[5] > sta[7]) ? "FF0000" : "F1F8A2FF";
            levelTitle.gameObject.SetActive(true);
            levelText.text = dd.units[0].LEVEL.ToString();
            // Arguments 10 to 13 put the arrow in front of each value, as in ATK:↑1234. HP prints
            // sta[6] / sta[4] and MP prints sta[7] / sta[5].
            statusText.text = string.Format("<color=#E84C22FF>ATK:{10}{0}</color> <color=#E8AE22FF>DEF:{11}{1}</color> <color=#83F48FFF>TEC:{12}{2}</color> <color=#83E8F4FF>MND:{13}{3}</color>  HP: <color=#{8}>{5}</color> / <color=#AEA2F8FF>{4}</color> MP: <color=#{9}>{7}</color> / <color=#F1F8A2FF>{6}</color>", sta[0], sta[1], sta[2], sta[3], sta[4], sta[6], sta[5], sta[7], h_col , m_col, sr[0], sr[1], sr[2], sr[3]);
            // Seven attributes are always shown, so dd.attribute, attributeImage and attributeText
            // each need at least seven entries.
            for (int i = 0; i < 7; i++)
            {
                attributeImage[i].enabled = true;
                attributeText[i].text = att[i].ToString();
            }
            equipText.text = string.Empty;
            unitText.text = string.Empty;
            face.enabled = true;
            CreateSkillEffect();
        }

        /// <summary>
        /// ImageSSを読込
        /// </summary>
        /// <param name="id"></param>
        private void LoadImage(string id)
        {
            // The asset key is built from the unit's image id, and the bundle is unmounted as soon
            // as the sprite has loaded.
            string asb = "faces@bf_" + id + ":E00";
            face.sprite = CoreSystem.AssetLoad.Load<Sprite>(asb);
            CoreSystem.AssetLoad.AssetBundleUnMount(asb);
        }

        /// <summary>
        /// 自軍側フィールド効果一覧を表示する
        /// </summary>
        public void ViewEnvPlayer()
        {
            // This clears the rows like ChangeUnitInformation does, but it blanks the unit header
            // and hides the face and level title, because the list covers a whole side.
            SkillDestroy();

            nameText.text = "自軍側フィールド効果一覧";
            levelText.text = string.Empty;
            face.enabled = false;
            equipText.text = string.Empty;
            unitText.text = string.Empty;
            statusText.text = string.Empty;
            for (int i = 0; i < 7; i++)
            {
                attributeText[i].text = string.Empty;
                attributeImage[i].enabled = false;
            }
            tribeText.text = string.Empty;
            levelTitle.gameObject.SetActive(false);
            // Side 0 is the one labelled as the own army, and ViewEnvEnemy passes 1.
            CreateSkillEffectField(0);
        }

        /// <summary>
        /// 敵軍側フィールド効果一覧を表示する
        /// </summary>
        public void ViewEnvEnemy()
        {
            SkillDestroy();

            nameText.text = "敵軍側フィールド効果一覧";
            levelText.text = string.Empty;
            face.enabled = false;
            equipText.text = string.Empty;
            unitText.text = string.Empty;
            statusText.text = string.Empty;
            for (int i = 0; i < 7; i++)
            {
                attributeText[i].text = string.Empty;
                attributeImage[i].enabled = false;
            }
            tribeText.text = string.Empty;
            levelTitle.gameObject.SetActive(false);
            CreateSkillEffectField(1);
        }

        /// <summary>
        /// スキル効果表示(フィールド効果)を行います。
        /// </summary>
        /// <param name="n">陣営番号</param>
        private void CreateSkillEffectField(int n)
        {
            Debug.Log("【" + calc.battleParty[n].unique + "の付与スキル効果】");
            for (int i = 0; i < calc.battleParty[n].skills.skills.skill.Count; i++)
            {
                SkillConfig.SkillBase sk = calc.battleParty[n].skills.skills.skill[i];
                Debug.Log("[" + sk.id + "]" + sk.name + "　Pow:" + sk.power + " /count:" + sk.count);
                // Ids listed in hideIconID0 are hidden only at power 0, while ids in hideIconID1
                // are hidden at any power.
                if (EffectData.hideIconID0.Contains(calc.battleParty[n].skills.skills.skill[i].id) && calc.battleParty[n].skills.skills.skill[i].power == 0)
                {
                    continue;
                }
                if (EffectData.hideIconID1.Contains(calc.battleParty[n].skills.skills.skill[i].id))
                {
                    continue;
                }

                // Each row becomes a child of parent and is tracked in skillObjects so
                // SkillDestroy can remove it.
                GameObject childObj = Instantiate(effectPrefab, parent.transform);
                SkillEffectPrefabControl childCompone = childObj.GetComponent<SkillEffectPrefabControl>();
                Sprite childSPrite = null;

                // An empty icon id leaves the row's sprite null.
                string iconID = EffectData.ConvertPassive2ActiveID(sk.id);
                if (!string.IsNullOrEmpty(iconID))
                {
                    Debug.Log(iconID);
                    childSPrite = CoreSystem.AssetLoad.Load<Sprite>("commonresource@icon_buff:icon_buff_" + iconID);
                }
                // The comment is the GetDispVal value in brackets followed by the description with
                // the matching id, so every shown skill id needs an entry in
                // view.skillInformationDataSet.
                string comm = "【威力：" + FunctionDataSet.Instance.battleCalcF.GetDispVal(sk) + "】" + view.skillInformationDataSet.Find(delegate (SkillInformationDataSet a) { return a.id == sk.id; }).comment;
                childCompone.SetSkillEffect(childSPrite, sk.count, comm);
                skillObjects.Add(childObj);
            }
            // This loop only logs each row's icon and active state.
            for (int i = 0; i < skillObjects.Count; i++)
            {
                if (!skillObjects[i].IsNull())
                {
                    Debug.Log("["+ i + "]スキルオブジェクト[" + skillObjects[i].GetComponent<SkillEffectPrefabControl>().icon + "]：" + skillObjects[i].activeSelf);
                }
            }
        }

        /// <summary>
        /// スキル効果表示を行います。
        /// </summary>
        private void CreateSkillEffect()
        {
            Debug.Log("【" + dd.unique + "の付与スキル効果】");
            // Rows from every unit in the division go into one list. Null units and units with
            // index -1 are skipped.
            for (int j = 0; j < dd.units.Count; j++)
            {
                if (dd.units[j].IsNull()||dd.units[j].index == -1)
                {
                    continue;
                }
                Debug.Log(dd.units[j].unitDatas.name+"のアビリティ："+ dd.units[j].skills.skills.skill.Count);
                for (int i = 0; i < dd.units[j].skills.skills.skill.Count; i++)
                {
                    SkillConfig.SkillBase sk = dd.units[j].skills.skills.skill[i];
                    Debug.Log("[" + sk.id + "]" + sk.name + "　Pow:" + sk.power + " /count:" + sk.count);
                    // This uses the same visibility filter as CreateSkillEffectField.
                    if (EffectData.hideIconID0.Contains(dd.units[j].skills.skills.skill[i].id) && dd.units[j].skills.skills.skill[i].power == 0)
                    {
                        continue;
                    }
                    if (EffectData.hideIconID1.Contains(dd.units[j].skills.skills.skill[i].id))
                    {
                        continue;
                    }

                    GameObject childObj = Instantiate(effectPrefab, parent.transform);
                    SkillEffectPrefabControl childCompone = childObj.GetComponent<SkillEffectPrefabControl>();
                    Sprite childSPrite = null;

                    string iconID = EffectData.ConvertPassive2ActiveID(sk.id);
                    if (!string.IsNullOrEmpty(iconID))
                    {
                        Debug.Log(iconID);
                        childSPrite = CoreSystem.AssetLoad.Load<Sprite>("commonresource@icon_buff:icon_buff_" + iconID);
                    }
                    string comm = "【威力：" + FunctionDataSet.Instance.battleCalcF.GetDispVal(sk) + "】" + view.skillInformationDataSet.Find(delegate (SkillInformationDataSet a) { return a.id == sk.id; }).comment;
                    childCompone.SetSkillEffect(childSPrite, sk.count, comm);
                    skillObjects.Add(childObj);
                }
            }
            for (int i = 0; i < skillObjects.Count; i++)
            {
                if (!skillObjects[i].IsNull())
                {
                    Debug.Log("[" + i + "]スキルオブジェクト[" + skillObjects[i].GetComponent<SkillEffectPrefabControl>().icon + "]：" + skillObjects[i].activeSelf);
                }
            }
        }

        /// <summary>
        /// スキル効果表示テストを行います。(継続破棄しませんのでForも動かせば表示されます。)
        /// </summary>
        private void TestCreateSkillEffect()
        {
            // The integer form of Random.Range excludes its upper bound, so 1 to 21 empty rows are
            // added and existing rows are not cleared.
            int c = UnityEngine.Random.Range(1, 22);
            for (int i = 0; i < c; i++)
            {
                GameObject childObj = Instantiate(effectPrefab, parent.transform);
                SkillEffectPrefabControl childCompone = childObj.GetComponent<SkillEffectPrefabControl>();
                skillObjects.Add(childObj);
            }
        }

        /// <summary>
        /// 情報ウィンドウのオブジェクトを一斉に表示します。
        /// </summary>
        private void AllActive()
        {
            face.gameObject.SetActive(true);
            nameText.gameObject.SetActive(true);
            levelText.gameObject.SetActive(true);
            close.gameObject.SetActive(true);
            // Show's completion callback calls this, which reactivates every row once the slide
            // has finished.
            foreach (GameObject skillobj in skillObjects)
            {
                skillobj.SetActive(true);
            }
        }

        /// <summary>
        /// 情報ウィンドウのオブジェクトを一斉に破棄します。
        /// </summary>
        private void AllDestroy()
        {
            face.gameObject.SetActive(false);
            nameText.gameObject.SetActive(false);
            levelText.gameObject.SetActive(false);
            close.gameObject.SetActive(false);
            SkillDestroy();
            mode = false;
        }

        /// <summary>
        /// ActiveEffect破棄
        /// </summary>
        private void SkillDestroy()
        {
            // The implicit bool check skips objects Unity has already destroyed. Each row is
            // deactivated first so it disappears at once, because Destroy only takes effect at the
            // end of the frame.
            foreach (GameObject skillobj in skillObjects)
            {
                if (skillobj)
                {
                    skillobj.SetActive(false);
                    Destroy(skillobj);
                }
            }
            // Clearing the list keeps destroyed references out of later loops.
            skillObjects.Clear();
        }

        /// <summary>
        /// 環境表示ボタンのON/OFFを切り替えます。
        /// </summary>
        /// <param name="sw">ON/OFF</param>
        private void SwitchEnvButton(bool sw)
        {
            Debug.Log("環境スキル効果表示ボタンON/OFF");
            // SkillEnvs needs at least two entries.
            SkillEnvs[0].SetActive(sw);
            SkillEnvs[1].SetActive(sw);
        }

        /// <summary>
        /// Panelを表示させます。
        /// </summary>
        public void Show()
        {
            // Slides the panel to y = 0 over view.xWait seconds. Buttons are switched off when the
            // slide starts and back on, with right-click allowed, when it completes.
            panel.GetComponent<RectTransform>().DOAnchorPosY(0, view.xWait * 1).SetEase(Ease.OutQuint).OnStart(() => { OnShowStart(); }).OnComplete(() => { OnShowComplete(); });
        }

        /// <summary>
        /// スキル効果一覧を開くとき
        /// </summary>
        private void OnShowStart()
        {
            SwitchEnvButton(false);
            Debug.Log("OnShowStart()");
            ui.SwitchStatusButton(false);
            ui.SwitchCardButton(false);
        }

        /// <summary>
        /// スキル効果一覧を開いた直後
        /// </summary>
        private void OnShowComplete()
        {
            AllActive();
            SwitchEnvButton(true);
            ui.SwitchStatusButton(true);
            ui.SwitchCardButton(true);
            ui.rightClickPermit = true;
        }

        /// <summary>
        /// Panelを非表示状態にします。
        /// </summary>
        public void Hide()
        {
            // Slides the panel to y = 800. The header and rows are removed as soon as the slide
            // starts, not after it ends.
            panel.GetComponent<RectTransform>().DOAnchorPosY(800, view.xWait * 1).SetEase(Ease.OutQuint).OnStart(() => { OnHideStart(); }).OnComplete(() => { OnHideComplete();});
        }

        /// <summary>
        /// スキル効果一覧を閉じる時
        /// </summary>
        private void OnHideStart()
        {
            // AllDestroy also sets mode false, before the panel has finished moving.
            AllDestroy();
            ui.SwitchEnableCommonButtons(false);
            ui.SwitchStatusButton(false);
            ui.SwitchCardButton(false);
            SwitchEnvButton(false);
        }

        /// <summary>
        /// スキル効果一覧を閉じた直後
        /// </summary>
        private void OnHideComplete()
        {
            // The common buttons that OnHideStart disabled are enabled again only here, after the
            // slide completes.
            ui.SkillInfoModeHide();
            ui.SwitchEnableCommonButtons(true);
            ui.SwitchStatusButton(true);
            ui.SwitchCardButton(true);
            ui.rightClickPermit = true;
            Debug.Log("OnHideComplete()");
        }

        /// <summary>
        /// 所属隊員のステータスをセットする(SkillEffectPrefabControl.csから呼び出し)
        /// </summary>
        /// <param name="no"></param>
        public void SetMember(int no)
        {
        }
    }
}
