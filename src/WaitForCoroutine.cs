/*
 * Yield instruction that keeps a coroutine waiting while CoreMonoBehaviour.stakCounter is above
 * zero.
 */
using CoreSystem;
using UnityEngine;

/// <summary>
/// 全コルーチン待ち 
/// </summary>
public class WaitForCoroutine : CustomYieldInstruction
{
    public override bool keepWaiting
    {
        get
        {
            return CoreMonoBehaviour.stakCounter > 0;

        }
    }
}
