/*
 * Shows one line of battle guide text, keeps the shown string in message, and looks for a text
 * component among the children when none is assigned.
 */
using UnityEngine;
using TMPro;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// 戦闘中の案内文（対象の選択やスキルの説明を一行のテキストに表示する）
    /// </summary>
    public class InformationScroll : MonoBehaviour
    {
        [SerializeField]
        private TMP_Text text;

        /// <summary>
        /// 表示中の案内文
        /// </summary>
        public string message { get; private set; } = string.Empty;

        /// <summary>
        /// 案内文を表示する
        /// </summary>
        public void Init(string str)
        {
            // Null becomes an empty string, so message is never null.
            message = str ?? string.Empty;
            if (text == null)
            {
                text = GetComponentInChildren<TMP_Text>(true);
            }
            if (text != null)
            {
                text.text = message;
            }
        }

        /// <summary>
        /// 案内文を消す
        /// </summary>
        public void ClearText()
        {
            // Clearing goes through Init, so it also finds the text component if needed and
            // empties it.
            Init(string.Empty);
        }
    }
}
