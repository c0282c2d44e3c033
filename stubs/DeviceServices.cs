// Stand-in for the device's ad network and store, which can't be had here: it keeps whether the
// banner shows and the last coin pack asked for, and answers every purchase unpaid. Only a test's
// own call to AnswerPaid makes it answer paid.
public static class DeviceServices
{
    static bool sAnswerPaid;
    public static bool mBannerShown = true;
    public static int mLastPackAsked;

    public static void AnswerPaid(bool paid) { sAnswerPaid = paid; }
    public static void HideBanner()
    {
        mBannerShown = false;
        UnityEngine.Debug.Log("device: banner hidden");
    }

    public static string Purchase(int packNo)
    {
        mLastPackAsked = packNo;
        UnityEngine.Debug.Log("device: coin pack " + packNo + " asked, answered " + (sAnswerPaid ? "PAID" : "UNPAID"));
        return sAnswerPaid ? "PAID" : "UNPAID";
    }
}
