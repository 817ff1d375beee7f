using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void MainBuildsTheCityAndStandsThePlayerOnTheTerrain()
	{
		var master = Play.Level("Main");
		var buildings = Play.Named("Building");
		Assert.NotEmpty(buildings);
		foreach (var building in buildings)
		{
			var p = building.transform.position;
			Assert.Contains(p.x, new[] { -45f, -15f, 15f });
			Assert.Contains(p.z, new[] { -45f, -15f, 15f });
			Assert.Same(master.city.transform, building.transform.parent);
			Assert.InRange(Play.Named("Corner").Count(c => c.transform.parent == building.transform), 16, 24);
		}
		Assert.InRange(master.player.transform.position.y, 1.2f, 1.25f);
	}
}
