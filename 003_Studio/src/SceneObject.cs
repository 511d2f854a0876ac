/*
 * Base scene component: reports loading complete at once and ignores reboot notices.
 */
using UnityEngine;

public class SceneObject : SingletonBase<SceneObject> {

	public virtual bool  IsSceneLoadCompleted()
	{
		return( true);
	}

	/// <summary>
	/// System:ﾀｲﾄﾙ遷移開始通知
	/// </summary>
	public virtual void  OnRebootTransition()
	{
	}

}
