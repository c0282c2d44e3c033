using UnityEngine;

namespace MonetizationHelper
{
/// <summary>
/// Lazily creates the ScoreHandlerImplementation on its own GameObject, kept across scenes.
/// </summary>
public static class ScoreHandler
{
	private static ScoreHandlerImplementation mInstance = null;
	
	public static ScoreHandlerImplementation Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject controllerObj = new GameObject("ScoreHandler");
				mInstance = controllerObj.AddComponent<ScoreHandlerImplementation>();
				GameObject.DontDestroyOnLoad(controllerObj);
			}
			return mInstance;
		}
	}
	
	public static void InstanceDestroyed()
	{
		mInstance = null;
	}
}
}
