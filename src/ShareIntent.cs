/*
 * Opens the Android share chooser with a plain-text message from RotatioConstants.getShareText()
 * and a fixed subject, started from Unity's current activity. The whole Java bridge is skipped
 * when running in the editor.
 */
using UnityEngine;

public class ShareIntent : SingeltonBase<ShareIntent> {
    bool isProcessing;

    public void openShareIntent () {
        if (!isProcessing)
        {
            ShareText();
        }
    }
    public static void ShareText(){

        if (!Application.isEditor){

            var IntentClass = new UnityEngine.AndroidJavaClass("android.content.Intent");
            var intentObject = new UnityEngine.AndroidJavaObject("android.content.Intent");

            intentObject.Call<AndroidJavaObject>("setAction", IntentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("putExtra", IntentClass.GetStatic<string>("EXTRA_TEXT"),RotatioConstants.getShareText());
            intentObject.Call<AndroidJavaObject>("putExtra", IntentClass.GetStatic<string>("EXTRA_SUBJECT"), "Rotatio");
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");

            var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
            var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");  
            // The chooser wraps the send intent so the user picks the target app, with the given
            // string as its title.
            AndroidJavaObject jChooser = IntentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share");  
            currentActivity.Call ("startActivity", jChooser);
        }
    }
}
