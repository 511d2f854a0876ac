/*
 * Wraps a ParticleSystem as an NGUI widget whose material, texture and shader come from its
 * renderer's shared material; the setters throw. In play mode, LateUpdate keeps the renderer's
 * queue one below the panel draw call's, so particles draw just before it.
 */
using UnityEngine;

/// <summary>
/// Custom particle live.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(ParticleSystem))]
[AddComponentMenu("NGUI/UI/NGUI Particle")]
public class UIParticle : UIWidget
{
	int storedRenderQ = 3000;

	public override Texture mainTexture { get { return GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial.mainTexture; } set { throw new System.NotImplementedException(GetType() + " has no mainTexture setter"); } }
	public override Material material { get { return GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial; } set { throw new System.NotImplementedException(GetType() + " has no material setter"); } }
	public override Shader shader { get { return GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial.shader; } set { throw new System.NotImplementedException(GetType() + " has no shader setter"); } }

	void LateUpdate ()
	{
		if (!Application.isPlaying)
			return;
		
		if (drawCall == null)
			return;
		
		// The queue is raised only and never lowered; a draw call at 3005 gives 3004.
		if (storedRenderQ < drawCall.renderQueue - 1)
		{
			GetComponent<Renderer>().material.renderQueue = drawCall.renderQueue - 1;
			storedRenderQ = drawCall.renderQueue - 1;
		}
	}

	public override bool hasVertices { get { return true; } }
}
