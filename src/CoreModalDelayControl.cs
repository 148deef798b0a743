/*
 * Switches the referenced CoreModalControl's delay list off in Awake and on again in Start, at
 * execution order 500.
 */
using UnityEngine;

[DefaultExecutionOrder(500)]
public class CoreModalDelayControl : MonoBehaviour
{
    [SerializeField]
    CoreModalControl _CoreModalControl;
    private void Awake()
    {
        _CoreModalControl.EnabledDelayList(false);
    }
    void OnDestroy()
    {
    }
    private void Start()
    {
        _CoreModalControl.EnabledDelayList(true);
    }
}
