/*
 * One row in the battle item-use list. SetInitialize wires the scroll, controller, calculator and
 * the row's index, and SetData fills the display and finds the active skill whose id matches the
 * item's active id. A click either queues command 10 at once, or first opens the ally picker,
 * which SubmitSelsectAlly completes and CancelSelsectAlly backs out of. Each completed use adds
 * one to item.cost.
 */
using System.Collections.Generic;
using CoreSystem;
using CoreSystem.SoundManager;
using DataSet;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BattleSystem.Selnevex
{
    public class UseItemPrefabControl : MonoBehaviour
    {
		[SerializeField]
		InformationScroll info;
		[SerializeField]
		BattleControl ctrl;
		[SerializeField]
		BattleCalc calc;
		[SerializeField]
        ItemUseControl itemUseCtrl;
        [SerializeField]
		Image icon;
		[SerializeField]
		TextMeshProUGUI count;
		[SerializeField]
		TextMeshProUGUI itemname;
		[SerializeField]
		TextMeshProUGUI comment;
		[SerializeField]
		GameObject cursor;
		[SerializeField]
		Button button;
		[SerializeField]
		GameObject selectAlly;
		[SerializeField]
		List<GameObject> allys;
		[SerializeField]
		List<Image> allyFace;

		/// <summary>
		/// Only SetData assigns this, and only to true, when some non-empty effect has scope 11 or
		/// 14.
		/// </summary>
		bool isAlly = false;

		ItemData item;
		/// <summary>
		/// Found in SetData, so SetData must run before OnClick or ViewSelectAlly read it.
		/// </summary>
		public ActiveSkillData skills;
		SkillData skillData;
		DivisionData division;
		int level;
		/// <summary>
		/// The row index given to SetInitialize, copied into itemUseCtrl.currentItem on click.
		/// </summary>
		int selectNumber;


		void Start()
		{
			// Replaces any serialized reference with the object found at this scene path; the
			// button stays inert until SwitchButton(true).
			itemUseCtrl = GameObject.Find("UI/ItemUseCanvas").GetComponent<ItemUseControl>();
            button.enabled = false;
		}

		public void SetInitialize(InformationScroll ix, BattleControl cl, int n)
		{
			info = ix;
			calc = cl.calc;
			ctrl = cl;
			selectNumber = n;
		}

		public void SetData(Sprite sp, int c, string name, string comm, ItemData it)
		{
			icon.sprite = sp;
			count.text = c.ToString();
			itemname.text = name;
			comment.text = comm;
			item = it;
			// Stored here and passed to InputCommands along with the skill.
			level = item.datas.active.level;

			skills = UserDataSet.Save.activeSkill.skills.Find(a => a.datas.id == item.datas.active.id);
			for (int n = 0; n < skills.datas.effect.Count; n++)
			{
                // Empty or id-less effect slots are skipped here and in OnClick.
                if (skills.datas.effect[n].IsNull() || skills.datas.effect[n].id.IsEmpty()) continue;

                if (skills.datas.effect[n].scope == 11 || skills.datas.effect[n].scope == 14)
				{
					isAlly = true;
				}
			}
		}

		public void SwitchButton(bool sw)
		{
			button.enabled = sw;
		}

        /// <summary>
        /// OnClick
        /// </summary>
		public void OnClick()
		{
            // Item buttons stay disabled during ally selection; CancelSelsectAlly turns them back
            // on.
            itemUseCtrl.SwitchUseItemButton(false);

            itemUseCtrl.currentItem = selectNumber;

			if (isAlly)
			{

				SoundManager5.Instance.PlaySystem("", "effectaudio/TN03s", 0);
				Debug.Log("--自軍対象選択処理--");
				// Stays true while the ally window is open; submit and cancel both clear it.
				ctrl.isAllySelect = true;
				ViewSelectAlly();
			}
			else
			{
				for (int n = 0; n < skills.datas.effect.Count; n++)
				{
                    if (skills.datas.effect[n].IsNull() || skills.datas.effect[n].id.IsEmpty()) continue;

                    // A scope-10 effect targets the current commander itself, so its own index is
                    // written as its target.
                    if (skills.datas.effect[n].scope == 10)
					{
                        calc.p2pTargetList[ctrl.currentCommander] = ctrl.currentCommander;
					}
				}

                itemUseCtrl.HideWindow();
                    
                SoundManager5.Instance.PlaySystem("", "effectaudio/TMA1_click94a", 0);

                ctrl.InputCommands(10, skills, level);

				// The cost increase comes after the command is queued; SubmitSelsectAlly repeats
				// this same ending.
				item.cost += 1;
				Debug.Log("仮消費　" + item.datas.name + ":" + item.cost);
			}

			


		}
        /// <summary>
        /// OnEnter
        /// </summary>
		public void OnEnter()
		{
            SoundManager5.Instance.PlaySystem("", "effectaudio/TMA1_click9h", 0);
			cursor.GetComponent<Image>().enabled = true;
		}
        /// <summary>
        /// OnExit
        /// </summary>
		public void OnExit()
		{
			cursor.GetComponent<Image>().enabled = false;
		}




		/// <summary>
		/// Walks the five slots of battleParty[0]. Empty slots are hidden. A dead member is hidden
		/// only when the skill has an "SB001" effect, so a dead slot 2 is hidden with that effect
		/// and shown without it. Every other slot shows the face of its first unit.
		/// </summary>
		void ViewSelectAlly()
		{


			info.Init(" 対象メンバーを選択してください。");

			for (int p = 0; p < 5; p++)
			{
				DivisionData target = calc.battleParty[0].division[p];
				if (target.IsNull())
				{
					allys[p].SetActive(false);
				}
				else
				{
					// The lookup gives the same result on each pass, because it depends only on
					// the skill.
					skillData = skills.datas.effect.Find(a => a.id == "SB001");
					if (!skillData.IsNull() && target.DEATH)
					{
						allys[p].SetActive(false);
					}
					else
					{
						allys[p].SetActive(true);
						allyFace[p].sprite = AssetLoad.Load<Sprite>($"faces@bf_{target.units[0].unitDatas.image}:E00");
					}
				}
			}

			selectAlly.SetActive(true);
		}

        /// <summary>
        /// SubmitSelsectAlly
        /// </summary>
        /// <param name="no"></param>
		public void SubmitSelsectAlly(int no)
		{
			Debug.Log("自軍対象選択ボタン："+ no);
			info.ClearText();
            itemUseCtrl.HideWindow();
            selectAlly.SetActive(false);
            ctrl.isAllySelect = false;
            calc.p2pTargetList[ctrl.currentCommander] = no;

            ctrl.InputCommands(10, skills, level);


            item.cost += 1;
            Debug.Log("仮消費　" + item.datas.name + ":" + item.cost);
		}
        /// <summary>
        /// 自軍選択ウインドウの「いいえ」選択時の処理
        /// </summary>

        public void CancelSelsectAlly()
        {
            selectAlly.SetActive(false);
            ctrl.isAllySelect = false;
            itemUseCtrl.SwitchUseItemButton(true);
            // Right click is permitted again along with the item buttons.
            ctrl.ui.rightClickPermit = true;
        }
    }
}
