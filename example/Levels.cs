// The engine's part that a Unity project keeps in its scenes: level 0 (the menu) and level 1 (the
// game) built from code, as the objects that the scripts look up by name, by path or by field. Art is
// blank: sprites and textures are placeholders with sizes.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Register fills the two statics below and hands Menu and Game to Host by level index, so it has
/// to run before any level is loaded, as Program.Boot does before LoadLevel (0).
/// </summary>
public static class Levels
{
	public const float RoadLength = 1000;
	/// <summary>
	/// One skin shared by both levels. Menu and GamePlayMenu get the same instance, whose custom
	/// styles exist only by name.
	/// </summary>
	static GUISkin skin;
	/// <summary>
	/// Built once in Register. Menu reads it for every load of level 0, so it must not be null by
	/// then.
	/// </summary>
	static GameObject persistent;

	public static void Register ()
	{
		skin = new GUISkin ();
		foreach (string style in new[] { "Score", "Star", "Button_WoodenPanel", "InGameScore", "InGameScorebg" }) {
			skin.customStyles.Add (new GUIStyle (style));
		}
		persistent = Persistent ();
		Host.MakePrefab (persistent);
		Host.RegisterLevel (0, Menu);
		Host.RegisterLevel (1, Game);
	}

	/// <summary>
	/// Makes a named object at local (0, 0, z) under the parent, or at the root when the parent is
	/// null. For example, Child (world, "SecondRoadStartPoint", RoadLength) sits 1000 along World's
	/// z.
	/// </summary>
	static GameObject Child (GameObject parent, string name, float z = 0)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent == null ? null : parent.transform;
		child.transform.localPosition = new Vector3 (0, 0, z);
		return child;
	}

	/// <summary>
	/// The stub's Collider is a box, so size and center are in the object's own space, as
	/// Collider.bounds reads them.
	/// </summary>
	static Collider Box (GameObject go, Vector3 size, Vector3 center)
	{
		Collider collider = go.AddComponent<Collider> ();
		collider.size = size;
		collider.center = center;
		return collider;
	}

	// The prefab that LoadNotDestructible instantiates once: it lives through every level load.
	static GameObject Persistent ()
	{
		GameObject root = Child (null, "NotDestructible");
		root.AddComponent<DontDestroy> ();
		root.AddComponent<AndroidInterface> ();
		Child (root, "LeadBolt").AddComponent<LeadBolt> ();
		GameObject sounds = Child (root, "Sounds");
		sounds.AddComponent<GamePlaySounds> ();
		foreach (string sound in new[] { "Smash", "Success", "Failure" }) {
			Child (sounds, sound).AddComponent<AudioSource> ();
		}
		GameObject music = Child (root, "Music");
		music.AddComponent<GamePlayMusic> ();
		Child (music, "Background Music").AddComponent<AudioSource> ();
		return root;
	}

	static void Menu ()
	{
		Child (null, "Loader").AddComponent<LoadNotDestructible> ().notDestructiblePrefab = persistent.transform;
		GameObject camera = Child (null, "Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		// The global:: prefix is needed because inside Levels the bare name Menu means this
		// method, not the Menu class.
		global::Menu menu = camera.AddComponent<global::Menu> ();
		menu.menuSkin = skin;
		menu.store = Child (null, "Store");
		// Six ids, 0 to 5, named through CharacterChanger.GetPlayerName. Game builds the models
		// with the same loop, so store entries and models share names.
		menu.characters = new GameObject[6];
		for (int id = 0; id < 6; id++) {
			menu.characters [id] = Child (menu.store, CharacterChanger.GetPlayerName (id));
		}
	}

	static void Game ()
	{
		GameObject world = Child (null, "World");
		world.AddComponent<InfiniteRun> ();

		// The Character comes before the cameras, because PlayerMovement.Awake resets GameEvents.
		GameObject character = Child (world, "Character");
		// A box 2 high with its centre raised by 1, so it rests on the character's origin.
		Box (character, new Vector3 (1, 2, 2), new Vector3 (0, 1, 0));
		PlayerMovement movement = character.AddComponent<PlayerMovement> ();
		movement.camSmoothness = 2;
		movement.leftXToHit = 40;
		movement.rigthXToHit = 3;
		character.AddComponent<SwitchRoad> ();
		character.AddComponent<ObstacleBoom> ();
		movement.superEffect = Child (character, "SuperEffect");
		// SuperEffect is built but starts inactive.
		movement.superEffect.SetActive (false);
		GameObject models = Child (character, "Models");
		models.AddComponent<CharacterChanger> ();
		// CharacterChanger.Awake keeps only the child named by GetSelectedPlayerName active, so
		// these names must match the store's.
		for (int id = 0; id < 6; id++) {
			Model (models, CharacterChanger.GetPlayerName (id));
		}

		Child (world, "FirstRoadStartPoint");
		// The second road starts one RoadLength ahead of the first, where the first road's end
		// point lies.
		Child (world, "SecondRoadStartPoint", RoadLength);
		// Both turn start points take a world position of (0, 1000, 0) rather than a local z.
		Child (world, "LeftTurnStartPoint").transform.position = new Vector3 (0, 1000, 0);
		Child (world, "RightTurnStartPoint").transform.position = new Vector3 (0, 1000, 0);

		// A child of the character, 5 up and 10 back, so it follows it. ObstacleBoom reaches
		// CameraMovement through Camera.main, which needs the MainCamera tag and this component on
		// the same object.
		GameObject camera = Child (character, "Main Camera");
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3 (0, 5, -10);
		camera.AddComponent<Camera> ();
		camera.AddComponent<CameraMovement> ();
		GamePlayMenu menu = camera.AddComponent<GamePlayMenu> ();
		menu.menuSkin = skin;
		// ScoreCard is a root object. It is turned off only after Door, BrokenDoor and DoorBreak
		// exist under it, so they are there but hidden until it is activated.
		menu.scoreCard = Child (null, "ScoreCard");
		menu.door = Child (menu.scoreCard, "Door");
		menu.brokenDoor = Child (menu.scoreCard, "BrokenDoor");
		Child (menu.brokenDoor, "Count_2").AddComponent<GUIText> ();
		Child (menu.brokenDoor, "Count_3").AddComponent<GUIText> ();
		menu.doorBreak = Child (menu.scoreCard, "DoorBreak").AddComponent<ParticleSystem> ();
		menu.scoreCard.SetActive (false);

		Background ();

		GameObject generator = Child (null, "Generator");
		generator.AddComponent<ObstacleGeneration> ().resettingOffset = 10;
		generator.AddComponent<PatternGeneration> ();
		generator.AddComponent<InputProcessor> ();
		GameObject roads = Child (null, "RoadsPool");
		// The road pool waits at y -1000, well away from the track.
		roads.transform.position = new Vector3 (0, -1000, 0);
		// Environment1 becomes the current road set. Environment2 is built under the same pool but
		// not assigned.
		generator.AddComponent<WorldGeneration> ().currentEnvironment = Environment (roads, "Environment1").transform;
		Environment (roads, "Environment2");
		Child (null, "Transitions");
		Pool ();
	}

	// A character model: its animator sends HumtyDumptyAnimationEvents' events for each trigger.
	static void Model (GameObject models, string name)
	{
		GameObject model = Child (models, name);
		Animator animator = model.AddComponent<Animator> ();
		// The three hit triggers share this one array, so all of them send the same two smash
		// events.
		string[] smash = { "SmashAnimStarted", "SmashAnimEnded" };
		animator.events = new Dictionary<string, string[]> {
			{ "HitAnimTrigger", smash },
			{ "Hit2AnimTrigger", smash },
			{ "Hit3AnimTrigger", smash },
			{ "SuccessAnimTrigger", new[] { "SuccessAnimStarted", "SuccessAnimEnded", "RunAnimStarted" } },
			{ "FailureAnimTrigger", new[] { "FailureAnimStarted", "FailureAnimEndEvent" } },
			{ "SuperAnimTrigger", new[] { "SuperAnimStarted" } }
		};
		HumtyDumptyAnimationEvents events = model.AddComponent<HumtyDumptyAnimationEvents> ();
		events.smileTexture = new Texture (name + " smile");
		events.sadTexture = new Texture (name + " sad");
		Child (model, "Body").AddComponent<Renderer> ().material.mainTexture = new Texture (name);
		// Only the model whose name matches the Master character gets a Ball child.
		if (name == StoreManager.Characters.Master.ToString ()) {
			Child (model, "Ball");
		}
	}

	// The background camera looks along -x, so its screen runs along +z, where the layers scroll.
	static void Background ()
	{
		GameObject camera = Child (null, "Background Camera");
		camera.transform.position = new Vector3 (0, 1000, 0);
		camera.transform.eulerAngles = new Vector3 (0, -90, 0);
		camera.AddComponent<Camera> ();
		ParallaxSystem parallax = camera.AddComponent<ParallaxSystem> ();
		// These four arrays are read by index: Clouds is 0, with speed 2, no damping and offset 4;
		// Hills is 1, with speed 8, damping and offset 2. They must stay the same length.
		parallax.layersParentTransform = new[] { Layer ("Clouds", 1), Layer ("Hills", 3) };
		parallax.layerSpeeds = new float[] { 2, 8 };
		parallax.isAffectedByDamping = new[] { false, true };
		parallax.maxXOffset = new float[] { 4, 2 };
	}

	/// <summary>
	/// Builds one parallax layer with the given number of 20 by 10 sprites, all at the layer's
	/// origin. Clouds gets 1 and Hills gets 3.
	/// </summary>
	static Transform Layer (string name, int sprites)
	{
		GameObject layer = Child (null, name);
		// The background camera stands at x 0 looking along -x, so x -10 puts the layer 10 units
		// in front of it at the same height.
		layer.transform.position = new Vector3 (-10, 1000, 0);
		for (int i = 0; i < sprites; i++) {
			SpriteRenderer renderer = Child (layer, name + "_" + i).AddComponent<SpriteRenderer> ();
			renderer.sprite = new Sprite ();
			renderer.sprite.bounds = new Bounds (Vector3.zero, new Vector3 (20, 10, 0));
		}
		// A yaw of 90 turns the layer's local z to +x, so the sprites' xy plane stands square to
		// the camera's view.
		layer.transform.eulerAngles = new Vector3 (0, 90, 0);
		return layer.transform;
	}

	// A road set: two roads with their colliders and end points, and the two turns.
	static GameObject Environment (GameObject roads, string name)
	{
		GameObject environment = Child (roads, name);
		foreach (string road in new[] { "FirstRoad", "SecondRoad" }) {
			GameObject piece = Child (environment, road);
			// Each road's end point is RoadLength along the road from its start.
			Child (piece, road + "EndPoint", RoadLength);
			Box (Child (piece, "CurrentRoadCollider", 10), new Vector3 (20, 20, 4), Vector3.zero);
			// The switch box sits 50 short of the end, at 950, so it is met before the road runs
			// out. CurrentRoadCollider sits 10 in.
			Box (Child (piece, "RoadSwitchCollider", RoadLength - 50), new Vector3 (20, 20, 4), Vector3.zero);
		}
		// Each turn ends 20 along its own z.
		Child (Child (environment, "LeftTurn"), "LeftTurnEndPoint", 20);
		Child (Child (environment, "RightTurn"), "RightTurnEndPoint", 20);
		return environment;
	}

	// The pool that PatternGeneration draws from by name: obstacles on layer 10, stars, and the 1_1
	// sign, which is scenery.
	static void Pool ()
	{
		GameObject pool = Child (null, "ObstaclePool");
		// Pooled objects wait at y -500, out of view.
		pool.transform.position = new Vector3 (0, -500, 0);
		Child (pool, "1_1");
		foreach (string name in new[] { "1", "2", "3", "4", "5", "5_1", "5_2", "6", "7", "8", "9", "10", "10_1", "10_2" }) {
			GameObject obstacle = Child (pool, name + "_Obstacle");
			// ObstacleBoom treats a trigger on layer 10 as an obstacle, so every obstacle must
			// stay on this layer.
			obstacle.layer = 10;
			Box (obstacle, new Vector3 (4, 4, 2), new Vector3 (0, 1, 0));
		}
		// Stars keep the default layer. ObstacleBoom knows them by the "Star_" prefix, so the
		// names must keep it.
		Box (Child (pool, "Star_3"), new Vector3 (2, 2, 2), new Vector3 (0, 1, 0));
		Box (Child (pool, "Star_4"), new Vector3 (2, 2, 2), new Vector3 (0, 1, 0));
	}
}
