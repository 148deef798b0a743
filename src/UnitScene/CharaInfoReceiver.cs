/*
 * A receiver that polls each frame through the base UpdateCheck and tells the base when a stacked
 * object and incoming data are the same character by comparing StatusData ids. Both arguments are
 * cast to StatusData, so any other type throws InvalidCastException. If either is null they never
 * match, even when both are null.
 */
using UnityEngine;
using UnityEngine.Events;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
    public class CharaInfoReceiver : InfoReceiverBase
    {
        //--------------------------------------------------------------
        // MonoBehaviour関数
        //--------------------------------------------------------------
        // Use this for initialization
        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            UpdateCheck();
        }

        //--------------------------------------------------------------
        // 関数
        //--------------------------------------------------------------
        public override bool CheckEqualsStack(object stack, object data)
        {
            StatusData sd = (StatusData)stack;
            StatusData dt = (StatusData)data;
            bool result = false;

            if(sd != null && dt != null)
            {
                // Compared by id only, so two snapshots of one character with different stats
                // still count as equal.
                result = (sd.id == dt.id);
            }
            return result;
        }
    }
}
