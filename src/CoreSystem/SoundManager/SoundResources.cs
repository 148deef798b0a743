/*
 * Holds a fixed set of UI sound clips in a ScriptableObject asset and plays them through
 * SoundManager5.Instance.PlaySystem. Callers either fetch a clip by SoundType with GetTypeAudio or
 * call one of the parameterless Play methods, each of which passes its own field to PlaySound.
 * PlaySound is the one gate to the manager: it drops null clips, so an unassigned slot stays
 * silent.
 */
using UnityEngine;

namespace CoreSystem.SoundManager
{
    /// <summary>
    /// The menu attribute lets the editor create this as a project asset, so one set of clip
    /// assignments can be shared by every object that references it.
    /// </summary>
    [CreateAssetMenu(menuName = "Example/Create SoundResources Instance")]
    public class SoundResources : ScriptableObject
    {

        /// <summary>
        /// Values run from Click as 0 to Tick2 as 13 in declaration order, which differs from the
        /// field order below; GetTypeAudio matches by name, so reordering either list does not
        /// shift the mapping.
        /// </summary>
        public enum SoundType
        {
            Click, Check, Enter, Exit, Select, Return, Open, Close, Tick, Click2, Check2, Sets, Done, Tick2
        };
        public AudioClip Click;
        public AudioClip Check;
        public AudioClip Enter;
        public AudioClip Exit;
        public AudioClip Select;
        public AudioClip Return;
        public AudioClip Open;
        public AudioClip Close;

        public AudioClip[] Sounds;

        public AudioClip Tick;
        public AudioClip Click2;
        public AudioClip Check2;
        public AudioClip Sets;
        public AudioClip Done;
        public AudioClip Tick2;

        /// <summary>
        /// Every named SoundType has its own case, so null comes back only for an unassigned clip
        /// or for a cast value outside the enum, such as (SoundType)14.
        /// </summary>
        public AudioClip GetTypeAudio(SoundType t)
        {
            switch (t)
            {
                case SoundType.Click: { return Click; }
                case SoundType.Click2: { return Click2; }
                case SoundType.Check: { return Check; }
                case SoundType.Check2: { return Check2; }
                case SoundType.Tick: { return Tick; }
                case SoundType.Enter: { return Enter; }
                case SoundType.Exit: { return Exit; }
                case SoundType.Select: { return Select; }
                case SoundType.Return: { return Return; }
                case SoundType.Open: { return Open; }
                case SoundType.Close: { return Close; }
                case SoundType.Sets: { return Sets; }
                case SoundType.Done: { return Done; }
                case SoundType.Tick2: { return Tick2; }
                default: break;
            }
            return null;
        }

        /// <summary>
        /// Each Play method takes no arguments, so it can be chosen as the target of an
        /// inspector-wired event; it simply forwards its matching field to PlaySound.
        /// </summary>
        public void PlayClick()
        {
            PlaySound(Click);
        }
        public void PlayCheck()
        {
            PlaySound(Check);
        }
        public void PlayEnter()
        {
            PlaySound(Enter);
        }
        public void PlayExit()
        {
            PlaySound(Exit);
        }
        public void PlaySelect()
        {
            PlaySound(Select);
        }
        public void PlayReturn()
        {
            PlaySound(Return);
        }

        public void PlayOpen()
        {
            PlaySound(Open);
        }

        public void PlayClose()
        {
            PlaySound(Close);
        }

        public void PlayTick()
        {
            PlaySound(Tick);
        }

        public void PlayClick2()
        {
            PlaySound(Click2);
        }

        public void PlayCheck2()
        {
            PlaySound(Check2);
        }

        public void PlaySets()
        {
            PlaySound(Sets);
        }

        public void PlayDone()
        {
            PlaySound(Done);
        }

        public void PlayTick2()
        {
            PlaySound(Tick2);
        }

        /// <summary>
        /// Null clips are ignored here, so callers need no check of their own; any other clip is
        /// sent to SoundManager5.Instance, which is read afresh on every call.
        /// </summary>
        public void PlaySound(AudioClip ac)
        {
            if (ac != null) SoundManager5.Instance.PlaySystem(ac);
        }
    }
}
