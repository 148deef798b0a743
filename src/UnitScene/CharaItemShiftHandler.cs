/*
 * Equipment-change panel for one character. OnSetBaseChara shows the chosen character and its
 * equipped item, points the item list at that character's id, requests a page and passes the
 * equipped item to the info view. Choosing an item raises _OnSetEvent with the item from the
 * button's second expander slot, while OnRejectEvent raises _OnRejectEvent with null and hides the
 * info view. Awake starts the panel cleared.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.Expander;

namespace UnitScene
{
    public class CharaItemShiftHandler : CoreMonoBehaviour
    {
        [SerializeField]
        private HandlerEvent _OnSetEvent = null;
        [SerializeField]
        private HandlerEvent _OnRejectEvent = null;

        [SerializeField, SetComponent("item/name")]
        private ValueControl _name = null;
        [SerializeField, SetComponent("chara")]
        private CharaSingleHandler _chara = null;
        [SerializeField, SetComponent("item/Block0")]
        private ShopScene.ItemListBlockHandler _item = null;

        [SerializeField]
        private ShopScene.ItemInfoHandler _infoHandler = null;
        [SerializeField]
        private ShopScene.ItemListHandler _itemList = null;

        /// <summary>
        /// A serializable UnityEvent subclass, so a one-argument object event can be wired in the
        /// inspector.
        /// </summary>
        [System.Serializable]
        public class HandlerEvent : UnityEvent<object>
        {
        }

        // Use this for initialization
        void Awake()
        {
            // Runs in Awake, so the panel starts empty and the info view hidden before the first
            // frame.
            ViewClear();
            _infoHandler.OnHide();
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public void ViewData(FunctionSets.StatusData sd)
        {
            if (sd != null)
            {
                // Shows the equipped item's name; with no equipment the name is emptied.
                if(_name != null && sd.equip != null)
                {
                    _name.text = sd.equip.name;
                }
                else
                {
                    _name.text = string.Empty;
                }
                if(_chara != null)
                {
                    _chara.gameObject.SetActive(true);
                    _chara.ViewData(sd);
                }
                if(_item != null)
                {
                    // The equipment is drawn in the block and, when the block has expander data,
                    // also stored there.
                    _item.SetData(sd.equip);
                    if (_item.expanderData != null)
                    {
                        _item.expanderData.Set(sd.equip);
                    }
                }
            }
            else
            {
                ViewClear();
            }
        }

        public void ViewClear()
        {
            if (_name != null)
            {
                _name.text = string.Empty;
            }
            if (_chara != null)
            {
                _chara.gameObject.SetActive(false);
            }
            if (_item != null)
            {
                _item.SetData(null);
                if (_item.expanderData != null)
                {
                    _item.expanderData.Clear();
                }
            }
        }
        public void OnSetBaseChara(object da)
        {
            if (da != null)
            {
                // da must be a StatusData, because the cast throws on any other type.
                FunctionSets.StatusData sd = (FunctionSets.StatusData)da;
                Debug.Log("OnSetBaseChara = " + sd);
                this.ViewData(sd);
                // charaID is set before the page request is made.
                _itemList.charaID = sd.id;
                _itemList.GetItemsDataPage();
                _infoHandler.SetShowStack(sd.equip);
            }
            else
            {
                this.ViewClear();
                _infoHandler.OnHide();
                // Clearing charaID requests no reload, so the item list's current page is left as
                // it is.
                _itemList.charaID = string.Empty;
            }
        }

        public void OnSetEvent(ButtonEventData e)
        {
            // Reads expander slot 1 of the event; when that slot is empty nothing is raised.
            if (!e.expanderData[1].IsNull)
            {
                FunctionSets.ItemsData items = e.expanderData[1].Get<FunctionSets.ItemsData>();
                if(_OnSetEvent != null)
                {
                    _OnSetEvent.Invoke(items);
                }
            }
        }
        /// <summary>
        /// The null argument tells listeners nothing was chosen; the info view is hidden even when
        /// no listener is wired.
        /// </summary>
        public void OnRejectEvent()
        {
            if (_OnRejectEvent != null)
            {
                _OnRejectEvent.Invoke(null);
            }
            _infoHandler.OnHide();
        }
    }
}
