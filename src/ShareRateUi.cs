/*
 * Lets UI buttons open the store rating page or share a screenshot: sharing starts a coroutine
 * that saves the rendered screen as a PNG, then, outside the editor, sends it through an Android
 * send intent.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ShareRateUi : MonoBehaviour 
{
	// field
	private const string APP_RATE_STORE = "market://details?id=com.pelbera.funshape";
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region Rate and Sharing method's
	//-----------Rate This Game
	public void RateThisGame ()
	{
		Application.OpenURL(APP_RATE_STORE);
	}
	//-----------Sharing Image and text to Social
	public void SharingThisGame ()
	{
		StartCoroutine(ShareScreenshot());
	}
	//-----------Make ScreenShot to share
	public IEnumerator ShareScreenshot()
	{
		// Waiting for end of frame lets ReadPixels read the fully rendered frame.
		yield return new WaitForEndOfFrame();
		Texture2D screenTexture = new Texture2D(Screen.width, Screen.height,TextureFormat.RGB24,true);
		screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenTexture.Apply();
		byte[] dataToSave = screenTexture.EncodeToPNG();
		// Only the PNG bytes are needed afterwards, so the texture is released here.
		Destroy(screenTexture);
		// Names are timestamped to the second, so two captures within one second share a path.
		string destination = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
		File.WriteAllBytes(destination, dataToSave);
		// In the editor no intent is sent; the PNG is only written to disk.
		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}
	}
	#endregion
}
