using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Utilizado para cualquier utilidad de Google Play o iTunes
/// </summary>
public class CrossPlataformFunctions : MonoBehaviour{

	public static void MoreGames()
	{
		#if UNITY_IOS && !UNITY_EDITOR 
		#elif UNITY_ANDROID && !UNITY_EDITOR 
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Galtanix");
		#endif
	}

	public static void RateApp()
	{
		#if UNITY_IOS && !UNITY_EDITOR
		#elif UNITY_ANDROID && !UNITY_EDITOR
		Application.OpenURL("market://details?id=com.galtanix.actionsoldiers");
		#endif
	}

	public static void ShareApp (string title, string shareText)
	{
		#if UNITY_IOS && !UNITY_EDITOR 
		#elif UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), title);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
		currentActivity.Call("startActivity", chooser);
		#endif
	}


}
