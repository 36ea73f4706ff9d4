/*
 * Runs the mission level from typed commands. Start resets the host, registers two levels, stores
 * KEY=VALUE arguments as PlayerPrefs integers, builds the mission and runs one frame. Main then
 * feeds each line of standard input to Do until input ends or a frame quits. Do applies one
 * command: it moves the car, sends a collision or trigger message, or queues a key, touch or
 * click. It then runs one frame, or as many frames as a wait covers. Frame advances the host and
 * prints the drawn lines with the elapsed time, but only when they differ from the last printed
 * screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: does the host's part. Builds the mission level as its scene would, reads one command
/// a line from standard input, runs frames, and prints the screen whenever what is drawn changes.
/// </summary>
public static class Program {

	/// <summary>
	/// The last screen printed, compared whole; set to null by Start so the first frame's screen is
	/// printed.
	/// </summary>
	static string Shown;
	/// <summary>
	/// Frames run since Start. Times FrameTime it gives the printed clock, so frame 150 prints 3.00
	/// s.
	/// </summary>
	static int Frames;

	public static void Main(string[] args) {
		Start(args);
		string line;
		// Stops at the end of input or once a frame has called Application.Quit.
		while (!Host.Quitted && (line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>
	/// KEY=VALUE arguments set PlayerPrefs, as the main menu would have saved them.
	/// </summary>
	public static void Start(params string[] args) {
		// Reset clears saved prefs, input, time scale, volume and the quit flag, so each Start
		// begins from the same state; Screen size is not reset.
		Host.Reset();
		// Index 0 is an empty main menu and index 1 the mission; Application.LoadLevel by name or
		// index picks from this list.
		Host.Levels = new List<(string name, Action build)> { ("MainMenu", () => { }), ("Mission", BuildMission) };
		// Each argument must be KEY=VALUE with an integer value, or Split or Parse throws. Prefs
		// are set after Reset and before Load, so the level's first frame reads them.
		foreach (string a in args)
			PlayerPrefs.SetInt(a.Split('=')[0], int.Parse(a.Split('=')[1]));
		Shown = null;
		Frames = 0;
		// Builds the mission; the frame after it runs every Start and draws the opening screen.
		Host.Load(1);
		Frame();
	}

	public static void Do(string line) {
		// Blank lines do nothing. Missing arguments throw, and an unknown object name gives null
		// from Find, which then fails on use.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// Looked up anew for each command because a level load replaces every object.
		GameObject car = GameObject.Find("bodyMain");
		// Every command except wait runs one frame afterwards.
		int frames = 1;
		switch (w[0]) {
		case "move":
			// Teleports the car. The optional fourth number sets only its yaw in degrees, which
			// Transform.forward reads.
			car.transform.position = new Vector3(F(w[1]), F(w[2]), F(w[3]));
			if (w.Length > 4)
				car.transform.rotation.eulerAngles = new Vector3(0, F(w[4]), 0);
			break;
		case "hit":
			// Each side gets its own OnCollisionEnter with the other as gameObject and the same
			// speed, as in "hit Bonus1 bodyMain 1".
			Hit(GameObject.Find(w[1]), GameObject.Find(w[2]), F(w[3]));
			Hit(GameObject.Find(w[2]), GameObject.Find(w[1]), F(w[3]));
			break;
		case "enter":
			// The named zone receives the car's collider as the other party.
			GameObject.Find(w[1]).SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
			break;
		case "leave":
			GameObject.Find(w[1]).SendMessage("OnTriggerExit", car.GetComponent<Collider>());
			break;
		case "key":
			// The name must match a KeyCode member or Enum.Parse throws; Host.Frame clears the key
			// after one frame.
			Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			break;
		case "touch":
			// A tap: the finger is down for one frame and lifted in the next.
			Host.Touch(F(w[1]), F(w[2]));
			Frame();
			// The frame above has turned the touch Stationary; Release marks it Ended for the
			// loop's frame below, after which Host.Frame removes it.
			Host.Release();
			break;
		case "click":
			// Only GUI.Button calls in the next frame see the click.
			Host.Click(F(w[1]), F(w[2]));
			break;
		case "wait":
			// Seconds become rounded frames: "wait 0.1" runs 5 frames, "wait 3" runs 150, and
			// "wait 0" runs none.
			frames = (int)Math.Round(F(w[1]) / Host.FrameTime);
			break;
		case "look":
			Look(GameObject.Find(w[1]));
			break;
		default:
			// An unknown command runs no frame.
			Console.WriteLine("Unknown command: " + line);
			return;
		}
		for (int i = 0; i < frames && !Host.Quitted; i++)
			Frame();
	}

	static float F(string s) {
		// Invariant culture makes "0.5" parse the same under any system locale.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void Frame() {
		Host.Frame();
		Frames++;
		// The screen is every text line drawn in this frame's OnGUI, so each visible change prints
		// one block.
		string screen = string.Join("\n", Host.Drawn);
		if (screen != Shown) {
			Shown = screen;
			Console.WriteLine("--- " + (Frames * Host.FrameTime).ToString("0.00") + " s\n" + screen);
		}
	}

	/// <summary>
	/// One contact between a and b, as a receives it.
	/// </summary>
	static void Hit(GameObject a, GameObject b, float speed) {
		// Only z carries the speed, so the velocity's magnitude equals the typed speed, e.g. 100
		// for "hit bodyMain Ground 100".
		Collision c = new Collision { gameObject = b, relativeVelocity = new Vector3(0, 0, speed) };
		// One contact, with a's collider as this and b's as other; either is null where the object
		// has no Collider.
		c.contacts = new[] { new ContactPoint { thisCollider = a.GetComponent<Collider>(), otherCollider = b.GetComponent<Collider>() } };
		a.SendMessage("OnCollisionEnter", c);
	}

	/// <summary>
	/// Prints one object's state for the look command; an unknown name makes o null and throws.
	/// </summary>
	static void Look(GameObject o) {
		Transform t = o.transform;
		Material m = o.renderer.sharedMaterial;
		AudioSource s = o.GetComponent<AudioSource>();
		Console.WriteLine(o.name + ": position " + t.position + ", scale " + t.localScale + ", shown " + o.renderer.enabled
			+ ", colour " + (m == null ? "none" : m.name + " " + m.color) + ", playing " + (s != null && s.isPlaying)
			+ ", parent " + (t.parent == null ? "none" : t.parent.name));
	}

	/// <summary>
	/// The mission level's scene: its objects, scripts and inspector values. Sounds and textures
	/// are blank placeholders.
	/// </summary>
	static void BuildMission() {
		// One blank clip and two materials, each shared by every object given it.
		AudioClip sound = new AudioClip();
		Material red = new Material { name = "Red", color = new Color(1, 0, 0, 1) };
		Material green = new Material { name = "Green", color = new Color(0, 1, 0, 1) };

		// Do finds the car by this name for every command that moves it or sends to it.
		GameObject car = Solid("bodyMain", 0, 0, 0, "Player");
		car.AddComponent<ObjectToMissionControl>();
		car.AddComponent<PlayerDamage>().Sound = sound;
		// The mission control updates after the car, which reports to it, and before the zones.
		GameObject mainObject = new GameObject("_Main");

		// Step numbers follow array order, which is the order MissionControl.Checkpoints receives.
		GameObject[] checkpoints = {
			Zone("Checkpoint1", 0, 150, 1, 1, 1, "Go on to the harbour", red, green),
			Zone("Checkpoint2", 0, 300, 2, 1, 10, "Turn right at the harbour", red, green),
			Zone("Checkpoint3", 100, 300, 3, 0, 1, "Delivered", red, green)
		};
		// The one zone set here not to require a stop.
		Zone("WrongWay", 0, -100, -1, 3, 1, "", red, green).GetComponent<TriggerEnter>().RequiresStop = false;

		Solid("Bonus1", -5, 0, 80).AddComponent<TouchBonus>().Sound = sound;
		Solid("Bonus2", 5, 0, 220).AddComponent<TouchBonus>().Sound = sound;
		// Cones at x 3, 6 and 9, all at z 60.
		for (int i = 1; i <= 3; i++)
			Solid("Cone" + i, 3 * i, 0, 60).AddComponent<NegativeHit>().Sound = sound;
		Solid("Enemy", 20, 0, 250, "Enemy");
		GameObject box = Solid("Box", 0, 1, 0);
		box.AddComponent<WorldTouch>();
		// The box rides on the car as its child.
		box.transform.parent = car.transform;
		Solid("Ground", 0, -1, 0).transform.localScale = new Vector3(1000, 1, 1000);
		Solid("Platform", 50, 0, 100, "Platform").AddComponent<MyPlatform>().Sound = sound;

		GameObject light = new GameObject("Light");
		light.transform.position = new Vector3(0, 2, 0);
		light.AddComponent<RotationLight>();

		GameObject siren = new GameObject("Siren");
		AudioSource sirenSound = siren.AddComponent<AudioSource>();
		sirenSound.clip = sound;
		siren.AddComponent<SireneSound>().sirenesound = sirenSound;
		// The pad spans x 700 to 800 and y 0 to 100, so a touch at 750 50 falls inside.
		new GameObject("_TouchPadRight1").AddComponent<Joystick>().pad = new Rect(700, 0, 100, 100);

		// The camera and the touch button stand apart, high above the level.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 1000, -10);
		camera.AddComponent<Camera>();
		// A touch at 100 500 maps to a ray from x -300, y 1200 along +z: screen point minus the
		// 400, 300 centre, plus the camera's position. At scale 100 the button spans x -350 to
		// -250 and y 1150 to 1250, so that ray hits it.
		GameObject button = Solid("TouchButton", -300, 1200, 0);
		button.transform.localScale = new Vector3(100, 100, 1);
		button.renderer.sharedMaterial = new Material { name = "Button", color = new Color(0.5f, 0.5f, 0.5f, 1) };
		button.AddComponent<TouchControl>().Sound = sound;

		// Update order follows the order in which objects were created, not when this component is
		// added. Values set here are in place before the first frame runs Start.
		MissionControl main = mainObject.AddComponent<MissionControl>();
		main.Sound = sound;
		// The tests show that two bonuses complete the mission and two distinct cone hits fail it.
		main.MissionRequiredValue = 2;
		main.MissionAllowedNegativeValue = 2;
		main.IsHealthUsed = true;
		main.DamageFactor = 1;
		main.EnemyHealthX = 100;
		main.TimeLimit = 100;
		main.SeaLevel = -5;
		main.MissionDescription = "Bring the box to the harbour: stop at each checkpoint, collect the bonuses, miss the cones.";
		main.GuiFontSize = new[] { new Font("Small"), new Font("Medium"), new Font("Large") };
		main.texture = new Texture2D(1, 1);
		main.Checkpoints = checkpoints;
	}

	/// <summary>
	/// Gives the object a Collider, so Physics.Raycast and the Hit contacts find it.
	/// </summary>
	static GameObject Solid(string name, float x, float y, float z, string tag = "Untagged") {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, z);
		o.AddComponent<Collider>();
		return o;
	}

	/// <summary>
	/// A trigger zone at ground level with no Collider; every zone gets radius 3 and the shared red
	/// and green materials.
	/// </summary>
	static GameObject Zone(string name, float x, float z, int step, int function, float minSpeed, string text, Material red, Material green) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		TriggerEnter t = o.AddComponent<TriggerEnter>();
		t.Step = step;
		t.Function = function;
		t.MinSpeed = minSpeed;
		t.Text = text;
		t.AllowedRadius = 3;
		t.RedMaterial = red;
		t.GreenMaterial = green;
		return o;
	}
}
