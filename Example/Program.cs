// The example host: builds a scene on the engine stand-in and plays it frame by frame, reading commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Returns 2 with usage when the scene name is missing or unknown, else 0 when input ends or a
	/// line reads quit; each other line is trimmed, and blank lines and lines starting with # are
	/// skipped.
	/// </summary>
	public static int Main(string[] args)
	{
		if (args.Length == 0 || !Scenes.Builders.ContainsKey(args[0]))
		{
			Console.WriteLine("usage: dotnet run --project Example -- SCENE [ARGS...]");
			Console.WriteLine("scenes: " + string.Join(", ", Scenes.Builders.Keys));
			return 2;
		}
		string prefs = Environment.GetEnvironmentVariable("PREFS_FILE");
		// An empty PREFS_FILE counts as unset; the path is set before the first scene is built.
		PlayerPrefs.FilePath = string.IsNullOrEmpty(prefs) ? "player.prefs" : prefs;
		Scenes.Start(args[0], args.Skip(1).ToArray());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			// Echoes each command so the output reads as a transcript.
			Console.WriteLine("> " + line);
			if (line == "quit")
				break;
			Run(line);
		}
		return 0;
	}

	static float F(string s)
	{
		// Invariant culture, so "1.5" parses the same under any locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void Run(string line)
	{
		// p[0] always exists here: Main only passes trimmed, non-empty lines.
		string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (p[0])
		{
		case "frames":
			// A bare "frames" steps one frame.
			EngineHost.Frames(p.Length > 1 ? int.Parse(p[1]) : 1);
			break;
		case "click":
			EngineHost.QueueClick(F(p[1]), F(p[2]));
			break;
		case "axis":
			Input.SetAxis(p[1], F(p[2]));
			break;
		case "button":
			// Any value other than "0" presses the button.
			Input.SetButton(p[1], p[2] != "0");
			break;
		case "text":
			// Keeps everything after "text ", inner spaces included; "text" alone queues an empty
			// string.
			EngineHost.QueueText(line.Length > 5 ? line.Substring(5) : "");
			break;
		case "gui":
			foreach (GUI.DrawItem item in GUI.DrawList)
				Console.WriteLine("  " + item);
			break;
		case "objects":
			foreach (GameObject go in EngineHost.AllObjects())
				Console.WriteLine("  " + Describe(go));
			break;
		case "prefs":
			foreach (var pair in PlayerPrefs.AllKeys())
				Console.WriteLine("  " + pair.Key + " = " + pair.Value.Replace("\n", " "));
			break;
		case "load":
			Scenes.Start(p[1], p.Skip(2).ToArray());
			break;
		default:
			Console.WriteLine("unknown command: " + p[0]);
			break;
		}
	}

	public static string Describe(GameObject go)
	{
		StringBuilder sb = new StringBuilder();
		Transform t = go.transform;
		string path = go.name;
		// Prepends each ancestor's name, e.g. "Root/Arm/Hand" for Hand under Arm under Root.
		for (Transform up = t.parent; up != null; up = up.parent)
			path = up.name + "/" + path;
		sb.Append(path).Append(" [").Append(go.tag).Append("] ").Append(go.activeInHierarchy ? "active" : "inactive");
		sb.Append(" at ").Append(t.position).Append(" :");
		// Transform is skipped; an Animation lists its enabled states, for example "(walk)".
		foreach (Component c in go.GetComponents(typeof(Component)))
		{
			if (c is Transform)
				continue;
			sb.Append(' ').Append(c.GetType().Name);
			if (c is Animation)
			{
				List<string> playing = new List<string>();
				foreach (AnimationState state in (Animation)c)
					if (state.enabled)
						playing.Add(state.name);
				sb.Append('(').Append(string.Join(", ", playing)).Append(')');
			}
			else if (c is ParticleEmitter)
				sb.Append(((ParticleEmitter)c).emit ? "(emitting)" : "(stopped)");
			else if (c is Behaviour && !((Behaviour)c).enabled)
				sb.Append("(disabled)");
		}
		return sb.ToString();
	}
}
