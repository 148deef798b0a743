/*
 * Serializable record pairing a sub-effect type with a GameObject and particle string.
 */
using UnityEngine;

namespace BattleSystem.Selnevex
{
    [System.Serializable]
    public class SubParticle
    {
        public ParticleSetter.SubEffects type;
        public GameObject @object;
        public string particle;
    }
}
