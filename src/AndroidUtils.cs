/*
 * Opens Android share and store-rating flows from Unity, with the MonoBehaviour methods only
 * forwarding to the static class so UI buttons can call them. Share builds a plain-text send
 * intent through the Java bridge and launches it in a chooser on the current activity, while Rate
 * hands a market URL to the OS.
 */
using UnityEngine;


public class AndroidUtils : MonoBehaviour {

    public void Share() {
        AndroidUtilsStatic.Share();
    }

    public void Rate() {
        AndroidUtilsStatic.Rate();
    }

}

public static class AndroidUtilsStatic
{
    public const string Title = "UserActions";
    public const string RateString = "Mainscreen_Rate";
    public const string ShareString = "Mainscreen_Share";
    public static void Share()
    {
        Debug.Log("Share");
        // The class handle reads the Intent constants and calls the static createChooser, while
        // the separate object is the intent being filled.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "I play Troll Face Politics for android");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "https://play.google.com/store/apps/details?id=" + Application.identifier );

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // Wrapping the intent in createChooser makes Android show an app picker instead of going
        // straight to a default app.
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "share_via");
        currentActivity.Call("startActivity", jChooser);
    }
    public static void Rate()
    {
        // The market scheme with this app's own identifier points at its store listing.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
