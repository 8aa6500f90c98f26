using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host started afresh, as the README's start command does, with what it prints.</summary>
public class Play : IDisposable
{
	public readonly StringWriter output = new StringWriter();
	public readonly string prefs;
	readonly bool ownPrefs;

	public Play(HostOptions options = null, string prefsFile = null)
	{
		Engine.Reset();
		Engine.output = output;
		options = options ?? new HostOptions();
		ownPrefs = prefsFile == null;
		prefs = options.prefs = prefsFile ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		Host.Start(options);
	}

	/// <summary>Typed commands, e.g. "click go", "wait 2".</summary>
	public Play Do(params string[] commands)
	{
		foreach (string c in commands) Host.Command(c);
		return this;
	}

	public string Show()
	{
		int from = output.ToString().Length;
		Host.Command("show");
		return output.ToString().Substring(from);
	}

	/// <summary>What show printed for the on-screen objects of that name, without the name.</summary>
	public static string[] Rows(string show, string name)
	{
		string head = "  " + name + ": ";
		return show.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith(head)).Select(l => l.Substring(head.Length)).ToArray();
	}

	public static T Get<T>() where T : Component
	{
		return Engine.sceneObjects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	public static ss_user User { get { return GameObject.Find("0_user").GetComponent<ss_user>(); } }

	/// <summary>A simulation prefab from data/, cloned and started as the main menu does.</summary>
	public static Simulation_Manager Simulation(string title)
	{
		Engine.Reset();
		GameObject prefab = null;
		Engine.BuildPrefabs(() => prefab = Prefabs.Simulation(Prefabs.Simulations().First(s => s.title == title)));
		Simulation_Manager sim = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<Simulation_Manager>();
		Engine.Frame();
		return sim;
	}

	public void Dispose()
	{
		Engine.output = Console.Out;
		if (ownPrefs) File.Delete(prefs);
		Assert.Empty(Engine.errors);
	}
}
