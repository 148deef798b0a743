/*
 * Yield instruction that waits until a real-time deadline, until OnSkip, or until the predicate
 * returns false. A negative length leaves only the last two.
 */
using System;
using UnityEngine;

/// <summary>
/// スキップ可能な WaitForSeconds
/// </summary>
public class WaitForSecondsSkipFunc : CustomYieldInstruction
{
    float _wait;
    Func<bool> _func = null;


    public WaitForSecondsSkipFunc(float f, Func<bool> fc)
    {
        SetWaitForSecondsSkip(f, fc);
    }


    public override bool keepWaiting
    {
        get
        {
            if (_func != null)
            {
                // The predicate is polled on each check. Once it returns false the deadline
                // becomes 0, which ends the wait for good.
                if (!_func())
                {
                    this._wait = 0;
                    
                }
            }
            return _wait < 0 || Time.realtimeSinceStartup < _wait;
        }

    }

    void SetWaitForSecondsSkip(float f, Func<bool> fc)
    {
        _func = fc;
        if (f < 0)
            _wait = f;
        else
            _wait = Time.realtimeSinceStartup + f;
    }

    public void OnSkip()
    {
        _wait = 0;
    }
}
