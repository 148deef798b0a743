/*
 * Fills in the tooltip panel that ConditionControl creates. setData sets the icon, the parameter
 * text and the description, then places the panel at anchored x −190 for side 0 and +190 for any
 * other side.
 */
using UnityEngine;
using TMPro;

namespace BattleSystem.Selnevex
{
    using UnityEngine.UI;

    public class ConditionTipBoardControl : MonoBehaviour
    {
        [SerializeField]
        GameObject conditionIcon;
        [SerializeField]
        Image icon;
        [SerializeField]
        TextMeshProUGUI parameter;
        [SerializeField]
        TextMeshProUGUI text;
        [SerializeField]
        GameObject button;

        void Start()
        {
        }

        public void InitConditionTip(GameObject ci)
        {
            // Keeps the status icon object that opened this board.
            conditionIcon = ci;
        }

        public void setData(int side, Vector2 pos, Sprite fn, string p, string txt)
        {
            icon.sprite = fn;
            parameter.text = p;
            text.text = txt;
            GetComponent<RectTransform>().anchoredPosition = new Vector2((side == 0) ? -190 : 190, 0);
        }

        public void Deleted()
        {
            // Destroys the board's own object, leaving the BattleView fields for
            // DeleteConditionBoard to reset.
            Destroy(gameObject);
        }
    }
}
