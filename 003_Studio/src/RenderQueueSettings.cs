/*
 * Unity component that, once in Start, sets each listed renderer's materials to a render queue
 * equal to the base queue plus that entry's priority. The list and values are serialized but
 * hidden from the default inspector. Changes made after Start are not applied.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("queenB/System/RenderQueueSettings")]
public class RenderQueueSettings : MonoBehaviour
{
	/// <summary>
	/// One list entry: a renderer and an offset added to the base queue.
	/// </summary>
	[Serializable]
	public class RenderQueue
	{
		public Renderer m_Renderer;
		public int m_Priority;
		
		public RenderQueue()
		{
		}
	}
	
	public int BaseQueue                                    // 基準キュー.
	{
		get { return this.m_BaseQueue; }
		set { this.m_BaseQueue = value; }
	}
	
	public bool ManualSetting                               // マニュアル設定.
	{
		get { return this.m_ManualSetting; }
		set { this.m_ManualSetting = value; }
	}
	
	public List<RenderQueue> RendererQueue                  // レンダラーリスト.
	{
		get { return this.m_RendererQueue; }
		set { this.m_RendererQueue = value; }
	}
	
	[HideInInspector]
	[SerializeField]
	private int m_BaseQueue = 0;							// 基準キュー.
	
	[HideInInspector]
	[SerializeField]
	private bool m_ManualSetting = false;					// マニュアル設定.
	
	[HideInInspector]
	[SerializeField]
	private List<RenderQueue> m_RendererQueue = new List<RenderQueue>();				// レンダラーリスト.
	
	void Awake()
	{
	}
	
	void Start()
	{
		for ( int i = 0 ; i < this.m_RendererQueue.Count ; i++ )
		{
			RenderQueue renderQ = this.m_RendererQueue[i];
			
			if ( renderQ == null ) continue;
			
			Renderer renderer = renderQ.m_Renderer;
			
			if ( renderer == null ) continue;
			
			for ( int j = 0 ; j < renderer.sharedMaterials.Length ; j++ )
			{
				// In Unity, reading renderer.materials makes per-renderer material instances, so
				// the queue change does not touch other users of the shared materials.
				Material material = renderer.materials[j];
				if ( material == null ) continue;
			
				// With base 3000 and priority 5 the target is 3005; materials already at the
				// target are skipped.
				if ( material.renderQueue == this.m_BaseQueue + renderQ.m_Priority ) continue;
			
				material.renderQueue = this.m_BaseQueue + renderQ.m_Priority;
			}
		}
	}
	
	void Update()
	{
	}
	
	void OnDestroy()
	{
	}
}
