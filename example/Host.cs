// The host: plays the Unity player's part for The Maze of Halls. It builds the five scenes in code,
// with blank placeholders for art and sound, and runs frames from commands typed on standard input.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the game with no player window. Start registers Build as the Engine's level builder and
/// loads "Menu". Main then passes each line of standard input to Command until input ends. Command
/// either advances the Engine in fixed steps of FrameTime or moves the Player directly, and Show
/// prints the state. Only objects passed to Place are registered with Engine; the others are
/// templates held in script fields.
/// </summary>
public static class Host
{
	/// <summary>
	/// Length of each simulated frame in seconds, so "wait 1" runs 1 / 0.02 = 50 frames.
	/// </summary>
	public const float FrameTime = 0.02f;

	static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		Engine.Builder = Build;
		Engine.Load("Menu");
	}

	public static void Command(string line)
	{
		// Runs of spaces give no empty words. A blank line yields no words, so it falls through to
		// the unknown-command message.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Parses word i with the invariant culture, so decimals take a dot. A missing word or a
		// bad number throws, and the filter below catches it.
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "wait":
					// Rounds the seconds to whole frames: "wait 0.2" runs 10 frames, and a zero or
					// negative time runs none.
					for (int i = (int)Math.Round(f(1) / FrameTime); i > 0; i--)
						Engine.Frame(FrameTime);
					return;
				case "key":
					// The key name must match a KeyCode member exactly. An unknown name throws
					// ArgumentException and is reported as an unknown command.
					Engine.Press(Enum.Parse<KeyCode>(w[1]));
					Engine.Frame(FrameTime);
					return;
				case "click":
					Engine.Click(f(1), f(2));
					Engine.Frame(FrameTime);
					return;
				// Moves the Player's controller at once, without running a frame. If there is no
				// tagged Player or no controller, the null reference is caught.
				case "move":
					((CharacterController)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(CharacterController))).Move(new Vector3(f(1), 0, f(2)));
					return;
				case "look":
					GameObject.FindGameObjectWithTag("Player").transform.LookAt(new Vector3(f(1), f(2), f(3)));
					return;
				case "show":
					Show();
					return;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException) { }
		Console.WriteLine("Unknown command: " + line);
	}

	static void Show()
	{
		Console.WriteLine("Level: " + Application.loadedLevelName);
		Console.WriteLine("Cursor: " + (Screen.showCursor ? "shown" : "hidden"));
		Console.WriteLine("Ambient light: " + RenderSettings.ambientLight);
		// Skips every object whose name contains "Tile", which also hides "WallTile" and clones of
		// either.
		foreach (GameObject go in Engine.Live())
			if (!go.name.Contains("Tile"))
				Console.WriteLine(go.name + " [" + go.tag + "] at " + go.transform.position);
		foreach (string drawn in Engine.drawn)
			Console.WriteLine(drawn);
	}

	public static void Build(string level)
	{
		Console.WriteLine("Level: " + level);
		// Any level name other than "Menu" and "Main" gets a single object, named after the level,
		// that carries WaitNLoad.
		if (level == "Menu")
			Blank(Place(new GameObject("Menu"), 0, 0, 0).AddComponent<Menu>());
		else if (level == "Main")
			BuildMain();
		else
			Place(new GameObject(level), 0, 0, 0).AddComponent<WaitNLoad>();
	}

	static void BuildMain()
	{
		GameObject tile = new GameObject("Tile"), wallTile = new GameObject("WallTile", "wall");
		Box(wallTile, 10, 3, 0.2f).center = new Vector3(0, 1.5f, 0);
		MazeGenerator maze = Place(new GameObject("Maze"), 0, 0, 0).AddComponent<MazeGenerator>();
		maze.Tiles = new GameObject[] { tile, wallTile };
		maze.swords = new GameObject[] { Prop("SwordOne", "swordOne", 1), Prop("SwordTwo", "swordTwo", 1), Prop("SwordThree", "swordThree", 1) };

		GameManager manager = Place(new GameObject("GameManager"), 0, 0, 0).AddComponent<GameManager>();
		manager.ammo = Prop("Ammo", "ammo", 1);
		manager.ammo.AddComponent<Item>();
		manager.heal = Prop("Heal", "heal", 1);
		manager.heal.AddComponent<Item>();
		manager.spider = Prop("Spider", "monster", 1);
		manager.spider.AddComponent<Animation>();
		Spider spider = manager.spider.AddComponent<Spider>();
		spider.egg = Prop("Egg", "egg", 0.5f);
		spider.egg.AddComponent<SpiderEgg>();
		spider.ammo = manager.ammo;
		spider.heal = manager.heal;

		GameObject player = Place(new GameObject("Player", "Player"), 2.5f, 1, 2.5f);
		Blank(player.AddComponent<PlayerControl>());
		player.AddComponent<Light>();
		player.AddComponent<AudioSource>();
		player.AddComponent<Camera>();
		// Passing the existing controller makes Box size it to 1 × 2 × 1 instead of adding a
		// BoxCollider.
		Box(player, 1, 2, 1, player.AddComponent<CharacterController>());
		Place(new GameObject("Lantern"), -22.5f, 1.5f, -22.5f).AddComponent<Lantern>();
		Place(Prop("Chest", "chest", 1), -2.5f, 0.5f, 2.5f);
	}

	static GameObject Place(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		Engine.Add(go);
		return go;
	}

	static GameObject Prop(string name, string tag, float side)
	{
		GameObject go = new GameObject(name, tag);
		Box(go, side, side, side);
		return go;
	}

	static Collider Box(GameObject go, float x, float y, float z, Collider collider = null)
	{
		collider = collider ?? go.AddComponent<BoxCollider>();
		collider.size = new Vector3(x, y, z);
		return collider;
	}

	// blank placeholders for a script's art, sound and styles, named after its fields
	static void Blank(MonoBehaviour script)
	{
		// GetFields without flags returns only public fields. Each field of one of the three types
		// gets a new instance whose constructor receives the field's name.
		foreach (FieldInfo field in script.GetType().GetFields())
			if (field.FieldType == typeof(Texture2D) || field.FieldType == typeof(AudioClip) || field.FieldType == typeof(GUIStyle))
				field.SetValue(script, Activator.CreateInstance(field.FieldType, field.Name));
	}
}
