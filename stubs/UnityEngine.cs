// A plain stand-in for the Unity engine, not Unity: only the members that the joystick script and
// the example call. The host (example/) sets Input, Application, Screen and Time each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) => (a + b * -1).magnitude;
		public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
		public override string ToString() => $"({x:F3}, {y:F3}, {z:F3})";
	}

	public struct Rect
	{
		public float x, y, width, height;
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Console.WriteLine(message);
	}

	// Turns about the vertical axis only, all that this game's code does.
	public class Transform : Component
	{
		public Vector3 position, localEulerAngles;
		public Vector3 up => new Vector3(0, 1, 0);

		public void Rotate(Vector3 eulers)
		{
			localEulerAngles.y = ((localEulerAngles.y + eulers.y) % 360 + 360) % 360;
		}

		// moves along the object's own heading
		public void Translate(Vector3 t)
		{
			double a = localEulerAngles.y * Math.PI / 180;
			position = position + new Vector3((float)(t.x * Math.Cos(a) + t.z * Math.Sin(a)), t.y, (float)(t.z * Math.Cos(a) - t.x * Math.Sin(a)));
		}
	}

	public class GameObject
	{
		static List<GameObject> all = new List<GameObject>();
		List<Component> components = new List<Component>();
		public string tag;
		public Transform transform;

		public GameObject()
		{
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		// the newest object with that tag
		public static GameObject FindWithTag(string tag) => all.LastOrDefault(o => o.tag == tag);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// calls the method of that name, private ones too, on each component that has it
		public void SendMessage(string name)
		{
			foreach (Component c in components)
				c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
		}
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;

		// a point (pixels) in the rectangle at the transform's position (screen fraction) plus the inset
		public bool HitTest(Vector3 p)
		{
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return p.x >= x && p.x < x + pixelInset.width && p.y >= y && p.y < y + pixelInset.height;
		}
	}

	public class Animation : Component
	{
		string playing;
		public void Play(string clip) => playing = clip;
		public void Stop(string clip) => playing = playing == clip ? null : playing;
		public bool IsPlaying(string clip) => playing == clip;
	}

	public class CharacterController : Component
	{
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector3 position;	// a Vector2 in Unity
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;	// left button, this frame
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
		public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		public static float deltaTime;
	}
}
