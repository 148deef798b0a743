/*
 * Yield instruction that waits until a real-time deadline, a skip, a false from an optional
 * predicate, or a global reset. A static counter tracks waits in progress.
 * ResetWaitForSecondsCounter zeroes that counter and advances a generation number, so every older
 * wait ends on its next check and calls its optional callback.
 */
using System;
using UnityEngine;

/// <summary>
/// スキップ可能な WaitForSeconds
/// </summary>
public class WaitForSecondsSkip : CustomYieldInstruction
{
    static int _waitForSecondsCounter;
    static int _resetGeneration;

    int _generation;
    float _wait;
    Func<bool> _func=null;
    System.Action _call = null;


    public WaitForSecondsSkip(float f = -1f,Func<bool> fc = null, System.Action ac = null)
    {
        _func = fc;
        _call = ac;
        _waitForSecondsCounter += 1;
        _generation = _resetGeneration;
        // A negative length waits with no deadline. For example, 2 seconds at realtime 10 stores
        // 12.
        if (f < 0)
            _wait = f;
        else
            _wait = Time.realtimeSinceStartup + f;
    }

    public static void ResetWaitForSecondsCounter()
    {
        _waitForSecondsCounter = 0;
        _resetGeneration += 1;
    }

    public override bool keepWaiting
    {
        get
        {
            if(_waitForSecondsCounter == 0 || _generation != _resetGeneration)
            {
                if(_call!=null)
                this._call();
                this._wait=0;
            }
            if (_func != null)
            {
                if (!_func())
                    this._wait = 0;
            }
            bool keep = _wait < 0 || Time.realtimeSinceStartup < _wait;
            
            if(!keep)
            {
                // Only waits of the current generation decrement the counter, because a reset has
                // already zeroed it.
                if (_generation == _resetGeneration)
                    _waitForSecondsCounter -= 1;
                Debug.Log("WaitForSecondsCounter= " + _waitForSecondsCounter);
                
            }
            return keep;
        }
    }

    public void OnSkip()
    {
        // Skips only waits that have a positive deadline; a negative, open-ended wait ignores
        // OnSkip.
        if (_wait > 0f)
        {
            if (_call != null)
                _call();
            _wait = 0f;
        }
    }
}
