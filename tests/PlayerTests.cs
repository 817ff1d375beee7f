/*
 * Tests the player controls: walking and jumping, input shaping, running, keys, head bob with
 * footsteps, mouse look, and camera set-up. Each test loads Main through Play.Level and steps it
 * with Host.Play strings or direct Engine.Step calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void PlayerWalksTurnedByItsRotationAndJumps()
	{
		var player = Play.Level("Main").player.transform;
		Host.Play("w 1");
		// The walk goes along the player's facing: along z at first, and along x after a yaw of
		// 90. The jump rises above 1.5 and lands back at 1.
		Assert.InRange(player.position.z, 5.5f, 6.1f);
		player.rotation = Quaternion.Euler(0, 90, 0);
		Host.Play("w 1");
		Assert.InRange(player.position.x, 5.5f, 6.1f);
		Host.Play("space");
		Host.Play("0.2");
		Assert.True(player.position.y > 1.5f);
		Host.Play("2");
		Assert.Equal(1, player.position.y, 3);
	}

	[Theory]
	[InlineData(0f, 0.5f, 0.25f)]
	[InlineData(1f, 1f, 1f)]
	public void InputIsShapedAndCappedAtOne(float horizontal, float vertical, float length)
	{
		var master = Play.Level("Main");
		Input.axes["Horizontal"] = horizontal;
		Input.axes["Vertical"] = vertical;
		Engine.Step(Host.Frame);
		// An input of length 0.5 comes out as 0.25, which fits squaring the length. (1, 1), about
		// 1.41 long, is capped at 1.
		Assert.Equal(length, master.cMotor.inputMoveDirection.magnitude, 4);
	}

	[Fact]
	public void ShiftRunsReleaseWalksAndKeysQuitShootAndLockTheCursor()
	{
		var master = Play.Level("Main");
		var movement = master.cMotor.movement;
		// Speeds are rounded to three places so that they compare equal to the literals.
		System.Func<IEnumerable<double>> speeds = () => new[] { movement.maxForwardSpeed, movement.maxSidewaysSpeed, movement.maxBackwardsSpeed }.Select(s => System.Math.Round(s, 3));
		Host.Play("shift");
		// Holding shift doubles every speed (6, 4.5, 4.8 become 12, 9, 9.6) and raises bobbing
		// from 8 to 12.
		Assert.Equal(new[] { 12, 9, 9.6 }, speeds());
		Assert.Equal(12, master.bob.bobbingSpeed);
		Host.Play("");
		Assert.Equal(new[] { 6, 4.5, 4.8 }, speeds());
		Assert.Equal(8, master.bob.bobbingSpeed);
		Screen.lockCursor = false;
		Screen.showCursor = true;
		Host.Play("click r esc");
		// A single frame gives quit and then a screenshot named by Time.time at scale 3, and the
		// click relocks the cursor.
		Assert.Equal(new[] { "quit", "screenshot " + Time.time + ".png x3" }, Engine.events);
		Assert.True(Screen.lockCursor && !Screen.showCursor);
	}

	[Fact]
	public void HeadBobsAndSwaysWithFootstepsWhileWalkingOnTheGround()
	{
		var master = Play.Level("Main");
		var camera = master.bob.transform;
		// The player first settles onto the ground before events are cleared.
		Host.Play("0.5");
		Engine.events.Clear();
		var heights = new List<float>();
		var rolls = new List<float>();
		for (var frame = 0; frame < 30; frame++)
		{
			Host.Play("w");
			heights.Add(camera.localPosition.y);
			rolls.Add(camera.localEulerAngles.z);
		}
		// While walking, the camera peaks 0.04 to 0.05 above its rest of 0.8, rolls, and plays two
		// steps. It returns to 0.8 on stopping, and in the air it plays no new steps.
		Assert.InRange(heights.Max(), 0.84f, 0.85f);
		Assert.Contains(rolls, r => r != 0);
		Assert.Equal(2, Engine.events.Count(e => e.StartsWith("sound step")));
		Host.Play("");
		Assert.Equal(0.8f, camera.localPosition.y);
		master.player.transform.position = new Vector3(0, 100, 0);
		Host.Play("w 1");
		Assert.Equal(2, Engine.events.Count(e => e.StartsWith("sound step")));
	}

	[Theory]
	[InlineData(MouseLook.RotationAxes.MouseY, 0)]
	[InlineData(MouseLook.RotationAxes.MouseXAndY, 15)]
	public void MouseLookSmoothsOverThreeFramesAndClampsThePitch(MouseLook.RotationAxes cameraAxes, float cameraYaw)
	{
		var master = Play.Level("Main", m =>
		{
			m.camLook.axes = cameraAxes;
			m.player.AddComponent<Rigidbody>();
		});
		var camera = master.camLook.transform;
		Host.Play("mx=3");
		// Yaw keeps rising from 15 to 20 on the next empty frame because smoothing still holds the
		// earlier input. The camera adds its own 15 only when it also reads X.
		Assert.Equal(15, master.player.transform.localEulerAngles.y, 3);
		Assert.Equal(cameraYaw, camera.localEulerAngles.y, 3);
		Host.Play("");
		Assert.Equal(20, master.player.transform.localEulerAngles.y, 3);
		Host.Play("my=3 1");
		// The pitch of 300 is -60, where it is clamped. The added Rigidbody shows that its
		// rotation is frozen.
		Assert.Equal(300, camera.localEulerAngles.x, 2);
		Assert.True(master.player.GetComponent<Rigidbody>().freezeRotation);
	}

	[Fact]
	public void CamerasCullPerLayerRenderDepthAndSkyCamerasFollowTheMainCamera()
	{
		GameObject second = null;
		Play.Level("Main", m =>
		{
			Camera.main.fieldOfView = 75;
			second = new GameObject("Second Sky");
			second.AddComponent<Camera>();
			second.AddComponent<SkyCamera>();
		});
		var main = Camera.main;
		// Layer 8 is culled at 150, and both sky cameras copy the main camera's field of view of
		// 75 and its facing.
		Assert.Equal(150, main.layerCullDistances[8]);
		Assert.Equal(0, main.eventMask);
		Assert.Equal(DepthTextureMode.Depth, main.depthTextureMode);
		Host.Play("mx=3 my=3 0.5");
		foreach (var sky in new[] { Play.Find<SkyCam>().camera, second.GetComponent<Camera>() })
		{
			Assert.Equal(75, sky.fieldOfView);
			Assert.True(Play.Along(main.transform.forward, sky.transform.forward));
		}
	}
}
