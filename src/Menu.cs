/*
 * Runs the main menu: once the logo object allows it, the immediate-mode GUI draws a language
 * picker, promotional buttons that open store or share URLs, a toggle for a window where the
 * player edits two columns of six short texts, a start button and an exit button. Language, custom
 * texts and flags live in static fields, so they outlast scene loads and the exit screen can read
 * the language. Start loads any texts saved earlier from the persistent data folder, and pressing
 * start with customizing on writes them back before level 1 loads. Analytics sessions are opened
 * in Start and on resume, and closed on pause, on quit and before each scene change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

[System.Serializable]
public class Menu : MonoBehaviour {

	/// <summary>
	/// Rebuilt as a new dictionary before each analytics event, so no keys carry over from an
	/// earlier tap.
	/// </summary>
	public Dictionary<string, string> @params = new Dictionary<string, string>();

	/// <summary>
	/// Screen size in pixels, refreshed in Start and on every OnGUI call; all rectangles are
	/// fractions of these, e.g. w=1280 puts the exit button at x=1152 with width 128.
	/// </summary>
	public int w;
	public int h;

	/// <summary>
	/// Flag images shown in the language grid in the order English, Spanish, Portuguese, matching
	/// language values 0, 1 and 2.
	/// </summary>
	public Texture esTexture;
	public Texture enTexture;
	public Texture ptTexture;

	/// <summary>
	/// Images for the row of promotional buttons along the bottom of the menu.
	/// </summary>
	public Texture ratTexture;
	public Texture poolTexture;
	public Texture driveTexture;
	public Texture puzzleTexture;
	public Texture dhTexture;
	public Texture waTexture;

	public Texture exitBtn;
	public Texture backBtn;

	/// <summary>
	/// Start button image per language; only the one for the current language is drawn.
	/// </summary>
	public Texture startEn;
	public Texture startEs;
	public Texture startPt;

	/// <summary>
	/// Toggle image per language for switching the customize window on and off.
	/// </summary>
	public Texture customEn;
	public Texture customEs;
	public Texture customPt;

	public GUIStyle myStyle;

	/// <summary>
	/// Title of the customize window, reset to the current language's text on every OnGUI call
	/// before the window is drawn.
	/// </summary>
	public string customizeTitle;

	public Font font;

	/// <summary>
	/// Set to Application.persistentDataPath in Start; both text files sit directly under it.
	/// </summary>
	public string filePath;

	/// <summary>
	/// Static, so it stays false across later loads of the menu scene and this class logs the start
	/// event at most once per run.
	/// </summary>
	[System.NonSerialized]public static bool first = true;

	/// <summary>
	/// Action and location texts, one per die face; entries 0 to 5 are edited by customWin, and the
	/// defaults hold one space each.
	/// </summary>
	[System.NonSerialized]public static string[] texts2 = new string[]{" "," "," "," "," "," "};
	[System.NonSerialized]public static string[] texts1 = new string[]{" "," "," "," "," "," "};

	/// <summary>
	/// 0 English, 1 Spanish, 2 Portuguese; set by the flag grid and read by the exit screen's
	/// OnGUI.
	/// </summary>
	[System.NonSerialized]public static int language= 0;

	/// <summary>
	/// While true, OnGUI also draws the customize window; Cancel there sets it back to false.
	/// </summary>
	[System.NonSerialized]public static bool customize = false;

	/// <summary>
	/// Cleared and, one second later, set by logo; OnGUI and the escape check do nothing until
	/// then.
	/// </summary>
	[System.NonSerialized]public static bool logoDone = false;

	private string FLURRY_API = "YOUR_FLURRY_API_KEY";

	// Writes the content to a new file
	public virtual void WriteFile(string filePath,string content) {
		// StreamWriter creates or overwrites the file. WriteLine adds a line ending after the
		// joined texts, so ReadFile later returns one more, trailing element after the six
		// written.
		StreamWriter fs = new StreamWriter(filePath);
		
		fs.WriteLine(content);
		fs.Flush();
		fs.Close();
	}

	public virtual string[] ReadFile(string filePath) {
		// Throws if the file does not exist; Start reads only the files that were saved.
		StreamReader sr = File.OpenText(filePath);
		string[] result=sr.ReadToEnd().Split('\n');
		sr.Close();
		return result;
	}
	
	public virtual void OnApplicationQuit() {
		FlurryAgent.Instance.onEndSession();
	}

	/// <summary>
	/// Ends the analytics session while the app is in the background and starts a new one on
	/// resume.
	/// </summary>
	public virtual void OnApplicationPause(bool pause)
	{
		if(pause == true)
			FlurryAgent.Instance.onEndSession(); 
		else 
			FlurryAgent.Instance.onStartSession(FLURRY_API);
	}

	/// <summary>
	/// Runs on every load of this scene, so a session is opened each time, while the first flag
	/// limits the start event to one.
	/// </summary>
	public virtual void Start() {
		FlurryAgent.Instance.onStartSession(FLURRY_API);
		if (first)
		{
			first=false;
			FlurryAgent.Instance.logEvent("Game Started");
		}
		FlurryAgent.Instance.logEvent("Menu Screen");
		filePath=Application.persistentDataPath;

		w = Screen.width;
		h = Screen.height;

		// Replaces the static default arrays with the saved texts, if any were saved (none on
		// first run), so the loaded length decides how many faces are available.
		if (File.Exists(filePath+"/customStrings1")) texts1 = ReadFile(filePath+"/customStrings1");
		if (File.Exists(filePath+"/customStrings2")) texts2 = ReadFile(filePath+"/customStrings2");
	}

	public virtual void Update() {
		// Both escape and the exit button go to scene 2, the screen handled by mailComment. The key
		// is read here, once a frame, not in OnGUI, which runs several times a frame.
		if(logoDone && Input.GetKeyDown("escape")) Application.LoadLevel(2);
	}
	
	/// <summary>
	/// Draws inside the GUI.Window opened at the end of OnGUI, so its rectangles are relative to
	/// that window, not the screen. Each text field is capped at 10 characters and writes straight
	/// back into the static arrays, which the start button later saves.
	/// </summary>
	public virtual void customWin() {
		if (language==0)
		{
			if(GUI.Button(new Rect(0.4f*w,h*0.8f,w*0.2f,h*0.1f), "Cancel")) customize = false;
		}else if (language==1)
		{
			if(GUI.Button(new Rect(0.4f*w,h*0.8f,w*0.2f,h*0.1f), "Cancelar")) customize = false;
		}else if (language==2)
		{
			if(GUI.Button(new Rect(0.4f*w,h*0.8f,w*0.2f,h*0.1f), "Cancelar")) customize = false;
		}
		
		if (language==0)
		{
			GUI.Label(new Rect(w*0.05f,h*0.14f,w*0.2f,h*0.1f), "Action:" );
			GUI.Label(new Rect(w*0.3f,h*0.14f,w*0.2f,h*0.1f), "Location:" );
		}else if (language==1)
		{
			GUI.Label(new Rect(w*0.05f,h*0.14f,w*0.2f,h*0.1f), "Accion:" );
			GUI.Label(new Rect(w*0.3f,h*0.14f,w*0.2f,h*0.1f), "Destino:" );
		}
		else if (language==2)
		{
			GUI.Label(new Rect(w*0.05f,h*0.14f,w*0.2f,h*0.1f), "Ação:" );
			GUI.Label(new Rect(w*0.3f,h*0.14f,w*0.2f,h*0.1f), "Destino:" );
		}
		// Rows step down by 0.084h with fields 0.08h tall; with h=720, row i starts at 180 +
		// 60.48i pixels.
		for(var i=0;i<6;i++)
		{
			texts1[i]=GUI.TextField(new Rect(w*0.05f,h*0.25f+h*0.084f*i,w*0.25f,h*0.08f),texts1[i],10);
			texts2[i]=GUI.TextField(new Rect(0.3f*w,h*0.25f+h*0.084f*i,w*0.25f,h*0.08f),texts2[i],10);
		}

	}

	/// <summary>
	/// Called several times per frame; GUI.Button reports a click on only one of those calls, so
	/// each action below runs once per tap.
	/// </summary>
	public virtual void OnGUI () {
		if (!logoDone) return;

		GUI.skin.font = font;
		
		
		w = Screen.width;
		h = Screen.height;

		// Ends the analytics session before switching to scene 2, whose Start opens its own.
		if(GUI.Button(new Rect(0.9f*w,0,0.1f*w,0.15f*h),exitBtn,myStyle)) {
			FlurryAgent.Instance.onEndSession();
			Application.LoadLevel(2);
		}

		// Each promotional button opens its URL and logs a tap ad event naming the item; buttons
		// step 0.1w apart starting at 0.03w.
		if(GUI.Button(new Rect(0.03f*w,0.875f*h,0.12f*w,0.12f*h),ratTexture, myStyle)) {
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.ratsattack");
			@params = new Dictionary<string, string>();
			@params["name"]="Rats Attack";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
		}
		
		if(GUI.Button(new Rect(0.13f*w,0.875f*h,0.12f*w,0.12f*h),poolTexture, myStyle)){
			 Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sexypool");
			 
			@params = new Dictionary<string, string>();
			@params["name"]="SexyPool";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
		}
		
		if(GUI.Button(new Rect(0.23f*w,0.875f*h,0.12f*w,0.12f*h),driveTexture, myStyle)){
			 Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.godrive");
			 
			@params = new Dictionary<string, string>();
			@params["name"]="Go Drive";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
		}
		
		if(GUI.Button(new Rect(0.33f*w,0.875f*h,0.12f*w,0.12f*h),puzzleTexture, myStyle)) {
			 Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.sexypuzzle2");
			 
			@params = new Dictionary<string, string>();
			@params["name"]="SexyPuzzle";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
		}
		
		if(GUI.Button(new Rect(0.43f*w,0.875f*h,0.12f*w,0.12f*h),dhTexture, myStyle)){
			 Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dailyhoroscope");
			 
			@params = new Dictionary<string, string>();
			@params["name"]="Daily horoscope";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
		}
		
		// The share message is picked by language; for a value outside 0 to 2 nothing is opened or
		// logged.
		if(GUI.Button(new Rect(0.53f*w,0.875f*h,0.12f*w,0.12f*h),waTexture, myStyle)){
			if (language==0){Application.OpenURL("whatsapp://send?text=I'm%20playing%20the%20best%20dice%20game%20to%20play%20with%20your%20couple.%20Download%20it%20at:%20https://play.google.com/store/apps/details?id=com.example.dadosSexy");
			
			@params = new Dictionary<string, string>();
			@params["name"]="whatsapp";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
			
			}else if (language ==1) {Application.OpenURL("whatsapp://send?text=Estoy%20jugando%20el%20mejor%20juego%20de%20dados%20para%20parejas%20descarguelo%20en:%20https://play.google.com/store/apps/details?id=com.example.dadosSexy");
			
			@params = new Dictionary<string, string>();
			@params["name"]="whatsapp";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
			
			}else if (language==2){Application.OpenURL("whatsapp://send?text=Eu%20estou%20jogando%20o%20melhor%20jogo%20de%20dados%20para%20casais.%20Você%20pode%20baixá-lo:%20https://play.google.com/store/apps/details?id=com.example.dadosSexy");
			
			@params = new Dictionary<string, string>();
			@params["name"]="whatsapp";
			@params["location"]="menu screen";
			FlurryAgent.Instance.logEvent("tap ad",@params);
			}
		}

		

		var flagContent = new Texture[3];
		
		flagContent[0]=enTexture;
		flagContent[1]=esTexture;
		flagContent[2]=ptTexture;
		
		// With one column the three flags stack vertically; the returned index replaces language
		// at once, so the branches below and the exit screen use the new choice.
		language = GUI.SelectionGrid(new Rect(w*0.65f, 0.1f*h, w*0.2f, h*0.5f),language,flagContent,1,myStyle);
		if (language == 0)//English
		{
			customizeTitle ="Enter the text you want to display\n on each of the dice's faces";
			customize=GUI.Toggle(new Rect(w*0.65f, 0.6f*h, w*0.19f, h*0.19f),customize,customEn,myStyle);
			if(GUI.Button(new Rect(w*0.5f,h*0.8f,w*0.5f,h*0.2f),startEn, myStyle))
			{
				@params = new Dictionary<string, string>();
				@params["language"]="eng";
				@params["custom"]="false";
				// Texts are saved only while customizing is on; otherwise any files from an
				// earlier run stay as they were and the event records custom as false.
				if (customize)
				{
					WriteFile(filePath+"/customStrings1",String.Join("\n", texts1));
					WriteFile(filePath+"/customStrings2",String.Join("\n", texts2));
					@params["custom"]="true";
				}
				FlurryAgent.Instance.logEvent("start game",@params);
				FlurryAgent.Instance.onEndSession();
				Application.LoadLevel(1);
			}
		}else if (language == 1)//Spanish
		{
			customizeTitle ="Ingresa los textos que quieres para\n cada una de las caras de los dados";
			customize=GUI.Toggle(new Rect(w*0.65f, 0.6f*h, w*0.19f, h*0.19f),customize,customEs,myStyle);
			if(GUI.Button(new Rect(w*0.5f,h*0.8f,w*0.5f,h*0.2f),startEs, myStyle))
			{
				@params = new Dictionary<string, string>();
				@params["language"]="esp";
				@params["custom"]="false";
				if (customize)
				{
					WriteFile(filePath+"/customStrings1",String.Join("\n", texts1));
					WriteFile(filePath+"/customStrings2",String.Join("\n", texts2));
					@params["custom"]="true";
				}
				FlurryAgent.Instance.logEvent("start game",@params);
				FlurryAgent.Instance.onEndSession();
				Application.LoadLevel(1);
			}

		}else if (language == 2)//Portuguese
		{
			customizeTitle ="Digite o texto que deseja para cada\numa das faces dos dados";
			customize=GUI.Toggle(new Rect(w*0.65f, 0.6f*h, w*0.19f, h*0.19f),customize,customPt,myStyle);
			if(GUI.Button(new Rect(w*0.5f,h*0.8f,w*0.5f,h*0.2f),startPt, myStyle))
			{
				@params = new Dictionary<string, string>();
				@params["language"]="por";
				@params["custom"]="false";
				if (customize)
				{
					WriteFile(filePath+"/customStrings1",String.Join("\n", texts1));
					WriteFile(filePath+"/customStrings2",String.Join("\n", texts2));
					@params["custom"]="true";
				}
				FlurryAgent.Instance.logEvent("start game",@params);
				FlurryAgent.Instance.onEndSession();
				Application.LoadLevel(1);
			}
		}
		
		// Drawn last so the window sits over the controls above; the lambda ignores the window id
		// and draws customWin.
		if (customize == true) GUI.Window(1,new Rect(0.01f*w,h*0.05f,w*0.6f,h*0.9f),id => customWin(),customizeTitle);
	}
}
