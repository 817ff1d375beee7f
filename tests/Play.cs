// Shared set-up for the tests: the levels as the example host builds them, played with its input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>Loads a level with a fixed seed, lets a test change it, and steps its first frame.</summary>
	public static MasterControl Level(string level, Action<MasterControl> change = null)
	{
		UnityEngine.Random.seed = 1;
		Host.Start();
		Engine.Load(level);
		Engine.events.Clear();
		var master = Find<MasterControl>();
		if (change != null)
			change(master);
		Host.Play("");
		return master;
	}

	public static T Find<T>() { return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null); }
	public static List<GameObject> Named(string name) { return Engine.objects.Where(o => o.name == name).ToList(); }
	public static bool Along(Vector3 a, Vector3 b) { return Vector3.Dot(a.normalized, b.normalized) > 0.9999f; }
}
