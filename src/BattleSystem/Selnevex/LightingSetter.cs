using System;
using UnityEngine;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// パーティクル再生中に操作するライトの設定 (ParticleSetter.Lightings)
    /// </summary>
    [Serializable]
    public class LightingSetter
    {
        /// <summary>操作するライト</summary>
        public Light light;

        /// <summary>強くする・弱くする・明滅させる</summary>
        public ParticleSetter.LightingType type = ParticleSetter.LightingType.amplification;

        /// <summary>変化時間の倍率</summary>
        public float rate = 1f;
    }
}
