/*
 * Empty MonoBehaviour with only a blank constructor; it adds no behavior of its own.
 */
using UnityEngine;

public class DramaViewerMain : MonoBehaviour
{
	/**
	 * Ctor
	 */
	public DramaViewerMain()
	{
	}
}
