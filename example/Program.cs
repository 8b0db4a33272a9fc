/*
 * Runs the game without a screen: each console line becomes one command, and each command is
 * followed by fixed 0.02-second engine frames. Boot resets the engine, opens the saves, registers
 * the two scene builders and loads "Menu". Run dispatches on the first word. Lookups go through
 * Find, which needs an active object, and typed arguments go through Convert.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It loads the scene "Menu" and turns typed commands into
/// messages (button presses and the level's calls), triggers and time.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Seconds per engine frame; "wait" also divides by it to turn seconds into a frame count.
	/// </summary>
	public const float FRAME = 0.02f;

	static void Main()
	{
		Boot("playerprefs.txt");
		string line;
		// The loop ends when the game asks to quit or when input runs out.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			// With piped input the command is echoed, so the output reads as a transcript.
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			// A failing command prints only its message, and the loop goes on with the next line.
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}

	/// <summary>
	/// Starts afresh with the saves in prefsPath (none: in memory only) and loads "Menu".
	/// </summary>
	public static void Boot(string prefsPath)
	{
		Engine.Reset();
		PlayerPrefs.Open(prefsPath);
		Engine.RegisterScene("Menu", Scenes.Menu);
		Engine.RegisterScene("CastleEnvironment", Scenes.CastleEnvironment);
		Application.LoadLevel("Menu");
		Engine.Frame(FRAME);
		Engine.Frame(FRAME);
	}

	/// <summary>
	/// Runs one command, then at least one frame.
	/// </summary>
	public static void Run(string line)
	{
		// The line is split into at most three words, so the third keeps its spaces: "Title
		// setText Hello world" gives words[2] = "Hello world".
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words[0] == "wait")
		{
			// "wait 0.1" gives 5 frames: 4 from this loop, which starts at 1, and the last from
			// the end of Run.
			int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME);
			for (int i = 1; i < frames; i++)
				Engine.Frame(FRAME);
		}
		else if (words[0] == "show")
		{
			// With a name, only that object's tree is printed; without one, every root's tree is
			// printed.
			foreach (GameObject go in words.Length > 1 ? new[] { Find(words[1]) } : Engine.Roots())
				Show(go, "");
		}
		else if (words[0] == "touch")
		{
			// Each object gets OnTriggerEnter with the other's collider, so both sides react as in
			// a real collision.
			GameObject a = Find(words[1]), b = Find(words[2]);
			a.SendMessage("OnTriggerEnter", b.collider, SendMessageOptions.DontRequireReceiver);
			b.SendMessage("OnTriggerEnter", a.collider, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			GameObject go = Find(words[0]);
			object value = null;
			// The method is looked up only among the object's own components, not its children's.
			// The first public or private method with that name and one parameter gives the type
			// to convert the argument to.
			MethodInfo handler = go.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == go).SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				.FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == 1);
			if (handler != null && words.Length > 2)
				value = Convert(words[2], handler.GetParameters()[0].ParameterType);
			// Without a third word, or without a matching method, the message goes out with null.
			go.SendMessage(words[1], value);
		}
		Engine.Frame(FRAME);
	}

	static GameObject Find(string name)
	{
		// GameObject.Find skips inactive objects, hence the wording of the error.
		GameObject go = GameObject.Find(name);
		if (go == null)
			throw new ArgumentException("no active object named " + name);
		return go;
	}

	/// <summary>
	/// Object and Transform arguments are looked up by name, and enums are parsed by member name.
	/// Other types use the invariant culture, so "1.5" always reads with a dot.
	/// </summary>
	static object Convert(string text, Type type)
	{
		if (type == typeof(GameObject))
			return Find(text);
		if (type == typeof(Transform))
			return Find(text).transform;
		if (type.IsEnum)
			return Enum.Parse(type, text);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints one line per object, indented two spaces per level, and adds a TextMesh's text in
	/// quotes. Inactive children and their subtrees are left out.
	/// </summary>
	static void Show(GameObject go, string indent)
	{
		TextMesh text = go.GetComponent<TextMesh>();
		Console.WriteLine(indent + go.name + " " + go.transform.localPosition + (text != null ? " \"" + text.text + "\"" : ""));
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf)
				Show(child.gameObject, indent + "  ");
	}
}
