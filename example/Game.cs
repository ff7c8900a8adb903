// Plays Unity's part for the scripts: builds the three scenes in code and runs their frames from typed commands,
// one a line: tap X Y, type TEXT, key escape, shake, wait N, screen W H, pause, resume, look, quit.
using System;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Fields of exactly these types that are still null after a scene is built get a blank
	/// placeholder. Each of the four has a settable name property and a parameterless constructor,
	/// which the filling loop below relies on.
	/// </summary>
	static readonly Type[] art = { typeof(Texture), typeof(AudioClip), typeof(Font), typeof(GUIStyle) };

	public static void Main()
	{
		// Scene 0 is built before the first command, so the first frame that a command runs sends
		// Start to its scripts.
		Load(0);
		string line;
		// The loop stops at the end of input or when Run returns false, after a quit command or a
		// script calling Application.Quit. Either way, Quit then sends OnApplicationQuit once.
		while ((line = Console.ReadLine()) != null && Run(line)) { }
		Quit();
	}

	/// <summary>
	/// Unloads the scene that runs and builds scene 0 (menu), 1 (dice) or 2 (exit screen).
	/// </summary>
	public static void Load(int level)
	{
		// Every old object is marked destroyed, so the old scene gets no more messages. Resetting
		// the two requests stops Frame from loading the same level again and lets a loaded scene
		// run after a quit request.
		Engine.Clear();
		Application.requestedLevel = -1;
		Application.quitRequested = false;
		if (level == 0)
		{
			var picture = new GameObject("logo");
			picture.AddComponent<GUITexture>().texture = new Texture { name = "logo" };
			picture.AddComponent<logo>();
			new GameObject("menu").AddComponent<Menu>();
			GUITexture bkg = Background();
			bkg.gameObject.AddComponent<keepRatio>().bkg = bkg;
		}
		else if (level == 1)
		{
			var roller = new GameObject("dice roller");
			roller.AddComponent<AudioSource>();
			DiceRoller dice = roller.AddComponent<DiceRoller>();
			dice.die1 = Die("die1");
			dice.die2 = Die("die2");
			dice.results = new GameObject("results").AddComponent<GUIText>();
			// Both dice take names counted from 1, so i = 0 gives "action 1". Die 1 gets 11
			// entries (indices 0 to 10) and die 2 gets all 20.
			for (int i = 0; i < 20; i++)
			{
				if (i < 11)
				{
					dice.die1textures[i] = new Texture { name = "action " + (i + 1) };
					dice.die1textsEN[i] = "action " + (i + 1);
					dice.die1textsSP[i] = "acción " + (i + 1);
					dice.die1textsPT[i] = "ação " + (i + 1);
				}
				dice.die2textures[i] = new Texture { name = "place " + (i + 1) };
				dice.die2textsEN[i] = "place " + (i + 1);
				// Spanish and Portuguese share one string per place.
				dice.die2textsSP[i] = dice.die2textsPT[i] = "lugar " + (i + 1);
			}
			GUITexture bkg = Background();
			bkg.gameObject.AddComponent<keepRatio2>().bkg = bkg;
		}
		else new GameObject("mail comment").AddComponent<mailComment>();

		// Missing art is a blank placeholder named after its field.
		foreach (MonoBehaviour behaviour in Engine.Components<MonoBehaviour>())
			foreach (var field in behaviour.GetType().GetFields())
				if (Array.IndexOf(art, field.FieldType) >= 0 && field.GetValue(behaviour) == null)
				{
					// AddComponent has already sent Awake before this point, so Awake still sees
					// these fields as null. Start, on the next frame, sees the placeholders.
					object placeholder = Activator.CreateInstance(field.FieldType);
					field.FieldType.GetProperty("name").SetValue(placeholder, field.Name);
					field.SetValue(behaviour, placeholder);
				}
	}

	/// <summary>
	/// Runs one command; false once the game is to end.
	/// </summary>
	public static bool Run(string line)
	{
		// Splitting into at most two parts keeps the rest whole, so "type kisses everywhere" keeps
		// its space. A tap or screen command with fewer than two numbers throws while parsing.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		string[] numbers = rest.Split(' ');
		switch (words[0])
		{
			case "tap": Input.tap = new Vector3(int.Parse(numbers[0]), int.Parse(numbers[1]), 0); break;
			case "type": Input.inputString = rest; break;
			case "key": Input.keyDown = rest; break;
			// One shake makes acceleration (2, 0, -1) for a single frame, because Input.Clear
			// restores the resting value after OnGUI.
			case "shake": Input.acceleration = Input.acceleration + new Vector3(2, 0, 0); break;
			case "screen": Screen.width = int.Parse(numbers[0]); Screen.height = int.Parse(numbers[1]); break;
			case "pause": Engine.SendToAll("OnApplicationPause", true); break;
			case "resume": Engine.SendToAll("OnApplicationPause", false); break;
			// Runs N frames. It returns false at once if a frame ends with a quit request, and a
			// scene asked for is loaded between frames.
			case "wait":
				for (int i = 0; i < int.Parse(rest); i++)
					if (!Frame()) return false;
				return true;
			case "look": Look(); return true;
			case "quit": return false;
			// A blank line runs no frame, and neither do wait 0, look or quit.
			case "": return true;
			default: Console.WriteLine("commands: tap X Y, type TEXT, key escape, shake, wait N, screen W H, pause, resume, look, quit"); return true;
		}
		// The input commands, pause and resume each run one frame here, so their input is seen by
		// that frame only.
		return Frame();
	}

	public static void Quit() => Engine.SendToAll("OnApplicationQuit");

	/// <summary>
	/// One frame, then the level that the scripts asked for; false once they asked to quit.
	/// </summary>
	static bool Frame()
	{
		Engine.Frame();
		// The new scene is built after the whole old frame has run, so its Start comes on the next
		// frame.
		if (Application.requestedLevel >= 0) Load(Application.requestedLevel);
		return !Application.quitRequested;
	}

	static void Look()
	{
		// GUI.drawn holds what the last frame drew; look runs no frame of its own.
		foreach (Control control in GUI.drawn)
			Console.WriteLine(control.kind + " " + Place(control.rect) + " " + control.content + (control.value == null ? "" : " = " + control.value));
		foreach (GUITexture picture in Engine.Components<GUITexture>())
			Console.WriteLine("GUITexture " + picture.gameObject.name + " " + picture.texture.name + " pixelInset " + Place(picture.pixelInset));
		foreach (GUIText text in Engine.Components<GUIText>())
			Console.WriteLine("GUIText " + text.gameObject.name + " \"" + text.text + "\"");
		foreach (TextMesh text in Engine.Components<TextMesh>())
			Console.WriteLine("TextMesh " + text.transform.parent.gameObject.name + "/" + text.gameObject.name + " \"" + text.text + "\"");
	}

	/// <summary>
	/// The 0.# format drops a zero fraction: 128 prints as 128, and 243.2 as 243.2.
	/// </summary>
	static string Place(Rect r) => $"[{r.x:0.#},{r.y:0.#} {r.width:0.#}x{r.height:0.#}]";

	static GUITexture Background()
	{
		// The background lives on the object named camera, so look prints it as "GUITexture camera
		// background".
		var camera = new GameObject("camera");
		camera.AddComponent<Camera>();
		GUITexture bkg = camera.AddComponent<GUITexture>();
		bkg.texture = new Texture { name = "background" };
		return bkg;
	}

	static GameObject Die(string name)
	{
		var die = new GameObject(name);
		die.AddComponent<Rigidbody>();
		die.AddComponent<AudioSource>();
		die.AddComponent<dieSound>();
		for (int i = 1; i <= 6; i++)
		{
			// Each die gets children image1 to image6 and text1 to text6, which scripts and tests
			// find by name.
			new GameObject("image" + i).AddComponent<Renderer>().transform.parent = die.transform;
			new GameObject("text" + i).AddComponent<TextMesh>().transform.parent = die.transform;
		}
		return die;
	}
}
