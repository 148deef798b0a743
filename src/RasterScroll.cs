/*
 * Full-screen image effect, also run in the editor, that copies each rendered frame through a
 * RasterScroll shader material and sets the inspector's speed and amplitude on it every frame, so
 * edits show at once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RasterScroll : MonoBehaviour
{
	private Material material;

	[Header("周期")]
	[Range(0f,2f)][SerializeField]
	private float speed;

	[Header("振幅")]
	[Range(0f,2f)][SerializeField]
	private float amplitude;


	void Start ()
	{
		material = new Material(Shader.Find("Custom/RasterScroll"));
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{     
		UpdateMaterial();

		Graphics.Blit (source, destination, material);
	}

	private void UpdateMaterial() {
		material.SetFloat("_speed", speed);
		material.SetFloat("_amplitude", amplitude);
	}
}
