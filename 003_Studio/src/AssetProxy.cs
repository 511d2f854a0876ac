/*
 * Keeps a doubly linked chain of proxies on a shared Info, with Info.proxy pointing at the most
 * recently inserted one. Complete runs each proxy's dlgt along the chain when the object is
 * non-null, and a destroyed proxy unlinks itself.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

/// <summary>ある一つのアセット要求に対して複数のプレハブインスタンス化ができるように、アセットに対してGameObjectを乗せるクラス</summary>
public class AssetProxy : MonoBehaviour
{
	public enum Type
	{ 
		None,
		AssetBundle,
		Resource
	}

	public class Info
	{
		public Object obj;
		public AssetProxy proxy;
        public Type type;
	}

	Info root;
	public Info info { get { return root; } }

	AssetProxy prev;
	AssetProxy next;

	public Action<Object, AssetProxy> dlgt { get; set; }

	void OnDestroy()
	{
		Remove();
	}

	public void Complete(Object obj)
	{
		if (obj != null) {
			if (dlgt != null) {
				dlgt(obj, this);
            }
        }
        if (next != null) {
            next.Complete(obj);
        }
	}

	/// <summary>
	/// New proxies go at the head, so a Complete started from Info.proxy reaches them first.
	/// </summary>
	public void Insert(Info root)
	{
		Remove();

		if (root.proxy != null) {
			next = root.proxy;
			if (next != null) {
				next.prev = this;
			}
		}
		root.proxy = this;
		this.root = root;
	}

	void Remove()
	{
		if (prev != null) {
			prev.next = next;
		} else if (root != null) {
			root.proxy = next;
			root = null;
		}

		if (next != null) {
			next.prev = prev;
		}
		prev = null;
		next = null;
	}
}
