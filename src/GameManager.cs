using UnityEngine;

/// <summary>
/// Lazily created and kept across scenes.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager mInstance = null;
	
	// True while ads are shown; any paid purchase removes them.
	public bool checkingAdd = true;
	
	public static GameManager GetInstance()
	{
		if (mInstance == null)
		{
			GameObject controllerObj = new GameObject("GameManager");
			mInstance = controllerObj.AddComponent<GameManager>();
			DontDestroyOnLoad(controllerObj);
		}
		return mInstance;
	}
	
	/// <summary>
	/// Asks the store for coin pack packNo.
	/// </summary>
	public void InAppCalling(int packNo)
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.In_App_Purchase, packNo.ToString(), OnPurchased);
	}
	
	private void OnPurchased(string result, eEXTERNAL_REQ_TYPE eRequestType)
	{
		if (result == "PAID")
		{
			checkingAdd = false;
		}
	}
}
