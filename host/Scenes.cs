/*
 * The game's three scenes, built as the engine's player would load them: the objects, tags, prefabs,
 * children, array sizes and values of shared/DESIGN.md ("host/: the start"). A field typed as one of
 * the game's scripts points at the scene's object that holds it; any other field left out here gets a
 * child named after the field holding what its type needs, or a blank asset named after the field.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Everything below belongs to the build in progress: Build resets scripts, prefabs and given,
	/// so each load of a scene starts from nothing and no lookup sees objects from the scene
	/// before.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// The game's own assembly; a type from it counts as a game script, which decides what Obj
		/// records for wiring and which pass of Wire fills a field.
		/// </summary>
		static readonly Assembly game = typeof(UI).Assembly;

		// Arrays the scenes fill, by field name; every other array is empty.
		static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
		{
			["levelBtns"] = 12, ["img_SignsOk"] = 7, ["days"] = 7, ["tog_types"] = 5, ["buyItems"] = 6, ["hotTips"] = 4,
			["txt_hotTips"] = 4, ["tex_block_world"] = 5, ["tex_floor_world"] = 5, ["tex_sea_world"] = 5,
		};

		// Children that hold a script or a control, by field name.
		static readonly Dictionary<string, System.Type> holds = new Dictionary<string, System.Type>
		{
			["levelPage"] = typeof(LevelManager), ["signin"] = typeof(SignIn), ["goodComment"] = typeof(GoodComment),
			["setting"] = typeof(UISetting), ["RedeemCodePlane"] = typeof(UIRedeemCode), ["shopPlane"] = typeof(Shop),
			["levelBtns"] = typeof(Button), ["tog_types"] = typeof(Toggle), ["rrgLogo"] = typeof(Image),
		};

		/// <summary>
		/// Game scripts made during the current build, in creation order and including those on
		/// prefabs; Wire walks this list and Make searches it.
		/// </summary>
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<GameObject> prefabs = new List<GameObject>();
		/// <summary>
		/// Values the scene hands out, keyed by field name: any game script with a public field of
		/// that name takes the value if its type fits, so one entry can fill fields on several
		/// scripts.
		/// </summary>
		static Dictionary<string, object> given;

		/// <summary>
		/// Each builder runs only when World loads that scene, so every load makes fresh objects.
		/// </summary>
		public static void Register()
		{
			World.RegisterScene("LoadingScene", () => Build(Loading));
			World.RegisterScene("PlayScene", () => Build(Play));
			World.RegisterScene("CarsScene", () => Build(Cars));
		}

		static void Build(System.Action scene)
		{
			scripts.Clear();
			prefabs.Clear();
			given = new Dictionary<string, object>();
			scene();
			// The first pass indexes rather than enumerates because Child can add game scripts
			// while it runs, such as a LevelManager on the levelPage child, and those appended
			// scripts are wired in the same pass. Script-typed fields wait for the second pass so
			// such children already exist when they are looked up; that pass only looks scripts
			// up, so the list no longer grows.
			for (int i = 0; i < scripts.Count; i++) Wire(scripts[i], false);
			foreach (MonoBehaviour script in scripts) Wire(script, true);
			// Prefabs go to World only after wiring, so their own scripts' fields are filled like
			// the scene's.
			foreach (GameObject prefab in prefabs) World.MakePrefab(prefab);
		}

		static void Loading()
		{
			Obj("Main Camera", null, typeof(Camera), typeof(ScreenShot));
			Obj("TimeManager", null, typeof(TimeManager));
			Obj("SDKInteractive", null, typeof(SDKInteractive));
			Obj("Loading", null, typeof(UILoading));
		}

		static void Play()
		{
			Camera();
			Obj("Control", null, typeof(Control), typeof(Admob));
			Model();
			GameObject player = Obj("Player", null, typeof(Player), typeof(Rigidbody), typeof(BoxCollider), typeof(SphereCollider), typeof(Animator));
			Obj("car", player, typeof(MeshFilter));
			// Both names give the Player object to GameObject fields; a field of a game-script
			// type with either name fails the type check in Wire and gets the scene's script
			// instead.
			given["player"] = given["m_player"] = player;
			given["carMeshes"] = CarMeshes();
			// Boxed floats pass the type check for float fields, the only way a value-type field
			// is set here; other numbers keep their initializers.
			given["turnSpeed_02"] = 2f;
			given["maxTurnSpeed_02"] = 6f;
			Obj("Map", null, typeof(Map)).tag = "Map";
			MapPrefabs();
			GameObject sea = Obj("Sea", null, typeof(MeshFilter), typeof(BoxCollider), typeof(FacetedWater));
			sea.tag = "Sea";
			// A trigger, so Program's hit on the Sea tag sends OnTriggerEnter rather than a
			// collision.
			sea.GetComponent<BoxCollider>().isTrigger = true;
			sea.GetComponent<MeshFilter>().mesh = Grid("sea", 4);
			Sound();
			Obj("FxManager", null, typeof(FxManager));
			Obj("Notification", null, typeof(Notification));
			Obj("Gift", null, typeof(GiftBaseOnTime)).tag = "Gift";
			UI();
		}

		static void Cars()
		{
			Camera();
			Model();
			GameObject garage = Obj("Garage", null, typeof(Garage), typeof(InputSwipeDetector));
			garage.tag = "Garage";
			given["car_mesh"] = CarMeshes();
			// Three prefabs, car1 to car3, each holding a Car child with a Mesh child for the
			// MeshFilter, and a platform child with a MeshRenderer.
			given["cars"] = Enumerable.Range(1, 3).Select(i =>
			{
				GameObject car = Prefab("car" + i, typeof(Car));
				Obj("Mesh", Obj("Car", car), typeof(MeshFilter));
				Obj("platform", car, typeof(MeshRenderer));
				return car;
			}).ToArray();
			// Handed over as three null slots, so Wire takes the array as given instead of making
			// one.
			given["tempCars"] = new GameObject[3];
			UI();
			Sound();
			Obj("Notification", null, typeof(Notification));
		}

		static void Camera() { given["cam"] = Obj("Main Camera", null, typeof(Camera)).GetComponent<Camera>(); }

		// Car prices: one in coins, one in gems (a negative price).
		static void Model()
		{
			Obj("Model", null, typeof(Model), typeof(GemManager)).tag = "Model";
			given["carGemNeed"] = new[] { 0, 100, -20 };
		}

		static void Sound()
		{
			GameObject sound = Obj("SoundManager", null, typeof(AudioSource), typeof(SoundManager));
			sound.tag = "SoundManager";
			given["soundManager"] = sound.GetComponent<AudioSource>();
		}

		static void UI()
		{
			Obj("UI", null, typeof(UI), typeof(Animator)).tag = "UI";
			given["tipsPlane"] = Prefab("tipsPlane", typeof(TextTips));
			given["faceAnim"] = Prefab("faceAnim", typeof(Image));
			given["obj_cup_moving"] = Prefab("obj_cup_moving", typeof(Image));
		}

		static Mesh[] CarMeshes() { return Enumerable.Range(1, 3).Select(i => new Mesh { name = "car" + i }).ToArray(); }

		static void MapPrefabs()
		{
			// Coins, cups and bombs are triggers and the rest solid, which decides whether
			// Program's hit sends OnTriggerEnter or OnCollisionEnter for them.
			foreach (string tile in new[] { "m_floor", "m_floor_angle", "m_floor_edge", "m_floor_slope", "m_floor_road" })
				given[tile] = Tile(tile, "Floor", false);
			given["m_block"] = Tile("m_block", "Untagged", false);
			given["m_coin"] = Tile("m_coin", "Coin", true);
			given["m_cup"] = Tile("m_cup", "Cup", true);
			given["m_bomb"] = Tile("m_bomb", "Bomb", true);
			given["m_end_point"] = Tile("m_end_point", "EndPoint", false);
			// The Maps folder beside the program must exist, as Directory.GetFiles throws without
			// it; single map files may be missing.
			string maps = Path.Combine(System.AppContext.BaseDirectory, "Maps");
			given["m_defaultMap"] = MapAsset(Path.Combine(maps, "default.txt"));
			// Always 61 slots, level0 to level60, so an index equals its level number; a missing
			// file leaves null in its slot.
			given["m_map_texasset"] = Enumerable.Range(0, 61).Select(n => MapAsset(Path.Combine(maps, "level" + n + ".txt"))).ToArray();
			// Sorted by full path with the default string comparer, so challenge10.txt comes
			// before challenge2.txt.
			given["m_map_challenge"] = Directory.GetFiles(maps, "challenge*.txt").OrderBy(f => f).Select(MapAsset).ToArray();
		}

		static TextAsset MapAsset(string file)
		{
			// A missing file gives null, which Wire accepts as a given value, so the field stays
			// null rather than getting a blank asset.
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) } : null;
		}

		static GameObject Tile(string name, string tag, bool trigger)
		{
			GameObject tile = Prefab(name, typeof(MeshFilter), typeof(BoxCollider));
			tile.tag = tag;
			tile.GetComponent<MeshFilter>().mesh = Grid(name, 2);
			tile.GetComponent<BoxCollider>().isTrigger = trigger;
			return tile;
		}

		static Mesh Grid(string name, int n)
		{
			var mesh = new Mesh { name = name };
			// Vertex i sits at x = i % n, z = i / n: n = 2 gives (0,0,0), (1,0,0), (0,0,1),
			// (1,0,1); the sea's n = 4 gives 16 vertices, all at height 0 when built.
			mesh.vertices = Enumerable.Range(0, n * n).Select(i => new Vector3(i % n, 0f, i / n)).ToArray();
			mesh.normals = Enumerable.Repeat(new Vector3(0f, 1f, 0f), n * n).ToArray();
			return mesh;
		}

		static GameObject Prefab(string name, params System.Type[] components)
		{
			GameObject prefab = Obj(name, null, components);
			prefabs.Add(prefab);
			return prefab;
		}

		static GameObject Obj(string name, GameObject parent, params System.Type[] components)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform);
			// GameObject is skipped so Make can ask for a bare child for a GameObject field;
			// engine components are added but only game MonoBehaviours join scripts.
			foreach (System.Type type in components.Where(t => t != typeof(GameObject)))
				if (go.AddComponent(type) is MonoBehaviour script && script.GetType().Assembly == game) scripts.Add(script);
			return go;
		}

		// The first pass fills what the scene gives and the children; the second the scripts' fields.
		static void Wire(MonoBehaviour script, bool scriptFields)
		{
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				System.Type type = field.FieldType;
				bool isScript = type.Assembly == game || type.IsArray && type.GetElementType().Assembly == game;
				// Only fields declared by the game's own classes are touched, and each pass takes
				// its half: other-typed fields first, fields typed as a game script or an array of
				// one second.
				if (field.DeclaringType.Assembly != game || isScript != scriptFields) continue;
				// A given value wins when its type fits or it is null; otherwise only
				// reference-typed fields still null are made, so value types, strings and fields
				// with an initializer keep theirs.
				if (given.TryGetValue(field.Name, out object value) && (value == null || type.IsInstanceOfType(value)))
					field.SetValue(script, value);
				else if (!type.IsValueType && type != typeof(string) && field.GetValue(script) == null)
					field.SetValue(script, Make(type, field.Name, field.Name, script.gameObject, true));
			}
		}

		static object Make(System.Type type, string name, string field, GameObject owner, bool single)
		{
			if (type.IsArray)
			{
				System.Type element = type.GetElementType();
				// The length comes from sizes, else 0; element i is named field plus i + 1, so
				// levelBtns gives levelBtns1 to levelBtns12, and single is false so these are
				// never hidden.
				var array = System.Array.CreateInstance(element, sizes.TryGetValue(field, out int size) ? size : 0);
				for (int i = 0; i < array.Length; i++) array.SetValue(Make(element, field + (i + 1), field, owner, false), i);
				return array;
			}
			// A game-script type resolves to the first matching script whose root is not a prefab,
			// or to null; nothing is created, and each element of such an array gets that same
			// script.
			if (type.Assembly == game) return scripts.FirstOrDefault(s => type.IsInstanceOfType(s) && !prefabs.Contains(s.transform.root.gameObject));
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				// An existing child of that name is reused, so the car child made in Play serves a
				// field named car on Player, and two scripts on one object with a field of the
				// same name share one child.
				GameObject child = owner.transform.FindChild(name)?.gameObject ?? Child(name, field, owner, single, type);
				return type == typeof(GameObject) ? child : child.GetComponent(type) ?? child.AddComponent(type);
			}
			// Assets with a parameterless constructor, such as Material or AudioClip, come out
			// blank and named after the field; TextAsset has none, so such fields stay null.
			if (typeof(Object).IsAssignableFrom(type) && type.GetConstructor(System.Type.EmptyTypes) != null)
			{
				var asset = (Object)System.Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			return null;
		}

		public static bool IsPage(string name)
		{
			// A name starting with btn never counts, so btnShopPlane is no page though it ends in
			// Plane, while shopPlane, hotTips and signin are.
			return !name.StartsWith("btn") && (name.EndsWith("Page") || name.EndsWith("Plane") || name.EndsWith("Tips")
				|| name == "signin" || name == "goodComment" || name == "setting");
		}

		// Pages and panels begin hidden, but for the start page; buttons hold a Button and its Image.
		static GameObject Child(string name, string field, GameObject owner, bool single, System.Type type)
		{
			// The holds table overrides the field's type: a GameObject field named levelPage gets
			// a child carrying LevelManager, which Obj adds to scripts.
			GameObject child = Obj(name, owner, holds.TryGetValue(field, out System.Type held) ? held : type);
			if (field == "levelBtns")
			{
				Obj("img_cup", child, typeof(Image));
				Obj("text_timer", child, typeof(Text));
			}
			// A field named btn-something gets a Button even when its type is another component.
			if (field.StartsWith("btn") && child.GetComponent<Button>() == null) child.AddComponent<Button>();
			if (child.GetComponent<Button>() != null) child.AddComponent<Image>();
			// Only single fields are hidden, so array elements stay shown whatever their names.
			if (single && IsPage(field) && field != "startPage") child.SetActive(false);
			return child;
		}
	}
}
