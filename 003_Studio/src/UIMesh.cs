/*
 * Lets a plain MeshRenderer take part in NGUI as a widget: material, texture and shader are read
 * from the renderer's shared material, and setting any of them throws. LateUpdate, also run on
 * demand by SetDirty and Refresh, feeds the parent's final alpha into the material's _Alpha value.
 */
using UnityEngine;

/// <summary>
/// Very simple sprite system mesh.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(MeshRenderer))]
[AddComponentMenu("NGUI/UI/NGUI Mesh")]
public class UIMesh : UIWidget
{
	int storedRenderQ = 3000;

	public override Texture mainTexture { get { return GetComponent<Renderer>().sharedMaterial.mainTexture; } set { throw new System.NotImplementedException(GetType() + " has no mainTexture setter"); } }
	public override Material material { get { return GetComponent<Renderer>().sharedMaterial; } set { throw new System.NotImplementedException(GetType() + " has no material setter"); } }
	public override Shader shader { get { return GetComponent<Renderer>().sharedMaterial.shader; } set { throw new System.NotImplementedException(GetType() + " has no shader setter"); } }

	void LateUpdate ()
	{
		float alpha = (parent == null) ? 0f : parent.CalculateFinalAlpha(0);
		GetComponent<Renderer>().material.SetFloat("_Alpha", alpha);
		
		if (drawCall == null)
			return;
		
		// The render queue is only raised to the draw call's and never lowered, keeping the mesh
		// in step with the panel's draw order.
		if (storedRenderQ < drawCall.renderQueue)
		{
			GetComponent<Renderer>().material.renderQueue = drawCall.renderQueue;
			storedRenderQ = drawCall.renderQueue;
		}
	}

	public void SetDirty()
	{
		LateUpdate();
	}
	public override bool hasVertices { get { return true; } }

	public void Refresh()
	{
		LateUpdate();
	}
}
