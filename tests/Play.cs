// Shared set-up for the tests: the levels as the example host builds them, played with its input.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>Loads a level with a fixed seed and steps its first frame.</summary>
	public static MasterControl Level(string level, int seed = 1)
	{
		Random.seed = seed;
		Host.Start();
		Engine.Load(level);
		Host.Play("");
		return Find<MasterControl>();
	}

	public static T Find<T>() { return Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null); }
	public static List<GameObject> Named(string name) { return Engine.objects.Where(o => o.name == name).ToList(); }
}
