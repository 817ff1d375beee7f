using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	static string Shown(MasterControl master)
	{
		string first = master.textMesh1.text, second = master.textMesh2.text;
		if (master.textObj.transform.localPosition.z < 0)
			return "";
		if (first.StartsWith("I am "))
			return System.Text.RegularExpressions.Regex.IsMatch(first + "|" + second, "^I am [A-Z][a-z]+\\|[A-Za-z]+ of [A-Za-z ]+$") ? "I" : "?";
		Assert.NotEqual(first, second);
		// A secret needs both lines from secretsArray, while chatter only needs the first line in
		// spokenArray.
		return master.secretsArray.Contains(first) && master.secretsArray.Contains(second) ? "S" : master.spokenArray.Contains(first) ? "C" : "?";
	}

	static string Talk(MasterControl master)
	{
		var shown = "";
		Host.Play("");
		Host.Play("click");
		// The cap of five rounds ends the loop if the text never hides.
		for (var round = 0; round < 5 && Shown(master) != ""; round++)
		{
			Assert.False(master.cMotor.enabled);
			shown += Shown(master);
			Host.Play("1");
			Host.Play("click");
			Host.Play("0.2");
		}
		Assert.True(master.cMotor.enabled);
		return shown;
	}

	[Fact]
	public void AMonsterTalksOnlyWhenLookedAtIntroducesTellsSecretsAndChattersThenOnlyChatters()
	{
		var master = Play.Level("Main");
		var player = master.player.transform;
		Host.Play("w 0.6");
		// Facing sideways gives no talk at all. Facing the monster gives an introduction, one or
		// two secrets and a chatter, and after walking away and back only chatter remains.
		player.rotation = Quaternion.Euler(0, 90, 0);
		Assert.Equal("", Talk(master));
		player.rotation = Quaternion.identity;
		Assert.Matches("^IS{1,2}C$", Talk(master));
		Assert.Contains(Engine.events, e => e.StartsWith("sound babble"));
		Host.Play("s 1");
		Host.Play("w 1");
		Assert.Equal("C", Talk(master));
	}

	[Fact]
	public void ANewTalkRoundEndsTheLastRoundsBabble()
	{
		// Fixing both waits at 0.5 makes the babble timing exact, so a second babble within 0.5
		// would have to come from the ended round.
		Play.Level("Main", m => Play.Find<Talker>().minWait = Play.Find<Talker>().maxWait = 0.5f);
		Host.Play("w 0.6");
		Host.Play("");
		Host.Play("click");
		Host.Play("0.6");
		Host.Play("click");
		Engine.events.Clear();
		Host.Play("0.5");
		Assert.Single(Engine.events, e => e.StartsWith("sound babble"));
	}

	[Fact]
	public void MonsterBodiesTurnToThePlayerAndHeadsTiltToo()
	{
		Play.Level("Main");
		Host.Play("d 0.5");
		Host.Play("0.2");
		var camera = Camera.main.transform.position;
		var body = Play.Named("Monster").Single(m => m.transform.position == new Vector3(0, 0, 5)).transform;
		var head = body.Find("Head");
		var flat = camera - body.position;
		flat.y = 0;
		// The body turns only in yaw, so the direction is flattened. The head points straight at
		// the camera.
		Assert.True(Play.Along(flat, body.forward));
		Assert.True(Play.Along(camera - head.position, head.forward));
	}

	[Fact]
	public void CopiesGetTheirOwnColourAndPitchAndGlobesTurnFromARandomStart()
	{
		Play.Level("Main");
		var monsters = Play.Named("Monster").Select(m => m.GetComponent<MonsterColors>()).ToList();
		var colours = monsters.Select(m => m.myBody.GetComponent<MeshFilter>().mesh.colors).ToList();
		// Each mesh has a single colour, and no two monsters share a colour or a pitch.
		Assert.All(colours, c => Assert.Single(c.Distinct()));
		Assert.Equal(monsters.Count, colours.Select(c => c[0]).Distinct().Count());
		Assert.Equal(monsters.Count, monsters.Select(m => m.audio.pitch).Distinct().Count());
		Assert.All(monsters, m => Assert.InRange(m.audio.pitch, 0.8f, 1.2f));
		var globes = Play.Named("Globe").Select(g => g.transform).ToList();
		var starts = globes.Select(g => g.rotation).ToList();
		Assert.Equal(globes.Count, starts.Select(r => r * Vector3.forward).Distinct().Count());
		Host.Play("1");
		for (var i = 0; i < globes.Count; i++)
			Assert.True(Play.Along(starts[i] * Quaternion.Euler(0, 50, 0) * Vector3.forward, globes[i].forward));
	}
}
