/*
 * Sits on every grid cell that SimpleListExpander creates and reports when the EventSystem selects
 * that cell. Set links the owning list; Index is the fixed slot number, while listIndex tracks the
 * item the list last drew into the cell.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using CoreSystem.SoundManager;

namespace CoreSystem.Expander
{
    [AddComponentMenu( "Core/Expander/List/SimpleListExpanderReciever" )]
    [DisallowMultipleComponent]
    public class SimpleListExpanderReciever : MonoBehaviour, ISelectHandler
    {
        /// <summary>
        /// cursor移動の時だけ働く
        /// </summary>
        private SimpleListExpander _reciever;
        /// <summary>
        /// Row role given by CreatBuff: up for the top row, down for the bottom row, fit otherwise.
        /// </summary>
        public SimpleListExpander.SelectDirect selectDirection;

        public int listIndex = -1;
        public int Index = -1;

        public void Set( SimpleListExpander o )
        {
            _reciever = o;
        }

        /// <summary>
        /// <para>カーソルによるオブジェクト選択</para>
        /// <para>マウスcancelでは反応しない</para>
        /// </summary>
        /// <param name="eventData"></param>
        public void OnSelect( BaseEventData eventData )
        {
            // Does nothing until Set has been called. The list records the slot and redraws before
            // the Selectable is passed to its SelectedEventExpander.
            if (_reciever != null)
            {
                Selectable s = GetComponent<Selectable>();
                _reciever.OnSelect( this );
                _reciever.selectedEventExpander.SetSelect( s );
            }

        }
        private Selectable GetSelectDirection( Selectable s )
        {
            // Returns the neighbour in the navigation direction named by selectDirection, or the
            // Selectable itself for none and fit.
            if (s == null) return null;

            switch (selectDirection)
            {
                case SimpleListExpander.SelectDirect.up:
                    Navigation up = s.navigation;
                    return up.selectOnUp;
                case SimpleListExpander.SelectDirect.down:
                    Navigation down = s.navigation;
                    return down.selectOnDown;
                case SimpleListExpander.SelectDirect.left:
                    Navigation left = s.navigation;
                    return left.selectOnLeft;
                case SimpleListExpander.SelectDirect.right:
                    Navigation right = s.navigation;
                    return right.selectOnRight;
                default:
                    break;
            }
            return s;
        }
    }
}
