/*
 * Each test clears the shared StaticVariables flags, builds a fresh Example, feeds it Step lines,
 * and then checks the horse's position, heading and clip, the knob, and isHorseMoving. xUnit makes
 * a new instance for each test, so this constructor runs before every one.
 */
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so the tests run in turn.
public class JoystickTests
{
	Example scene;

	public JoystickTests()
	{
		// The flags are static and outlast a test, so they must be reset before the scene is
		// built.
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
		SmoothFollowOld follow = scene.camera.GetComponent<SmoothFollowOld>();
		follow.angle_offsetX = 5;
		scene.Step("mouse 80 60 down");
		Assert.Equal(90, scene.horse.transform.localEulerAngles.y);
		Assert.Equal(0, follow.angle_offsetX);
		// At heading 90, Translate turns a backward move of 10 × 0.02 = 0.2 into x, which gives
		// -0.2.
		Assert.Equal(-0.2f, Horse.x, 4);	// back: the knob stood at its origin
		scene.Step("mouse 120 100");
		Vector3 before = Horse;
		scene.Step("mouse 120 100");
		// Pixel (120, 100) is (0.15, 0.167) of the screen, a (0.05, 0.067) drag of length 0.083
		// from the knob's origin. Clamped to length 0.05, it becomes (0.03, 0.04), which leaves
		// the knob at (0.13, 0.14).
		Assert.Equal(0.13f, Knob.x, 4);
		Assert.Equal(0.14f, Knob.y, 4);
		Assert.Equal(0.5f * 1.5f * 0.02f, Vector3.Distance(before, Horse), 4);
		// Each of the two drag frames turns the horse by 0.45 degrees.
		Assert.Equal(90 + 0.45f + 0.45f, scene.horse.transform.localEulerAngles.y, 3);
		Assert.True(Playing("run") && StaticVariables.isHorseMoving);
	}

	[Fact]
	public void PressOutsideDoesNothing()
	{
		scene.Step("mouse 500 500 down");
		Assert.Equal(new Vector3(), Horse);
		Assert.False(Playing("run") || StaticVariables.isHorseMoving);
	}

	[Fact]
	public void ReleaseResetsKnobAndIdles()
	{
		scene.Step("mouse 120 100 down");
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
		// This point lies off the texture, yet the drag still moves the knob, clamped to y 0.15.
		scene.Step("touch 1 80 300 Moved");	// off the texture
		Assert.Equal(0.15f, Knob.y, 4);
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
		// A forward move at speed factor 1 covers 0.5 × 1 × 0.02 along z.
		Assert.Equal(0.5f * 1f * 0.02f, Horse.z, 4);
		Assert.True(StaticVariables.isHorseMoving);
	}

	// speed on the second frame dragged to the point
	float SpeedAt(string to)
	{
		scene.Step("mouse 80 60 down");
		scene.Step(to);
		Vector3 before = Horse;
		scene.Step(to);
		return Vector3.Distance(before, Horse) / 0.02f;
	}

	[Fact]
	public void SpeedByDragDistance()
	{
		Assert.Equal(0.5f * 0.5f, SpeedAt("mouse 80 78"), 3);
		Assert.Equal(0.5f * 1.5f, SpeedAt("mouse 80 300"), 3);
		Assert.Equal(0.15f, Knob.y, 4);	// clamped to maxJoyDelta
		// Raising the cap to 0.1 lets a 54-pixel drag (0.09 of the height) reach speed factor 3.
		scene.joystick.GetComponent<PlayerJoyStickMouse>().maxJoyDelta = 0.1f;
		Assert.Equal(0.5f * 3f, SpeedAt("mouse 80 114"), 3);
	}

	[Fact]
	public void BackwardIgnoresSpeedAndStillTurns()
	{
		scene.joystick.GetComponent<PlayerJoyStickMouse>().playerSpeed = 7;
		scene.Step("mouse 120 60 down");
		// The backward move is 10 × 0.02 = 0.2 whatever playerSpeed is set to.
		Assert.Equal(-10 * 0.02f, Horse.z, 4);
		Assert.Equal(0.05f * 0.5f * 10, scene.horse.transform.localEulerAngles.y, 4);
	}

	[Fact]
	public void PressAlignsOncePerPressUnlessNoSideRotate()
	{
		SmoothFollowOld follow = scene.camera.GetComponent<SmoothFollowOld>();
		scene.camera.transform.localEulerAngles = new Vector3(0, 90, 0);
		scene.Step("mouse 80 60 down");
		scene.camera.transform.localEulerAngles = new Vector3(0, 45, 0);
		follow.angle_offsetX = 5;
		scene.Step("mouse 80 60 down");
		// A second press without a release leaves the heading and offset alone. After the release,
		// NoSideRotate keeps them as well, so the heading stays 90 and the offset stays 5.
		scene.Step("mouse 80 60 up");
		StaticVariables.NoSideRotate = true;
		scene.Step("mouse 80 60 down");
		Assert.Equal(5, follow.angle_offsetX);
		Assert.Equal(90, scene.horse.transform.localEulerAngles.y);
	}

	[Fact]
	public void FlagsKeepClipAndPlace()
	{
		// With both flags set, the jump clip and the horse's place survive both a press and a
		// release.
		scene.horse.GetComponent<Animation>().Play("jump");
		StaticVariables.isHorseAnimatingJumporRearUp = StaticVariables.isStandAnimRunning = true;
		scene.Step("mouse 120 100 down");
		Assert.Equal(new Vector3(), Horse);
		Assert.False(StaticVariables.isHorseMoving);
		scene.Step("mouse 120 100 up");
		Assert.True(Playing("jump"));
	}

	[Fact]
	public void OnlyTheJoystickTouchDrivesAndReleases()
	{
		scene.Step("touch 1 80 60 Began");
		Vector3 held = Horse;
		// Touches by other fingers, away from the texture, leave the horse in place and the run
		// clip playing.
		scene.Step("touch 2 400 400 Ended");
		scene.Step("touch 3 400 400 Began");
		Assert.Equal(held, Horse);
		Assert.True(Playing("run"));
	}

	[Fact]
	public void ManyReleasesKeepIdleIndexInRange()
	{
		// Six releases in a row must still end on idle1.
		for (int i = 0; i < 6; i++)
			scene.Step("mouse 80 60 up");
		Assert.True(Playing("idle1"));
	}
}
