/*
 * Builds an Android share intent through Unity's Java bridge and opens the system chooser from the
 * current Unity activity. GameName is the subject, and the name plus GameLink is the body.
 */
using UnityEngine;

public class ShareApp : MonoBehaviour {


    public string GameName = null;
    public string GameLink = null;

    public void shareTextORLink() {

        // The body puts the name and the link on two lines; a null field concatenates as empty, so
        // GameName "X" with a null link gives "X\n".
        string text = GameName + "\n" + GameLink;

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Each Intent setter returns the same Intent, so the returned object is discarded.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), GameName);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), text);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // createChooser wraps the intent so the user picks the receiving app under the given
        // title, and the activity taken from UnityPlayer starts it.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Game Via");
        currentActivity.Call("startActivity", chooser);
    }
}
