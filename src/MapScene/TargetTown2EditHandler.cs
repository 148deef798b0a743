/*
 * Edit-time variant of the town handler that swaps the displayed town model by prefab index.
 * SetEditTown loads the TownPrefabObject asset itself when it is not loaded yet, so it does not
 * depend on Start having run.
 */
using UnityEngine;
using DataSet;

using UnityEngine.EventSystems;
using DG.Tweening;

namespace MapScene
{
    public class TargetTown2EditHandler : TargetTown2Handler
    {
        // Use this for initialization
        void Awake()
        {
            
        }

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// The previous model is destroyed after the new one is spawned. An out-of-range n still
        /// destroys the current model and creates none.
        /// </summary>
        public void SetEditTown(int n)
        {
            if (_townPrefabObject == null)
            {
                _townPrefabObject = Resources.Load<TownPrefabObject>("TownPrefabObjects");
            }
            
            var td = _town;
            if (n >= 0 && n < _townPrefabObject.datas.Length)
            {
                _town = GameObject.Instantiate(_townPrefabObject.datas[n], this.transform);
                _town.transform.localPosition = Vector3.zero;
            }
            if (td != null)
            {
                DestroyImmediate(td);
            }
        }
    }
}
