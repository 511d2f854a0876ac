using System;
using UnityEngine;

/// <summary>
/// The appearing effect of a hidden map object: EnableObject shows it, at once when instant, and
/// calls callback when it has appeared.
/// </summary>
public abstract class MapObjectEffectBase : MonoBehaviour
{
	public abstract void EnableObject( bool instant, Action callback );
}
