/*
 * Node type for editing that copies a RootManagerDataNode, taking its id and guid directly and
 * everything else through setData.
 */
using CoreSystem.SoundManager;
using SelectFormatBase;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CoreSystem.RootManager
{
    [DataContract]
    public class RootManagerDataNodeEdit : RootManagerDataNode
    {
        public RootManagerDataNodeEdit(RootManagerDataNode d)
        {
            id = d.id;
            guid = d.guid;
            setData(d);
        }
    }
}
