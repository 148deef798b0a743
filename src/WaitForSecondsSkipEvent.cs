/*
 * Yield instruction that waits until a real-time deadline or until OnSkip is called. The
 * parameterless constructor waits only for OnSkip.
 */
using UnityEngine;

/// <summary>
/// スキップ可能な WaitForSeconds 修正済み
/// </summary>
public class WaitForSecondsSkipEvent : CustomYieldInstruction
{
    float _wait;

    public WaitForSecondsSkipEvent()
    {
        _wait = -1f;
    }

    public WaitForSecondsSkipEvent(float f, ref WaitForSecondsSkipEvent cm)
    {
        // Hands the instance back through cm so the caller can keep it and call OnSkip later.
        cm = this;
        if (f < 0)
            _wait = f;
        else
            _wait = Time.realtimeSinceStartup + f;
    }

    public override bool keepWaiting
    {
        get
        {
          
            bool keep = _wait < 0 || Time.realtimeSinceStartup < _wait;
            
            return keep;
        }
    }

    public void OnSkip()
    {
        _wait = 0f;
    }
}
