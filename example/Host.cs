// The example host: the part of Unity's player that loads levels and feeds input. It names the
// levels in build order, builds each from the project's scripts with blank placeholders for art and
// sound when it is loaded, steps frames at 1/30 s and reads the player's input from standard input,
// one line a command (see README.md), printing one status line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Seconds per simulated frame; Play turns a command's duration into a count of these, so 1
	/// second gives Math.Round(30) = 30 steps.
	/// </summary>
	public const float Frame = 1 / 30f;
	/// <summary>
	/// Maps command words to the names Input.held stores: KeyCode names for GetKeyDown and
	/// GetKeyUp, "Jump" for GetButton, and "Mouse0" because GetMouseButtonDown(0) looks up "Mouse"
	/// + 0.
	/// </summary>
	static readonly Dictionary<string, string> Keys = new Dictionary<string, string> {
		{ "shift", "LeftShift" }, { "space", "Jump" }, { "click", "Mouse0" }, { "r", "R" }, { "esc", "Escape" } };

	public static void Main()
	{
		Start();
		// Events are cleared only after each status line is printed, so a status reports
		// everything its command's frames noted; the first one also carries the "load Title" that
		// Start noted.
		for (string line; (line = Console.ReadLine()) != null; Engine.events.Clear())
		{
			Play(line);
			Console.WriteLine(Status());
			// The status of the command that quit is still printed before reading stops.
			if (Engine.events.Contains("quit"))
				break;
		}
	}

	public static void Start()
	{
		// Application.loadedLevel is an index into this array, and LoadLevel(int) and Status look
		// names up in it, so the order here is the build order.
		Engine.levels = new[] { "Title", "Main", "Mid", "End" };
		// The loader must be set before Load, which calls it with the level name.
		Engine.loader = Build;
		Engine.Load("Title");
	}

	/// <summary>Holds the line's words for the seconds that end it, else for one frame.</summary>
	public static void Play(string line)
	{
		// Example: "w shift 2" gives the words w and shift held for 2 seconds; "space" has no
		// trailing number, so TryParse leaves seconds at 0 and one frame runs; a lone "2" idles
		// for 2 seconds.
		var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		float seconds = 0;
		if (words.Count > 0 && float.TryParse(words.Last(), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			words.RemoveAt(words.Count - 1);
		// A word repeated on the next line counts as still held, not pressed again, because
		// Engine.Step keeps the last frame's keys in Input.last.
		Input.held.Clear();
		Input.axes.Clear();
		// Later words win for the same axis: "w s" leaves Vertical at -1.
		foreach (var word in words)
		{
			string key;
			// The invariant culture means "mx=-2.5" sets Mouse X to -2.5 whatever the system's
			// culture.
			if (word.StartsWith("mx=") || word.StartsWith("my="))
				Input.axes[word[1] == 'x' ? "Mouse X" : "Mouse Y"] = float.Parse(word.Substring(3), CultureInfo.InvariantCulture);
			else if (word == "w" || word == "s")
				Input.axes["Vertical"] = word == "w" ? 1 : -1;
			else if (word == "a" || word == "d")
				Input.axes["Horizontal"] = word == "d" ? 1 : -1;
			else if (Keys.TryGetValue(word, out key))
				Input.held.Add(key);
			else
				Console.WriteLine("unknown word: " + word);
		}
		// The duration is rounded to whole frames, at least one: 0.1 s gives 3 frames, while 0.01
		// s rounds to 0 and is raised to 1. The loop also stops after the frame that noted "quit".
		for (var frame = 0; frame < Math.Max(1, Math.Round(seconds / Frame)) && !Engine.events.Contains("quit"); frame++)
			Engine.Step(Frame);
	}

	public static string Status()
	{
		// Build adds a MasterControl to every level before anything else, so one is found once
		// Start has loaded a level.
		var master = Engine.objects.Select(o => o.GetComponent<MasterControl>()).First(m => m != null);
		// Time.time is the simulated total, 1/30 s per step, and Engine.Load does not reset it
		// across levels.
		var status = string.Format(CultureInfo.InvariantCulture, "{0} t={1:0.00}", Engine.levels[Application.loadedLevel], Time.time);
		// Build sets player only for Main and End; the position prints with two decimals.
		if (master.player)
			status += " player=" + master.player.transform.position;
		// The text lines are printed only while the text object is in front of the camera (local z
		// above 0); Build puts it at z 0, so they show only after other code moves it.
		if (master.textObj && master.textObj.transform.localPosition.z > 0)
			status += " \"" + master.textMesh1.text + "\" \"" + master.textMesh2.text + "\"";
		// With no events the line ends in a trailing space.
		return status + " " + string.Join(", ", Engine.events);
	}

	/// <summary>Builds a level: Title and Mid a camera and the fade; Main the city, the player, a gate
	/// and a monster on flat ground; End the player above an island.</summary>
	public static void Build(string level)
	{
		// Every level gets this camera, the MasterControl and a fade renderer one unit in front of
		// the camera; the tag lets Camera.main find it.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		var master = new GameObject("Master").AddComponent<MasterControl>();
		master.fadeMaterial = new Material();
		master.fadeRenderer = Make("Fade", camera.transform, Vector3.forward).AddComponent<Renderer>();
		// Title and Mid stop after these, with gotoSecret set for Mid only.
		if (level == "Title" || level == "Mid")
		{
			master.skipCity = true;
			master.gotoSecret = level == "Mid";
			return;
		}
		// Main and End share the player, camera rig, sky camera and talker; End then returns with
		// an island instead of the ground, city, monster and gate.
		master.endScene = level == "End";
		master.spokenTexts = Text("spoken");
		master.secretsTexts = Text("secrets");
		master.titleTexts = Text("titles");
		master.domainTexts = Text("domains");
		master.nameTexts = Text("names");

		// Spawned 60 units up; gravity in CharacterMotor drops it until its raycast meets the
		// terrain.
		var player = Make("Player", null, new Vector3(0, 60, 0));
		master.player = player;
		// AddComponent also adds the CharacterController that CharacterMotor requires, and trigger
		// boxes react only to such controllers.
		master.cMotor = player.AddComponent<CharacterMotor>();
		player.AddComponent<FPSInputController>();
		master.charLook = player.AddComponent<MouseLook>();
		// The body turns only about the vertical axis and the camera, its child, only up and down
		// (set at the camLook lines).
		master.charLook.axes = MouseLook.RotationAxes.MouseX;
		var control = player.AddComponent<GameControl>();
		control.motor = master.cMotor;
		control.walkSpeed = 6;
		control.walkBobSpeed = 8;
		control.walkBobAmount = 0.05f;
		control.walkWobble = 0.02f;
		control.runSpeed = 12;
		control.runBobSpeed = 12;
		control.runBobAmount = 0.1f;
		control.runWobble = 0.04f;

		// Setting parent keeps the camera's world position, so the local position must be set
		// afterwards to put the eye 0.8 above the player's centre, matching the bobber's midpoint.
		camera.transform.parent = player.transform;
		camera.transform.localPosition = new Vector3(0, 0.8f, 0);
		master.camLook = camera.AddComponent<MouseLook>();
		master.camLook.axes = MouseLook.RotationAxes.MouseY;
		master.bob = camera.AddComponent<HeadBobber>();
		master.bob.midpoint = 0.8f;
		master.bob.sounds = Clips("step", 2);
		camera.AddComponent<AudioSource>();
		camera.AddComponent<Depth>();
		var cull = camera.AddComponent<CameraCull>();
		cull.cullLayer = new[] { 8 };
		cull.cullDistance = new[] { 150f };
		master.textObj = Make("Text", camera.transform, Vector3.zero);
		master.textMesh1 = Make("Line 1", master.textObj.transform, Vector3.zero).AddComponent<TextMesh>();
		master.textMesh2 = Make("Line 2", master.textObj.transform, Vector3.down * 0.1f).AddComponent<TextMesh>();

		var sky = new GameObject("Sky Camera");
		sky.AddComponent<Camera>();
		sky.AddComponent<SkyCam>();
		var talkerObject = new GameObject("Talker");
		talkerObject.AddComponent<AudioSource>();
		var talker = talkerObject.AddComponent<Talker>();
		talker.clips = Clips("babble", 3);
		talker.minPitch = 0.8f;
		talker.maxPitch = 1.2f;
		talker.minWait = 0.1f;
		talker.maxWait = 0.3f;

		if (master.endScene)
		{
			var island = new GameObject("Island").AddComponent<CreatorScriptx>();
			island.player = player;
			// Engine.Prefab takes the cube out of the scene: it gets no calls and serves only as
			// an original to instantiate.
			island.cubePrefab = Engine.Prefab(new GameObject("Cube"));
			island.radius = 40;
			island.numberOfThings = 13;
			island.doCircle = true;
			island.mainTerrainData = new TerrainData();
			island.terrainHeight = 100;
			island.noiseSmooth = 0.5f;
			island.extend = 3;
			island.terrainRes = 65;
			island.usedPercentage = 40;
			island.power = 1;
			island.terrainMaterial = new Material();
			return;
		}
		// A flat 120 by 120 terrain (all heights 0), shifted by -60 on x and z so it is centred
		// under the player.
		var ground = new TerrainData { size = new Vector3(120, 1, 120) };
		var terrain = Terrain.CreateTerrainGameObject(ground);
		terrain.tag = "Terrain";
		terrain.transform.position = new Vector3(-60, 0, -60);

		// Its 6-unit trigger box sends OnTriggerEnter to its scripts when the player's controller
		// comes within 3 units on every axis.
		var monster = Make("Monster", null, Vector3.zero);
		var box = monster.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(6, 6, 6);
		var trigger = monster.AddComponent<MonsterTrigger>();
		trigger.waitTime = 0.5f;
		monster.AddComponent<MonsterScript>();
		var head = Make("Head", monster.transform, new Vector3(0, 1.8f, 0));
		head.AddComponent<MonsterScript>().isHead = true;
		trigger.myHead = head.transform;
		var colors = monster.AddComponent<MonsterColors>();
		colors.myBody = Painted(monster);
		colors.myFace = Painted(head);
		monster.AddComponent<AudioSource>();
		var pitch = monster.AddComponent<RandomPitch>();
		pitch.minPitch = 0.8f;
		pitch.maxPitch = 1.2f;
		// Prefab also removes children, so the head leaves the scene with the body.
		Engine.Prefab(monster);

		var globe = Make("Globe", null, Vector3.zero);
		globe.AddComponent<RandomRotate>().rotate = new Vector3(0, 20, 0);
		globe.AddComponent<Rotator>().rotate = new Vector3(0, 1, 0);
		var building = Make("Building", null, Vector3.zero).AddComponent<BuildingGenerate>();
		building.buildingPrefabs = new[] { Door("Corner", new Vector3(0, -4, 0)), Engine.Prefab(new GameObject("Corner")) };
		building.rampPrefab = Door("Ramp", new Vector3(0, -5, -5));
		building.floorPrefab = Engine.Prefab(new GameObject("Floor"));
		building.monsterPrefab = monster;
		building.globePrefab = Engine.Prefab(globe);
		building.numberOfFloors = 7;
		var city = new GameObject("City").AddComponent<CreatorScript>();
		// After this line the globe, building and monster originals are all out of the scene; of
		// this part only the city object runs.
		city.buildingPrefab = Engine.Prefab(building.gameObject);
		city.buildingSpacing = 30;
		city.gridSize = new Vector2(3, 3);
		city.emptyChance = 0.2f;
		master.city = city;

		// Centred 6 units behind the start at y 1, so its 4 by 4 by 1 box spans y -1 to 3 and
		// holds a player standing on the ground (y 1) who walks back to it.
		var gate = Make("Gate", null, new Vector3(0, 1, -6));
		var gateBox = gate.AddComponent<BoxCollider>();
		gateBox.isTrigger = true;
		gateBox.size = new Vector3(4, 4, 1);
		gate.AddComponent<EndScript>();
		// Instantiate adds the copy to the scene and awakes its scripts within the call, and
		// fields such as myHead that pointed into the original now point at the copy's head.
		UnityEngine.Object.Instantiate(monster, new Vector3(0, 0, 5), Quaternion.identity);
	}

	/// <summary>
	/// Parent is set first so that localPosition is relative to it; with a null parent it is the
	/// world position.
	/// </summary>
	static GameObject Make(string name, Transform parent, Vector3 localPosition)
	{
		var o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.localPosition = localPosition;
		return o;
	}

	static TextAsset Text(string list)
	{
		// The path starts at the program's own folder, not the working directory, e.g.
		// data/spoken.txt.
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", list + ".txt")));
	}

	static AudioClip[] Clips(string name, int count)
	{
		// Numbered from 1: Clips("step", 2) gives step1 and step2, each 0.2 s long.
		return Enumerable.Range(1, count).Select(n => new AudioClip(name + n, 0.2f)).ToArray();
	}

	static RandomVertexCol Painted(GameObject o)
	{
		// The shared mesh gets 8 vertices at the origin before RandomVertexCol is added.
		o.AddComponent<MeshFilter>().sharedMesh.vertices = new Vector3[8];
		return o.AddComponent<RandomVertexCol>();
	}

	/// <summary>A prefab with a DoorPos child, where the next ramp goes.</summary>
	static GameObject Door(string name, Vector3 doorPosition)
	{
		// The DoorPos child is placed relative to its parent, then both leave the scene together.
		var o = Make(name, null, Vector3.zero);
		Make("DoorPos", o.transform, doorPosition);
		return Engine.Prefab(o);
	}
}
