/*
 * Invisible selectable placed at the top and bottom edges of a SimpleListExpander. When navigation
 * lands on it, it scrolls the list one row, or at the first or last row moves focus to the list's
 * outside up or down target.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreSystem.Expander {
    [AddComponentMenu("Core/Expander/List/SimpleListExpanderTransition")]
    [DisallowMultipleComponent]
    public class SimpleListExpanderTransition : Selectable {
        public SimpleListExpander.SelectDirect selectDirect;
        public SimpleListExpander coreSimpleList;

        // Update is called once per frame
        void Update() {

        }

        public void SetInit(SimpleListExpander c) {
            // No visual transition and no navigation of its own, so it acts only as a landing
            // point.
            transition = Selectable.Transition.None;
            Navigation s;
            s = new Navigation();
            s.mode = Navigation.Mode.None;
            navigation = s;

            coreSimpleList = c;
        }

        public override void OnSelect(BaseEventData eventData) {
            // Focus returns to the list object unless an outside target is chosen at an end.
            GameObject set = coreSimpleList.gameObject;

            if (selectDirect == SimpleListExpander.SelectDirect.up) {
                if (coreSimpleList.IsStart) {
                    set = coreSimpleList.NavigationUp != null ? coreSimpleList.NavigationUp : set;
                } else {
                    coreSimpleList.SetScroll(1);
                }
            } else if (selectDirect == SimpleListExpander.SelectDirect.down) {
                if (coreSimpleList.IsEnd) {
                    set = coreSimpleList.NavigationDown != null ? coreSimpleList.NavigationDown : set;
                } else {
                    coreSimpleList.SetScroll(-1);
                }
            }
            // The selection changes one frame later because the EventSystem rejects a new
            // selection while one is still being processed.
            StartCoroutine(SelectNext(set));
        }

        private System.Collections.IEnumerator SelectNext(GameObject target) {
            yield return null;
            if (EventSystem.current != null) {
                EventSystem.current.SetSelectedGameObject(target);
            }
        }
    }
}
