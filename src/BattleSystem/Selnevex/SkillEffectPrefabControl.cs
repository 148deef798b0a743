/*
 * Fills one row of the skill-effect list with an icon, a count and a description.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// スキル効果のプレハブを管理します。
    /// </summary>
    public class SkillEffectPrefabControl : MonoBehaviour
    {
        /// <summary>
        /// スキル効果建ての効果アイコン
        /// </summary>
        public Image icon;
        /// <summary>
        /// スキル効果建ての効果数値
        /// </summary>
        public TextMeshProUGUI count;
        /// <summary>
        /// スキル効果建ての効果説明
        /// </summary>
        public TextMeshProUGUI comment;

        public void SetSkillEffect(Sprite sp,int c,string comm)
        {
            Debug.Log("SP=" + sp);
            icon.sprite = sp;
            // Counts up to 99 are printed and larger counts leave the field blank, so 5 shows "5"
            // and 120 shows nothing.
            count.text = (c <= 99) ? c.ToString() : string.Empty;
            comment.text = comm;
        }
        private void Start()
        {
            
        }
    }
}
