/*
 * Builds the Android plugin object through raw JNI in Start, passing Unity's current Activity as
 * its Context, then calls showBubble on it from a GUI button or showPopup; both need Start to have
 * set the field first.
 */
using UnityEngine;

public class Appnext : MonoBehaviour {

	private AndroidJavaObject appnext;

	void Start() {

		AndroidJNI.AttachCurrentThread();

		var playerClass = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		var fieldID = AndroidJNI.GetStaticFieldID(playerClass, "currentActivity", "Landroid/app/Activity;");
		var unityActivity = AndroidJNI.GetStaticObjectField(playerClass, fieldID);

		var appnextClass = AndroidJNI.FindClass("com/appnext/appnextsdk/AppnextUnityPlugin");
		var constructorMethodID = AndroidJNI.GetMethodID(appnextClass, "<init>", "(Landroid/content/Context;)V");
		var appnextObject = AndroidJNI.NewObject(appnextClass, constructorMethodID, new jvalue[] { new jvalue { l = unityActivity } } );

		// Wrapping the raw reference lets later calls name methods by string.
		appnext = new AndroidJavaObject( appnextObject );
		appnext.Call("setAppID", new object[]{"YOUR_APPNEXT_APP_ID"});

	}

	void OnGUI() {
		if (GUI.Button(new Rect(15, 125, 450,100), "Show popup")) {
			appnext.Call("showBubble");
		}
	}

	void showPopup(){
		Debug.Log("heeey");
		appnext.Call("showBubble");
	}

}
