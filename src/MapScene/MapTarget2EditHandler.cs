using UnityEngine;
using DG.Tweening;
using CoreSystem;

namespace MapScene
{
    /// <summary>
    /// エディタ用
    /// </summary>
    public class MapTarget2EditHandler : MapTarget2Handler
    {

        /// <summary>
        /// This is an editor variant that adds a town edit handler, bound under the key "town", and
        /// a number sprite.
        /// </summary>
        [SetComponent("town")]
        public TargetTown2EditHandler townsEdit;

        [SerializeField]
        public NumberSprite numberSprite;

        void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
