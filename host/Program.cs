/*
 * The start, standing in for the engine's player: builds LoadingScene, then reads commands from
 * standard input, one a line, until `quit`, the end of input, or the game quits. The commands are
 * those of shared/DESIGN.md ("host/: the start"); each but `wait` and `show` runs one frame after it,
 * and more while the SDK's answers are due.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Program
	{
		public static void Main()
		{
			Start();
			string line;
			while (!World.QuitRequested && (line = Console.ReadLine()) != null && Run(line)) { }
		}

		public static void Start()
		{
			Scenes.Register();
			World.LoadSceneNow("LoadingScene");
		}

		// Runs one command; false once the run should end.
		public static bool Run(string line)
		{
			string[] words = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			string arg = words.Length > 1 ? words[1] : null;
			try
			{
				switch (words[0])
				{
					case "quit": return false;
					case "wait": World.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture)); return !World.QuitRequested;
					case "show": Show(); return true;
					case "click": Click(arg); break;
					case "type": Type(arg, words.Length > 2 ? words[2] : ""); break;
					case "hold": Input.Press(new Vector3(arg == "left" ? Screen.width / 4f : Screen.width * 3f / 4f, Screen.height / 2f, 0f)); break;
					case "release": Input.Release(); break;
					case "swipe": Swipe(arg == "right"); break;
					case "key": if (arg == "escape") Input.PressKey(KeyCode.Escape); break;
					case "hit": Hit(arg); break;
					case "background": World.SendToAll("OnApplicationPause", true); break;
					case "foreground": World.SendToAll("OnApplicationPause", false); break;
					default: Send(words); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException)
			{
				Console.WriteLine(line + ": " + e.Message);
				return true;
			}
			Settle();
			return !World.QuitRequested;
		}

		static void Settle()
		{
			World.RunFrame();
			for (int n = 0; n < 10 && World.HasPendingAnswers && !World.QuitRequested; n++) World.RunFrame();
		}

		// An active object by its name, or by its name in any case.
		static GameObject Named(string name)
		{
			GameObject go = GameObject.Find(name) ?? World.FindActive(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase));
			if (go == null) Console.WriteLine("no active object named " + name);
			return go;
		}

		// What a button wired in the scene does: METHOD sent to OBJECT, ARG in the parameter's type.
		static void Send(string[] words)
		{
			GameObject go = Named(words[0]);
			if (go == null || words.Length < 2) return;
			if (words.Length > 2) go.SendMessage(words[1], words[2]);
			else go.SendMessage(words[1]);
		}

		static void Click(string name)
		{
			Button button = Named(name)?.GetComponent<Button>();
			if (button == null) return;
			if (button.interactable) button.onClick.Invoke();
			else Console.WriteLine(name + " can't be pressed");
		}

		static void Type(string name, string text)
		{
			InputField field = Named(name)?.GetComponent<InputField>();
			if (field == null) return;
			field.isFocused = true;
			World.RunFrame();
			field.text = text;
			field.isFocused = false;
		}

		static void Swipe(bool toRight)
		{
			float from = Screen.width * (toRight ? 0.2f : 0.8f), to = Screen.width * (toRight ? 0.8f : 0.2f);
			Input.SetTouch(TouchPhase.Began, new Vector2(from, Screen.height / 2f));
			World.RunFrame();
			Input.SetTouch(TouchPhase.Ended, new Vector2(to, Screen.height / 2f));
		}

		// The car touches the first active object with the tag: a trigger, or else a collision.
		static void Hit(string tag)
		{
			GameObject target = GameObject.FindGameObjectWithTag(tag), car = GameObject.Find("Player");
			if (target == null || car == null)
			{
				Console.WriteLine("nothing to hit: " + tag);
				return;
			}
			var collider = (Collider)target.GetComponent(typeof(Collider));
			if (collider != null && collider.isTrigger) car.SendMessage("OnTriggerEnter", collider);
			else car.SendMessage("OnCollisionEnter", new Collision(collider));
		}

		// Each active page, and each active object with a Text or a Button, indented by depth; then, in
		// PlayScene, the car and its mesh, the camera's size, the sea's heights and the floor's texture.
		static void Show()
		{
			Console.WriteLine("--- " + World.ActiveScene);
			foreach (GameObject root in World.Roots.ToArray()) Show(root, 0);
			GameObject car = GameObject.Find("Player");
			if (car == null) return;
			Console.WriteLine("car at " + car.transform.position + " heading " + Mathf.RoundToInt(car.transform.eulerAngles.y)
				+ " mesh " + car.GetComponent<Player>().car.GetComponent<MeshFilter>().mesh.name);
			Console.WriteLine("camera size " + Number(GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize));
			float[] heights = GameObject.Find("Sea").GetComponent<MeshFilter>().mesh.vertices.Select(v => v.y).ToArray();
			Console.WriteLine("sea heights " + Number(heights.Min()) + " to " + Number(heights.Max()));
			Console.WriteLine("floor texture " + GameObject.Find("Map").GetComponent<Map>().mat_floor.mainTexture?.name);
		}

		static string Number(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

		static void Show(GameObject go, int depth)
		{
			if (!go.activeSelf) return;
			Text text = go.GetComponent<Text>();
			Button button = go.GetComponent<Button>();
			if (button != null || text != null && text.text != "" || Scenes.IsPage(go.name))
				Console.WriteLine(new string(' ', depth * 2) + go.name + (text != null ? ": " + text.text.Replace("\n", " ") : "")
					+ (button == null ? "" : button.interactable ? " [button]" : " [button, locked]"));
			for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
		}
	}
}
