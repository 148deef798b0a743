/*
 * Input module that keeps StandaloneInputModule's behaviour; its Process override only calls the
 * base.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class ModalInputModule : StandaloneInputModule
    {
        public override void Process()
        {
            base.Process();
        }
    }
}
