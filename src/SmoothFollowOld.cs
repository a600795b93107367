using UnityEngine;

// The camera's follow script; the joystick zeroes its offset.
public class SmoothFollowOld : MonoBehaviour
{
	public float angle_offsetX;
}
