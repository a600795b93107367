// Does Unity's part for the joystick: builds the scene, sends Start, then a frame for each input line.
using System;
using System.Linq;
using UnityEngine;

public class Example
{
	public GameObject horse, camera, joystick;

	public Example()
	{
		// At 800 by 600, the knob's 0.1 screen fraction is pixel (80, 60), and the 128-pixel inset
		// spans x 16 to 144 and y -4 to 124, so a press at (500, 500) misses.
		Screen.width = 800;
		Screen.height = 600;
		Time.deltaTime = 0.02f;
		horse = new GameObject { tag = "Player" };
		horse.AddComponent<Animation>();
		horse.AddComponent<CharacterController>();
		new GameObject { tag = "Pivot" };
		camera = new GameObject();
		camera.AddComponent<SmoothFollowOld>();
		joystick = new GameObject();
		joystick.transform.position = new Vector3(0.1f, 0.1f, 0);
		joystick.AddComponent<GUITexture>().pixelInset = new Rect { x = -64, y = -64, width = 128, height = 128 };
		joystick.AddComponent<PlayerJoyStickMouse>().MainCamera = camera.transform;
		// Start is sent only after MainCamera is set, because SendMessage invokes it at once on
		// each joystick component.
		joystick.SendMessage("Start");
	}

	// one frame: "mouse X Y [down|up]" or "touch ID X Y PHASE"; returns what the frame left
	public string Step(string line)
	{
		// An empty line leaves w empty, so w[0] throws.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		bool touch = w[0] == "touch";
		Application.platform = touch ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		// Enum.Parse is case-sensitive here, so the phase must spell a TouchPhase member exactly.
		// Mouse lines clear the touches.
		Input.touches = touch ? new[] { new Touch { fingerId = int.Parse(w[1]), position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), 0), phase = Enum.Parse<TouchPhase>(w[4]) } } : new Touch[0];
		if (!touch)
			Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
		// A line with neither word is a held or hover frame.
		Input.buttonDown = w.Contains("down");
		Input.buttonUp = w.Contains("up");
		joystick.SendMessage("Update");
		// Any other clip, such as jump, leaves clip null.
		string clip = new[] { "idle1", "run", "runF" }.FirstOrDefault(horse.GetComponent<Animation>().IsPlaying);
		return $"horse {horse.transform.position} heading {horse.transform.localEulerAngles.y:F2} knob {joystick.transform.position} clip {clip} moving {StaticVariables.isHorseMoving}";
	}

	static void Main()
	{
		Example scene = new Example();
		for (string line; (line = Console.ReadLine()) != null;)
			Console.WriteLine(scene.Step(line));
	}
}
