/*
 * Town marker that builds its town model from a prefab list loaded in Start. It forwards pointer
 * events to _MapTargetHandler only while IsInput is set. SelectMark shows or hides an outline by
 * toggling eraseRenderer.
 */
using UnityEngine;
using DataSet;

using UnityEngine.EventSystems;
using DG.Tweening;

namespace MapScene
{
    public class TargetTown2Handler : TargetTownHandlerBase, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Start loads this from Resources under "TownPrefabObjects". SetTown reads its datas
        /// without loading it, so SetTown must be called after Start.
        /// </summary>
        public TownPrefabObject _townPrefabObject;

        // Use this for initialization
        void Awake()
        {
            
        }

        void Start()
        {
            _townPrefabObject = Resources.Load<TownPrefabObject>("TownPrefabObjects");
        }

        // Update is called once per frame
        void Update()
        {

        }

        //-----------------------------------------------------------------------
        //	ボタンイベント
        //-----------------------------------------------------------------------
        public void OnPointerClick(PointerEventData ev)
        {
            // IsInput gates all three pointer handlers. Events during a drag are ignored, and only
            // the left button selects the town.
            if(IsInput)
            {
                if (_MapTargetHandler != null && ev.dragging == false)
                {
                    if (ev.button == PointerEventData.InputButton.Left)
                    {
                        _MapTargetHandler.OnSelectTown();
                    }
                }
            }
        }

        public void OnPointerEnter(PointerEventData ev)
        {
            if(IsInput)
            {
                if (_MapTargetHandler != null && ev.dragging == false)
                {
                    _MapTargetHandler.OnShowTown();
                }
            }
        }

        public void OnPointerExit(PointerEventData ev)
        {
            if(IsInput)
            {
                if (_MapTargetHandler != null && ev.dragging == false)
                {
                    _MapTargetHandler.OnHideTown(ev);
                }
            }
        }

        public override void SelectMark(bool b)
        {
            IsSelected = b;
            if(_townOutline != null)
            {
                // The outline renderer is erased unless the town is selected.
                _townOutline.eraseRenderer = !IsSelected;
            }
        }

        /// <summary>
        /// n picks the prefab and d is stored in cmode. An out-of-range n leaves the model, cmode
        /// aside, and IsInput unchanged.
        /// </summary>
        public override void SetTown(int n, int d, bool h)
        {
            cmode = d;
            if (n >= 0 && n < _townPrefabObject.datas.Length)
            {
                var td = _town;
                if (n >= 0 && n < _townPrefabObject.datas.Length)
                {
                    _town = GameObject.Instantiate(_townPrefabObject.datas[n], this.transform);
                    _town.transform.localPosition = Vector3.zero;
                }
                if (td != null)
                {
                    // The old model is destroyed only after the new one has been created.
                    DestroyImmediate(td);
                }

                // After a rebuild, input stays off until SetTownEnable(true) is called.
                IsInput = false;
            }
        }
    }
}
