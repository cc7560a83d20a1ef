// The example host's scene builders: each creates the objects a scene's scripts look up, with their inspector values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// Every static method of Scenes marked [Scene] builds the scene of its name; scene groups live in their own partial files.
	public static readonly Dictionary<string, Action> Builders = typeof(Scenes)
		.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
		.Where(m => m.IsDefined(typeof(SceneAttribute), false))
		.ToDictionary(m => m.Name, m => (Action)Delegate.CreateDelegate(typeof(Action), m));

	// Arguments given after the scene name (e.g. which arena); builders read them.
	public static string[] Args = new string[0];

	// A fresh engine with the named scene built; later Application.LoadLevel calls come back through SceneBuilder.
	public static void Start(string name, params string[] args)
	{
		Args = args;
		EngineHost.Reset();
		EngineHost.SceneBuilder = Build;
		EngineHost.LoadScene(name);
		// Scenes the game loads later get no arguments.
		Args = new string[0];
	}

	static void Build(string name)
	{
		Action builder;
		if (Builders.TryGetValue(name, out builder))
			builder();
		else
			Debug.Log("[Host] no scene named " + name + " in the example");
	}

	public static string Arg(int index, string fallback)
	{
		return Args.Length > index ? Args[index] : fallback;
	}

	public static GameObject Make(string name, string tag = null, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent;
		return go;
	}

	// A blank placeholder texture named after the art it stands for.
	public static Texture2D BlankTexture(string name, int width = 64, int height = 64)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
}
