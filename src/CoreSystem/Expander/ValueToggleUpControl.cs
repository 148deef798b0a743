/*
 * Cycles one index through _count text entries each time its button is clicked, and shows the text
 * for the current entry in a TextMeshPro label. Awake builds the lookup keys as _name followed by
 * 0 to _count-1, and each key's text is read from TextResource under _file. Start hooks the click
 * on the sibling ButtonExpander and draws the first value. A click moves the index forward,
 * wrapping to 0, redraws, and reports the new index through _OnDrawEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using System.Xml.Serialization;

using TMPro;

namespace CoreSystem.Expander
{
    /// <summary>
    /// 汎用的なトグル機能
    /// </summary>
    [DisallowMultipleComponent]
    [AddComponentMenu("Core/Value/ValueToggleUpControl")]
    public class ValueToggleUpControl : MonoBehaviour
    {


        /// <summary>
        /// OnDraw用のイベント
        /// </summary>
        [System.Serializable]
        public class OnDrawEvent : UnityEvent<int> { }
        #region//メンバ変数

        //テキスト識別用タグ生成用の変数
        private string[] values;
        //内部変格納用
        [SerializeField]
        private int _index = 0;
        [SerializeField]
        private TextMeshProUGUI label;
        [SerializeField]
        private string _file;
        [SerializeField]
        private string _name;
        [SerializeField]
        private OnDrawEvent _OnDrawEvent;
        [SerializeField]
        private int _count = 2;

        #endregion

        #region//プロパティ

        /// <summary>
        /// Depends on values, so it is valid only after Awake.
        /// </summary>
        private int max => values.Length;
     
        /// <summary>
        /// Assigning index goes through SetIndex, which clamps and redraws; indexs only reads.
        /// </summary>
        public int index { get { return _index; } set { SetIndex(value); } } 
        public int indexs { get {return _index;} }
        #endregion

        private void Awake()
        {
            //最低でも２個以上必要
            values = new string[_count];
            // For example, _name "opt" with _count 3 gives the keys "opt0", "opt1" and "opt2". The
            // serialized _index must stay below _count.
            for (var i = 0; i < values.Length; i++)
            {
                values[i] = _name + i.ToString();
            }

        }
        void Start()
        {

            //ボタンコンポーネントを記録
            GetComponent<ButtonExpander>().AddClick(OnShiftValue);
            // A ButtonExpander on the same GameObject is required, since GetComponent returns null
            // without one.
            DrawUpdate();
        }

        public void DrawUpdate()
        {
            label.text = TextResource.Get(_file, values[_index]);
        }

        public void SetIndex(int n)
        {
            _index = n;
            //最大行動
            if (_index >= max)
            {
                // Only the top is clamped: with _count 2, SetIndex(5) gives 1. Setting the index
                // redraws but doesn't invoke _OnDrawEvent.
                _index = max - 1;
            }
            DrawUpdate();
        }

        /// <summary>
        /// クリックしたときの行動
        /// </summary>
        /// <param name="e"></param>
        public void OnShiftValue(ButtonEventData e)
        {
            _index++;

            //最大行動
            if (_index >= max)
            {
                // Wraps around: with _count 2, index 1 goes to 0.
                _index = 0;
            }

            DrawUpdate();

            if (_OnDrawEvent != null)
            {
                // Listeners get the index after the label has been redrawn.
                _OnDrawEvent.Invoke(_index);
            }
        }


    }
}
