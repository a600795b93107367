using UnityEngine;
using Xunit;

// One class: the engine's state is static, so the tests run in turn.
public class JoystickTests
{
	Example scene;

	public JoystickTests()
	{
		StaticVariables.isSwim = StaticVariables.NoSideRotate = StaticVariables.isHorseMoving = false;
		StaticVariables.isHorseAnimatingJumporRearUp = StaticVariables.isStandAnimRunning = false;
		scene = new Example();
	}

	Vector3 Horse => scene.horse.transform.position;
	Vector3 Knob => scene.joystick.transform.position;
	bool Playing(string clip) => scene.horse.GetComponent<Animation>().IsPlaying(clip);

	[Fact]
	public void MouseDriveAlignsTurnsAndMoves()
	{
		scene.camera.transform.localEulerAngles = new Vector3(0, 90, 0);
		scene.camera.GetComponent<SmoothFollowOld>().angle_offsetX = 5;
		scene.Step("mouse 80 60 down");
		Assert.Equal(90, scene.horse.transform.localEulerAngles.y);
		Assert.Equal(0, scene.camera.GetComponent<SmoothFollowOld>().angle_offsetX);
		Assert.Equal(-0.2f, Horse.x, 4);	// back along the heading: knob stood at its origin
		scene.Step("mouse 120 100");
		Vector3 before = Horse;
		scene.Step("mouse 120 100");
		Assert.Equal(0.13f, Knob.x, 4);
		Assert.Equal(0.14f, Knob.y, 4);
		Assert.Equal(0.5f * 1.5f * 0.02f, Vector3.Distance(before, Horse), 4);
		Assert.Equal(90 + 0.15f + 0.45f, scene.horse.transform.localEulerAngles.y, 3);
		Assert.True(Playing("run") && StaticVariables.isHorseMoving);
	}

	[Fact]
	public void PressOutsideDoesNothing()
	{
		scene.Step("mouse 500 500 down");
		scene.Step("mouse 510 510");
		Assert.Equal(new Vector3(), Horse);
		Assert.False(Playing("run") || StaticVariables.isHorseMoving);
	}

	[Fact]
	public void ReleaseResetsKnobAndIdles()
	{
		scene.Step("mouse 80 60 down");
		scene.Step("mouse 120 100");
		scene.Step("mouse 120 100 up");
		Assert.Equal(0.1f, Knob.y, 4);
		Assert.True(Playing("idle1"));
		Assert.False(StaticVariables.isHorseMoving);
	}

	[Fact]
	public void TouchDrivesAndItsEndReleases()
	{
		scene.Step("touch 1 80 60 Began");
		scene.Step("touch 1 100 80 Moved");
		Vector3 before = Horse;
		scene.Step("touch 1 100 80 Moved");
		Assert.Equal(0.125f, Knob.x, 4);
		Assert.True(Horse.z > before.z && Playing("run"));
		scene.Step("touch 1 100 80 Ended");
		Assert.Equal(0.1f, Knob.x, 4);
		Assert.True(Playing("idle1"));
	}

	[Fact]
	public void CallsForOtherScripts()
	{
		PlayerJoyStickMouse stick = scene.joystick.GetComponent<PlayerJoyStickMouse>();
		StaticVariables.isSwim = true;
		scene.Step("mouse 500 500");
		stick.runWalkAnim(0);
		Assert.True(Playing("run"));
		StaticVariables.isSwim = false;
		scene.Step("mouse 500 500");
		stick.runWalkAnim(0);
		Assert.True(Playing("idle1"));
		stick.runWalkAnimBack(1);
		Assert.True(Playing("run"));
		stick.runIdleAnim();
		Assert.True(Playing("idle1"));
		stick.moveHorseWithRotation();
		Assert.Equal(0.5f * 1f * 0.02f, Horse.z, 4);
		Assert.True(StaticVariables.isHorseMoving);
	}
}
