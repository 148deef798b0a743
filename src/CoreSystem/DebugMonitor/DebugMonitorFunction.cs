/*
 * Builds a table of DebugFunctionSet methods tagged with DebugEventSetAttribute and invokes them
 * through reflection, by name or by list index. The constructor creates the function set, fills
 * the table, and only then calls SetupDebugFunctionSet, so the table is already filled when setup
 * runs. _eventName keeps the methods in discovery order, which lets an integer index such as a
 * button number map to a method name. _eventlist holds the memo text for each name, and
 * ExchangeEventMemo rewrites the value part of that text. FuctionCall scans live scene components
 * for methods that carry a given attribute.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System;


namespace CoreSystem.DebugMonitor
{
    /// <summary>
    /// Tags a DebugFunctionSet method so AddEventList picks it up; Memo becomes the display text
    /// stored under that method's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DebugEventSetAttribute : Attribute
    {
        public string Memo { get; private set; }

        public DebugEventSetAttribute(string tp)
        {
            Memo = tp;
        }
    }

    /// <summary>
    /// Carries no data; it marks scene component methods so FuctionCall can find them when this
    /// type is passed as T.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class DebugEventCallAttribute : Attribute
    {
        public DebugEventCallAttribute() { }
    }

    public class DebugMonitorFunction
    {
        DebugFunctionSet dat;
        /// <summary>
        /// Maps method name to memo text; keys are unique, so Add in AddEventList throws if two
        /// tagged members share a name.
        /// </summary>
        Dictionary<string, string> _eventlist = new Dictionary<string, string>();
        /// <summary>
        /// Holds the same names in discovery order, giving each event the integer index used by
        /// EventCall(int) and GetEventMemo(int).
        /// </summary>
        List<string> _eventName = new List<string>();

        public DebugMonitorFunction()
        {
            dat = new DebugFunctionSet(this);
            AddEventList();
            dat.SetupDebugFunctionSet();

        }

        public Dictionary<string, string>.KeyCollection GetEventKeys()
        {
            return _eventlist.Keys;
        }

        public List<string> GetEventKeysList()
        {
            return new List<string>(_eventlist.Keys);
        }

        public void SetEventMemo(string k, string m)
        {
            _eventlist[k] = m;
        }

        public string GetEventMemo(string k)
        {
            return _eventlist[k];
        }

        /// <summary>
        /// An index at or past the event count returns an empty string instead of throwing, so
        /// callers can probe a fixed range of slots.
        /// </summary>
        public string GetEventMemo(int i)
        {
            string s=string.Empty; 
            if (i<_eventName.Count) { 
                s = _eventlist[_eventName[i]];
            }
            return s;
        }

        public List<string> GetEventMemo()
        {
            return new List<string>(_eventlist.Values);
        }

        /// <summary>
        /// Keeps the text before the first separator and replaces the rest with the number. For
        /// example, memo "Speed=3" with a=5 stores and returns "Speed=5". An unknown key throws
        /// KeyNotFoundException.
        /// </summary>
        public string ExchangeEventMemo(string k, int a, char sp = '=')
        {
            string[] ss;
            ss = _eventlist[k].Split(sp);
            string smm = ss[0] + sp + a.ToString();
            _eventlist[k] = smm;
            return smm;
        }

        public string ExchangeEventMemo(string k, string a, char sp = '=')
        {
            string[] ss;
            ss = _eventlist[k].Split(sp);
            string smm = ss[0] + sp + a;
            _eventlist[k] = smm;
            return smm;
        }

        /// <summary>
        /// Does the same rewrite, but the value gets a leading space: "Flag=x" with b=true becomes
        /// "Flag= true".
        /// </summary>
        public string ExchangeEventMemo(string k, bool b, char sp = '=')
        {
            string[] ss;
            ss = _eventlist[k].Split(sp);
            string smm = ss[0] + sp + (b ? " true" : " false");
            _eventlist[k] = smm;
            return smm;
        }

        public void EventCall(int i)
        {
            EventCall(_eventName[i]);
        }

        /// <summary>
        /// Looks up the public method of that name on the function set at run time and calls it
        /// with no arguments, so a method called here must take no parameters.
        /// </summary>
        public void EventCall(string n)
        {
            Type t = dat.GetType();

            MethodInfo info = t.GetMethod(n);

            info.Invoke(dat, null);

        }

        //DebugEventSetAttribute:デバックセット用のメソッドリストを取得
        public void AddEventList()
        {
            // Scans only members declared directly on DebugFunctionSet, public or not; inherited
            // members are skipped.
            MemberInfo[] members = typeof(DebugFunctionSet).GetMembers(
                BindingFlags.DeclaredOnly |
                BindingFlags.Public |
                BindingFlags.NonPublic |
                BindingFlags.Instance);

            // Clearing both collections first keeps them in step, so a second call rebuilds the
            // table instead of adding duplicates.
            _eventlist.Clear();
            _eventName.Clear();

            foreach (var member in members)
            {

                object[] attribute = member.GetCustomAttributes(typeof(DebugEventSetAttribute), false);

                foreach (DebugEventSetAttribute attr in attribute)
                {
                    _eventlist.Add(member.Name, attr.Memo);
                    _eventName.Add(member.Name);
                }

            }
        }
        /// <summary>
        /// Copies b into the global debug switches; b must be at least as long as
        /// GameDatas.debugSwitch.
        /// </summary>
        public void SetSwitchInit(bool[] b)
        {
            for (int i = 0; i < GameDatas.debugSwitch.Length; i++)
            {
                GameDatas.SetDebugSwitch(i, b[i]);
            }
        }
        /// <summary>
        /// Visits the active GameObjects returned by FindObjectsOfType, checks each MonoBehaviour's
        /// own instance methods for attribute T, and invokes each match with no arguments. The cost
        /// grows with scene size.
        /// </summary>
        public void FuctionCall<T>()
        {
            var goL = UnityEngine.Object.FindObjectsOfType<GameObject>();

            foreach (var go in goL)
            {
                var mbL = go.GetComponents<MonoBehaviour>();

                foreach (var mb in mbL)
                {
                    MethodInfo[] infos = mb.GetType().GetMethods(BindingFlags.DeclaredOnly |
                           BindingFlags.Public |
                           BindingFlags.NonPublic |
                           BindingFlags.Instance);

                    foreach (MethodInfo info in infos)
                    {
                        object[] attribute2 = info.GetCustomAttributes(typeof(T), false);
                        // Runs the method once for each attribute instance found on it.
                        foreach (T attr in attribute2)
                        {
                            info.Invoke(mb, null);
                        }
                    }
                }
            }
        }
    }
}
