/*
 * Shows the exit screen. For the language stored in Menu.language it draws a button that opens a
 * prefilled mail and a large ad image button, plus an exit button that, like the escape key, logs
 * an event, ends the analytics session and quits. The session is opened in Start and ended and
 * restarted as the app pauses and resumes.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class mailComment : MonoBehaviour {

	/// <summary>
	/// Captured once in Start and not refreshed, so the layout keeps the screen size the scene
	/// began with.
	/// </summary>
	public int h;
	public int w;
	
	public Texture exitBtn;
	public GUIStyle myStyle;

	public Texture sendEn;
	public Texture sendEs;
	public Texture sendPt;
	
	public Texture ratsEn;
	public Texture ratsEs;
	public Texture ratsPt;
	
	/// <summary>
	/// Replaced by a new dictionary before each event, so keys from one event never reach another.
	/// </summary>
	public Dictionary<string, string> @params = new Dictionary<string, string>();
	
	private string FLURRY_API = "YOUR_FLURRY_API_KEY";
	
	public virtual void OnApplicationPause(bool pause)
	{
		if(pause == true)
			FlurryAgent.Instance.onEndSession(); 
		else 
			FlurryAgent.Instance.onStartSession(FLURRY_API);
	}
	public virtual void OnApplicationQuit() {
		FlurryAgent.Instance.onEndSession();
	}
	public virtual void Start() {
		FlurryAgent.Instance.onStartSession(FLURRY_API);
		FlurryAgent.Instance.logEvent("exit screen");
		
		h = Screen.height;
		w = Screen.width;
		
	}
	
	/// <summary>
	/// Shared by the exit button and escape; the event is logged and the session ended before
	/// Application.Quit, which the editor ignores.
	/// </summary>
	public virtual void exit() {
		FlurryAgent.Instance.logEvent("exit game");
		FlurryAgent.Instance.onEndSession();
		Application.Quit();
	}

	public virtual void OnGUI () {
		// The three checks are separate ifs, but language holds one value, so at most one block
		// draws; for a value outside 0 to 2 only the exit button appears.
		if (Menu.language == 0)//ENe
		{
			if(GUI.Button(new Rect(0.25f*w,0.85f*h,0.5f*w,0.15f*h),sendEn))
			{
				Application.OpenURL("mailto:info@dicegames.example?subject=Sexy dice comments&body=I've tried the sexy dice app an I think that:");
				@params = new Dictionary<string, string>();
				@params["language"]="eng";
				FlurryAgent.Instance.logEvent("Mail comment",@params);
			}
			// The ad button covers 0.02w to 0.92w and 0.03h to 0.88h, most of the screen, reaching
			// into the mail button's band that starts at 0.85h.
			if(GUI.Button(new Rect(0.02f*w,0.03f*h,0.9f*w,0.85f*h),ratsEn, myStyle))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ratsattack");
				@params = new Dictionary<string, string>();
				@params["name"]="rats interstitial";
				FlurryAgent.Instance.logEvent("tap ad",@params);
			}
		}
		if (Menu.language == 1)//ESe
		{
			if(GUI.Button(new Rect(0.25f*w,0.85f*h,0.5f*w,0.15f*h),sendEs))
			{
				Application.OpenURL("mailto:info@dicegames.example?subject=Comentario Dados sexy&body=He probado la aplicacion Dados Sexy y opino que:");
				@params = new Dictionary<string, string>();
				@params["language"]="esp";
				FlurryAgent.Instance.logEvent("Mail comment",@params);
			}
			if(GUI.Button(new Rect(0.02f*w,0.03f*h,0.9f*w,0.85f*h),ratsEs, myStyle))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ratsattack");
				@params = new Dictionary<string, string>();
				@params["name"]="rats interstitial";
				FlurryAgent.Instance.logEvent("tap ad",@params);
			}
		}
		if (Menu.language == 2)//POe
		{
			if(GUI.Button(new Rect(0.25f*w,0.85f*h,0.5f*w,0.15f*h),sendPt))
			{
				Application.OpenURL("mailto:info@dicegames.example?subject=Comentarios Dados sexy&body=Eu testei o aplicativo Dados sexy e penso que:");
				@params = new Dictionary<string, string>();
				@params["language"]="por";
				FlurryAgent.Instance.logEvent("Mail comment",@params);
			}
			if(GUI.Button(new Rect(0.02f*w,0.03f*h,0.9f*w,0.85f*h),ratsPt, myStyle))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ratsattack");
				@params = new Dictionary<string, string>();
				@params["name"]="rats interstitial";
				FlurryAgent.Instance.logEvent("tap ad",@params);
			}
		}
		// Drawn after the language blocks in the top-right corner, 0.1w wide and 0.15h tall, at
		// the same place as the menu's exit button.
		if (GUI.Button(new Rect(0.9f*w,0,0.1f*w,0.15f*h),exitBtn,myStyle))
			exit();
	}
	
	public virtual void Update () {
		// Escape is the Android back key; it quits the whole application rather than going back.
		// Read here, once a frame, not in OnGUI, which runs several times a frame.
		if (Input.GetKeyDown("escape")) exit();
	}
}
