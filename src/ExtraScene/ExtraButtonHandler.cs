/*
 * Switches the extra screen between its modes. A tab button's index is converted to ExtraMode and
 * stored in the shared static ExtraControl.Extramode, and UpdateButton then disables the active
 * tab and shows only the matching panel handler. It also returns to the title screen after turning
 * off recollection mode.
 */
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine;

namespace ExtraScene
{
    public class ExtraButtonHandler : CoreMonoBehaviour
    {
        [SerializeField]
        [SetComponent("panel/button{0}",5)]
        ButtonExpander[] _button;

        [SerializeField]
        ExtraCgHandler _extraCg;
        [SerializeField]
        ExtraBgmHandler _extraBgm;
        [SerializeField]
        ExtraAllHandler _extraAll;
        [SerializeField]
        ExtraHHandler _extraH;

        void Start()
        {
        }

        void Update()
        {
        }

        public T EnumToObject<T>(int n)
        {
            // Enum.ToObject accepts integers with no named member, so an out-of-range index still
            // yields a value.
            return (T)System.Enum.ToObject(typeof(T), n);
        }

        public void SetPages(ButtonEventData e)
        {
            // The page resets to 0 on every tab press, even when the mode does not change.
            ExtraControl.Page = 0;

            ExtraMode _pages = EnumToObject<ExtraMode>(e.buttonIndex);
            if (ExtraControl.Extramode != _pages)
            {
                // Only the five named modes are stored; any other value leaves the mode unchanged.
                switch (_pages)
                {
                    case ExtraMode.CG:
                        ExtraControl.Extramode = ExtraMode.CG;
                        break;
                    case ExtraMode.ALL:
                        ExtraControl.Extramode = ExtraMode.ALL;
                        break;
                    case ExtraMode.H:
                        ExtraControl.Extramode = ExtraMode.H;
                        break;
                    case ExtraMode.BGM:
                        ExtraControl.Extramode = ExtraMode.BGM;
                        break;
                    case ExtraMode.ETC:
                        ExtraControl.Extramode = ExtraMode.ETC;
                        break;
                }
                UpdateButton();
            }
        }

        public void UpdateButton()
        {
            for (int i = 0; i < _button.Length; i++)
            {
                // Assumes that button i corresponds to the mode whose integer value is i.
                _button[i].SetInteractable(i != (int)ExtraControl.Extramode);
            }
            // Every handler gets a call, so the previous panel hides. ETC has no handler here, so
            // choosing it leaves all four panels hidden.
            _extraCg.OnShowHide(ExtraControl.Extramode == ExtraMode.CG);
            _extraBgm.OnShowHide(ExtraControl.Extramode == ExtraMode.BGM);
            _extraAll.OnShowHide(ExtraControl.Extramode == ExtraMode.ALL);
            _extraH.OnShowHide(ExtraControl.Extramode == ExtraMode.H);
        }



        public void OnReturnTitle(ButtonEventData ev)
        {
            GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = false;
            CoreModalControl.Instance.RestorModalGoToTitle();
        }
    }
}
