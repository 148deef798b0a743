/*
 * Keeps a capped, newest-first list of text lines that can be stored with data contract
 * serialization. Only the list is serialized, and the cap is set again after loading.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

[DataContract]
public class ActiveLogControl
{

    [DataMember]
    private List<string> _ActiveLog;

    [System.Runtime.Serialization.IgnoreDataMember]
    int MaxLine = 20;
    public ActiveLogControl()
    {
        _ActiveLog = new List<string>();
    }
    public ActiveLogControl( int n )
    {
        MaxLine = n;
        _ActiveLog = new List<string>();
    }
    [OnDeserialized]
    private void OnDeserialized( StreamingContext context )
    {
        // MaxLine is not serialized, and the serializer skips constructors and field initializers,
        // so it is set here. A cap given to the int constructor is lost on load.
        MaxLine = 20;
    }


    [System.Runtime.Serialization.IgnoreDataMember]
    public List<string> ActiveLog
    {
        // Returns the list itself, so lines added through it are not trimmed to the cap.
        get { return _ActiveLog; }
    }

    [IgnoreDataMember]
    public int Count
    {
        get { return _ActiveLog.Count; }
    }

    public void AddActiveLog( string s )
    {
        // New lines go to index 0, and at most one line is over the cap, so removing index MaxLine
        // drops the oldest. With MaxLine 3, [c,b,a] plus d gives [d,c,b]. A cap of 0 removes the
        // line just added.
        _ActiveLog.Insert( 0, s );
        if ( _ActiveLog.Count > MaxLine )
        {
            _ActiveLog.RemoveAt( MaxLine );
        }
    }

    public void ClearActiveLog()
    {
        _ActiveLog.Clear();
    }

}
