/*
 * Shows one status-effect icon on a unit's status panel and opens a tooltip on hover.
 * InitCondition stores the view, status control, unit and skill, then loads the icon from the
 * skill id. OnEnter builds the tooltip board and OnExit destroys it. The open flag and tooltip
 * object live on the shared BattleView rather than on this icon, so at most one tooltip exists
 * across all icons at a time.
 */
using UnityEngine;
using DataSet;

namespace BattleSystem.Selnevex
{
    using TMPro;
    using UnityEngine.UI;
    using CoreSystem.Expander;
    using SkillConfig;

    public class ConditionControl : MonoBehaviour
    {
        [SerializeField]
        StatusControl statusCtrl;

        [SerializeField]
        BattleView view;

        UnitData unitdata;
        SkillBase skill;

        [SerializeField]
        Image icon;

        [SerializeField]
        TextMeshProUGUI text;

        public Button button;

        [SerializeField]
        GameObject tipPrefab;


        void Start()
        {
        }

        /// <summary>
        /// Must run before any hover event, because the tooltip reads all four stored references.
        /// </summary>
        public void InitCondition(BattleView v, StatusControl sc, UnitData ud, SkillBase sb)
        {
            this.statusCtrl = sc;
            this.unitdata = ud;
            this.view = v;
            this.skill = sb;

            Debug.Log("skill.id=" + this.skill.id);
            LoadIcon(this.skill.id);
        }

        public void LoadIcon(string id)
        {
            // ID文字列から「passive_」除去
            string iconFileName = EffectData.ConvertPassive2ActiveID(id);
            Debug.Log("アイコンファイル名：" + iconFileName);

            // An empty converted id gives a null sprite; otherwise the sprite key is the fixed
            // prefix plus the converted name.
            this.icon.sprite = iconFileName.IsEmpty() ? null : CoreSystem.AssetLoad.Load<Sprite>("commonresource@icon_buff:icon_buff_" + iconFileName);
        }

        // クリックイベント
        public void OnClick(ButtonEventData b)
        {
            Debug.Log("ConditionControl.OnClick()");
        }

        // マウスオンイベント
        public void OnEnter(ButtonEventData b)
        {
            Debug.Log("ConditionControl.OnEnter()");
            CreateConditionTip();
        }
        // マウスオフイベント
        public void OnExit(ButtonEventData b)
        {
            Debug.Log("ConditionControl.OnExit()");
            DeleteConditionBoard();
        }

        // 状態異常ツールチップ生成
        public void CreateConditionTip()
        {
            // If any icon already has a tooltip open, this call does nothing.
            if (!view.tipView)
            {
                view.tipView = true;
                Debug.Log("CreateConditionTip[" + view.tipView + "]：" + unitdata.unique + " :[" + skill.id + "]" + skill.name);
                // The board is created under the status panel's tip parent, and setData then
                // positions it relative to that parent.
                view.tipObject = (GameObject)Instantiate(tipPrefab, statusCtrl.GetTipParent);
                view.tipObject.name = unitdata.unique + ":" + skill.name;
                ConditionTipBoardControl cond = view.tipObject.GetComponent<ConditionTipBoardControl>();
                cond.InitConditionTip(this.gameObject);

                // A count of 99 or less is shown as the number (3 shows "3"); anything above, such
                // as 100, shows "∞".
                string dparam = string.Format("効果時間:{0}\n威力:{1}", skill.count <= 99 ? skill.count.ToString():"∞", FunctionDataSet.Instance.battleCalcF.GetDispVal(skill));

                Debug.Log(statusCtrl.side.ToString());
                Debug.Log(statusCtrl.GetTipParent.GetComponent<RectTransform>().anchoredPosition.ToString());
                Debug.Log(icon.sprite);
                Debug.Log(dparam);
                Debug.Log(view.skillInformationDataSet.Find(a => a.id == skill.id).comment);
                // The description comes from the first entry in skillInformationDataSet whose id
                // equals skill.id, so such an entry is expected to exist.
                cond.setData(
                    statusCtrl.side,
                    statusCtrl.GetTipParent.GetComponent<RectTransform>().anchoredPosition,
                    icon.sprite,
                    dparam,
                    view.skillInformationDataSet.Find(a => a.id == skill.id).comment
                );
            }
        }

        // 状態異常ツールチップ消去
        public void DeleteConditionBoard()
        {
            // The shared flag is cleared even when no tooltip object exists, which lets the next
            // hover create one.
            view.tipView = false;
            if (view.tipObject != null)
            {
                GameObject.Destroy(view.tipObject);
                view.tipObject = null;
                Debug.Log("ツールチップ消去");
            }
        }

        /// <summary>
        /// Clamps the mouse position using this icon's size and a 1280-wide limit. With a 100×50
        /// icon, x 50 becomes 120 and x 1250 becomes 1200, and y below 50 is raised to 50.
        /// </summary>
        private void SetMousePostion()
        {
            Vector3 pos = Input.mousePosition;

            pos.y = (pos.y > GetComponent<RectTransform>().sizeDelta.y) ? pos.y : GetComponent<RectTransform>().sizeDelta.y;
            pos.x = (pos.x > GetComponent<RectTransform>().sizeDelta.x) ? pos.x : GetComponent<RectTransform>().sizeDelta.x + 20f;
            pos.x = (pos.x < 1280f - GetComponent<RectTransform>().sizeDelta.x) ? pos.x : 1280f - GetComponent<RectTransform>().sizeDelta.x + 20f;

            view.tipObject.GetComponent<RectTransform>().position = pos;
        }
    }
}
