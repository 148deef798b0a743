/*
 * Renders the camera image through the monoTone material as a full-screen post effect.
 */
namespace BattleSystem_DORREZO
{
using UnityEngine;

public class PostEffectMonoTone : MonoBehaviour
    {
    public Material monoTone;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
        {
        Graphics.Blit(src, dest, monoTone);
        }
    }
}
