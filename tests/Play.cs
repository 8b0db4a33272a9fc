using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the start program does, on a fresh process state and the given saves.
/// </summary>
static class Play
{
	static StringWriter output;
	static FieldInfo[] constants = Array.FindAll(typeof(Constants).GetFields(), f => !f.IsLiteral);
	static object[] firstConstants = Array.ConvertAll(constants, f => f.GetValue(null));

	public static string Output { get { return output.ToString(); } }

	/// <summary>Starts afresh on the menu; saves are "key=value" pairs.</summary>
	public static void Start(params string[] saves)
	{
		output = new StringWriter();
		Console.SetOut(output);
		foreach (Type type in new[] { typeof(MoPubManager), typeof(MoPubAndroid), typeof(AdManager) })
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
				if (!f.IsLiteral)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		for (int i = 0; i < constants.Length; i++)
			constants[i].SetValue(null, firstConstants[i]);
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, Array.ConvertAll(saves, s => s.Replace('=', '\t')));
		Commands.Boot(file);
	}

	/// <summary>Starts on a first launch and plays into CastleEnvironment, Escape level 1.</summary>
	public static void Castle(params string[] saves)
	{
		Start(saves);
		Run("MainMenu OnPlayButtonPressed", "wait 3");
	}

	public static void Run(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Run(line);
		Assert.DoesNotContain("[exception]", Output);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<TextMesh>(name).text;
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.localPosition;
	}
}
