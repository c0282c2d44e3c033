using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	Hide_Banner_Ads,
	In_App_Purchase
};
/// <summary>
/// Lazily created and kept across scenes. Passes requests to the device's ad network and store.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	private static ExternalInterfaceHandler mInstance = null;
	
	public delegate void ReceivedCallBack(string result, eEXTERNAL_REQ_TYPE eRequestType);
	
	public ReceivedCallBack OnCallBack;
	
	public static ExternalInterfaceHandler Instance
	{
		get
		{
			if (mInstance == null)
			{
				GameObject controllerObj = new GameObject("ExternalInterfaceHandler");
				mInstance = controllerObj.AddComponent<ExternalInterfaceHandler>();
				DontDestroyOnLoad(controllerObj);
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// A purchase's answer, "PAID" or "UNPAID", reaches the callback.
	/// </summary>
	public void SendRequest(eEXTERNAL_REQ_TYPE eRequestType, string str, ReceivedCallBack callback)
	{
		OnCallBack = callback;
		switch(eRequestType)
		{
		case eEXTERNAL_REQ_TYPE.Hide_Banner_Ads:	DeviceServices.HideBanner();	break;
		case eEXTERNAL_REQ_TYPE.In_App_Purchase:	Receiver(DeviceServices.Purchase(int.Parse(str)), eRequestType);	break;
		}
	}
	
	public void Receiver(string result, eEXTERNAL_REQ_TYPE eRequestType)
	{
		if (OnCallBack != null)
		{
			OnCallBack(result, eRequestType);
		}
	}
}
