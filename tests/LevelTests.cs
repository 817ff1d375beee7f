/*
 * Checks each level after Play.Level has loaded it with random seed 1 and stepped one frame: the
 * title and mid screens, the city built for Main, the island of End, and the fall that reloads or
 * moves on. Each test drives the scene with Host.Play strings, then reads objects, the fade
 * material and Engine.events. Play.Level clears Engine.events after loading, so only the test's
 * own events remain.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Theory]
	[InlineData("Title", "load Main")]
	[InlineData("Mid", "load End")]
	public void TitleIgnoresAnEarlyClickThenFadesOutAndLoads(string level, string load)
	{
		var master = Play.Level(level);
		// The first click must do nothing, with no event and no fade. Once Screen.lockCursor is
		// cleared, a click starts the fade, loads the level named in the data, and locks and hides
		// the cursor again.
		Host.Play("click");
		Host.Play("2");
		Assert.Empty(Engine.events);
		Assert.False(master.fadeRenderer.enabled);
		Screen.lockCursor = false;
		Host.Play("click");
		Host.Play("1.3");
		Assert.Equal(new[] { load }, Engine.events);
		// An alpha of at least 1 shows that the fade had finished when the load was recorded.
		Assert.True(master.fadeMaterial.GetFloat("_Alpha") >= 1);
		Assert.True(Screen.lockCursor && !Screen.showCursor);
	}

	[Fact]
	public void MainSplitsTheListsBuildsTheCityPlacesThePlayerAndFadesIn()
	{
		var master = Play.Level("Main");
		Assert.Equal(5, master.spokenArray.Length);
		Assert.Equal(6, master.nameArray.Length);
		// A negative z is what MonsterTests.Shown reads as hidden text.
		Assert.Equal(-2, master.textObj.transform.localPosition.z);
		var buildings = Play.Named("Building");
		Assert.NotEmpty(buildings);
		foreach (var building in buildings)
		{
			var p = building.transform.position;
			// Buildings sit on a 3 by 3 grid, 30 apart on x and z. Each has 16 to 24 Corner
			// children, which is four to six rings of four.
			Assert.Contains(p.x, new[] { -45f, -15f, 15f });
			Assert.Contains(p.z, new[] { -45f, -15f, 15f });
			Assert.Same(master.city.transform, building.transform.parent);
			Assert.InRange(Play.Named("Corner").Count(c => c.transform.parent == building.transform), 16, 24);
		}
		Assert.InRange(master.player.transform.position.y, 1.2f, 1.25f);
		Host.Play("1.1");
		Assert.False(master.fadeRenderer.enabled);
		Assert.InRange(AudioListener.volume, 0.9f, 1);
	}

	[Fact]
	public void WithoutGroundTaggedTerrainThePlayerKeepsItsPlace()
	{
		var master = Play.Level("Main", m => Play.Named("Terrain")[0].tag = "Untagged");
		Assert.InRange(master.player.transform.position.y, 59, 60);
	}

	[Theory]
	[InlineData(0f, 9)]
	[InlineData(1f, 0)]
	public void CityFillsItsGridByEmptyChance(float emptyChance, int buildings)
	{
		// An emptyChance of 0 fills all nine cells and 1 leaves none.
		Play.Level("Main", m => m.city.emptyChance = emptyChance);
		Assert.Equal(buildings, Play.Named("Building").Count);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BuildingStacksTurnedCornersWithRampsFromDoorsFloorsMonstersAndAGlobe(bool noMonster)
	{
		Play.Level("Main", m =>
		{
			m.city.gridSize = new Vector2(1, 1);
			m.city.emptyChance = 0;
			m.city.buildingPrefab.GetComponent<BuildingGenerate>().noMonster = noMonster;
		});
		var building = Play.Named("Building").Single().transform;
		var corners = Play.Named("Corner").Where(c => c.transform.parent == building).ToList();
		// This is the height of the highest ring: 20 corners make 5 rings, giving 20.
		var top = (corners.Count / 4 - 1) * 5f;
		Assert.InRange(corners.Count, 16, 24);
		for (var i = 0; i < corners.Count; i++)
		{
			// Corner i is on storey i / 4, 5 high, turned i % 4 quarter turns; for example i = 6
			// gives y 5 and yaw 180.
			Assert.Equal(i / 4 * 5f, corners[i].transform.position.y);
			Assert.True(Play.Along(Quaternion.Euler(-90, i % 4 * 90, 0) * Vector3.up, corners[i].transform.rotation * Vector3.up));
		}
		var doors = corners.Where(c => c.transform.FindChild("DoorPos"));
		// Each door corner adds one ramp per storey below it, so a door at y 10 counts 2.
		Assert.Equal(doors.Sum(c => (int)c.transform.position.y / 5), Play.Named("Ramp").Count(r => r.transform.parent == building));
		Assert.All(Play.Named("Floor"), f => Assert.True(f.transform.position.y == top || f.transform.position.y >= 20));
		// The globe sits 15 above the top ring; noMonster removes every monster in the building's
		// column, not just the top one.
		Assert.Equal(top + 15, Play.Named("Globe").Single().transform.position.y);
		var monsters = Play.Named("Monster").Where(m => m.transform.position.x == building.position.x);
		Assert.Equal(!noMonster, monsters.Any(m => m.transform.position.y == top));
		Assert.Equal(noMonster, !monsters.Any());
	}

	[Fact]
	public void EndRaisesAnIslandInsideARingAndThePlayerLandsOnIt()
	{
		var master = Play.Level("End");
		var terrain = Play.Find<Terrain>();
		var heights = terrain.terrainData.heights;
		Assert.Equal(new Vector3(-60, -60, -60), terrain.transform.position);
		Assert.Equal(new Vector3(120, 100, 120), terrain.terrainData.size);
		// The corner samples are at index 64 and the centre is 32, so the height rises in the
		// middle and falls to zero at the edges.
		Assert.Equal(0, heights[0, 0] + heights[64, 0] + heights[0, 64] + heights[64, 64]);
		Assert.InRange(heights[32, 32], 0.6f, 1);
		var cubes = Play.Named("Cube");
		Assert.InRange(cubes.Count, 12, 13);
		// The cubes form a ring at a distance of 40 from the origin.
		Assert.All(cubes, c => Assert.Equal(40, c.transform.position.magnitude, 3));
		Host.Play("3");
		Assert.True(master.cMotor.grounded);
		Assert.InRange(master.player.transform.position.y, 1, 41);
		Play.Level("End", m => Play.Find<CreatorScriptx>().terrainHeight = 50);
		// A terrain y of -60 for height 100 and -30 for height 50 both fit y = -0.6 ×
		// terrainHeight.
		Assert.Equal(-30, Play.Find<Terrain>().transform.position.y, 3);
	}

	[Theory]
	[InlineData("", "load Main")]
	[InlineData("s 1.5", "load Mid")]
	public void AFallBelowMinus50FadesOutOnceAndReloadsOrAfterTheGateLoadsMid(string walk, string load)
	{
		var master = Play.Level("Main");
		// Walking back with "s 1.5" passes the gate, so the same fall loads Mid instead of
		// reloading Main. A single load event shows the fade-out fires only once.
		Host.Play(walk);
		master.player.transform.position = new Vector3(0, -51, 0);
		Host.Play("0.5");
		Assert.InRange(master.fadeMaterial.GetFloat("_Alpha"), 0.4f, 0.6f);
		Host.Play("0.7");
		Assert.Equal(new[] { load }, Engine.events.Where(e => e.StartsWith("load")));
	}
}
