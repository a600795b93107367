using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour
{
	public Transform player;                   // for setting horse in player parent
	public Transform MainCamera;			// for ray vector
	public GameObject Pivot;

	public float playerSpeed = 0.5f;			// used fior speed multiplier
	private float speed = 1.0f;				// used for animations switch
	public float maxJoyDelta = 0.05f;			// max distance of joystick movement

	public bool isMovingBackWard;			// stop all animations while it is playing
	public string Anims;					// name of animations
	public string Anim2;					// name of animations
	private Vector3 joystickOrigionalpos;		// origional position of joystick
	private Vector3 joyDelta;				// joystick delta used in horse rotation
	private Transform joyTrans;				// joystick transform
	private bool isJoyStickTouched;			// joystick touch
	private bool isonetimeonly;				// one time check
	private float distanceSpeed;			// disatnce used for animations
	private int animIndex = 3;				// index for animation (idle)
	private string[] AnimationClipsIdle;	// animation clips idle (idle animations)
	private string[] AnimationClipsWalk;	// animation clips walk (back animations)
	private string[] AnimationClipsWalk2;	// animation clips walk (back animations)
	private Vector3 TouchPosition;
	private CharacterController controller;
	private int fingerId = -1;
	private AudioScript mAudioScript;

	void Start()
	{
		Pivot = GameObject.FindWithTag("Pivot");
		joyTrans = transform;								// assigned transform of joystick
		joystickOrigionalpos = transform.position;			// joystick origional position
		AnimationClipsIdle = new []{"idle1", "idle1", "idle1", "idle1", "idle1", "idle1"};		// idle animations
		AnimationClipsWalk = new []{"runF", "runF", "runF"};	// three back animations
		AnimationClipsWalk2 = new []{"run", "run", "run"};	// three back animations
	}

	void Update()
	{
		player = GameObject.FindWithTag("Player").transform;
		controller = player.GetComponent<CharacterController>();

		if(!StaticVariables.isSwim)
		{
			AnimationClipsWalk = new[]{"idle1", "idle1", "idle1"};	// three back animations
		}
		else
		{
			AnimationClipsWalk = new[]{"run", "run", "run"};	// three back animations
		}


		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			// Cleared every frame; the first touch that hits the texture, or the held finger, wins and
			// its fingerId is kept for release.
			isJoyStickTouched = false;
				
			for (int i = 0; i < Input.touchCount; i++) 
			{
				if (GetComponent<GUITexture>() != null)  
				{
					if ((GetComponent<GUITexture>().HitTest(Input.GetTouch(i).position) || Input.GetTouch(i).fingerId == fingerId) && !isJoyStickTouched) 
					{
						TouchPosition = Input.GetTouch(i).position;
						
						isJoyStickTouched = true;
						
						fingerId = Input.GetTouch(i).fingerId;
					}
				}

				if (Input.GetTouch(i).phase == TouchPhase.Ended) 
				{
					if (Input.GetTouch(i).fingerId == fingerId) 
					{
						isJoyStickTouched = false;

						joyTrans.position = joystickOrigionalpos;

						// -1 so no later touch matches.
						fingerId = -1;

						StaticVariables.isHorseMoving = false;

						runIdleAnim();
					}
				}
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			if (GetComponent<GUITexture>() != null && GetComponent<GUITexture>().HitTest(Input.mousePosition))
			{
				isJoyStickTouched = true;

				// Aligns player and camera yaw only once per press; mouse-up resets isonetimeonly.
				if(!isonetimeonly && !StaticVariables.NoSideRotate)
				{
					isonetimeonly = true;
					
					player.localEulerAngles = new Vector3(0, MainCamera.localEulerAngles.y, 0);
					MainCamera.localEulerAngles = new Vector3(0, player.localEulerAngles.y, 0);
					MainCamera.GetComponent<SmoothFollowOld>().angle_offsetX = 0;
				}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			isJoyStickTouched = false;
			isonetimeonly = false;
			joyTrans.position = joystickOrigionalpos;

			StaticVariables.isHorseMoving = false;

			// run idle animation
			runIdleAnim();
		}
		
		if(isJoyStickTouched)
		{
			joyTrans.position = moveJoyStick();

			moveHorseWithRotation();
		}

	}
	
	private Vector3 moveJoyStick()
	{
		float x = Input.mousePosition.x/Screen.width;
		float y = Input.mousePosition.y/Screen.height;

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			x = TouchPosition.x / Screen.width;
			y = TouchPosition.y / Screen.height;
		}

		// Offset from the origin is in screen fractions, clamped to maxJoyDelta. With origin (0.1,
		// 0.1), the mouse at (0.2, 0.1) and maxJoyDelta 0.05, the knob sits at (0.15, 0.1) and
		// distanceSpeed is 0.05.
		Vector3 movePosition = Vector3.ClampMagnitude(new Vector3(x - joystickOrigionalpos.x, y - joystickOrigionalpos.y, 0), maxJoyDelta) + joystickOrigionalpos;
		// Horizontal drag goes into z, which alone drives turning; vertical drag is negated into
		// x.
		joyDelta = new Vector3(-(movePosition.y - joystickOrigionalpos.y), 0, movePosition.x - joystickOrigionalpos.x);
		distanceSpeed = Vector3.Distance(movePosition, joystickOrigionalpos);

		if(movePosition.y < 0.11)
		{
			isMovingBackWard = true;
		}
		else
		{
			isMovingBackWard = false;
		}

		// trot run animation
		if (distanceSpeed < 0.040f || isMovingBackWard)
		{
			// walk
			speed = 0.5f;
			runWalkAnimBack(0);
			print("0.5");
		}
		else if(distanceSpeed >= 0.040f && distanceSpeed <= 0.070f)
		{
			// walk
			speed = 1.5f;
			runWalkAnimBack(1);
			print("1.5");
		}
		else if(distanceSpeed > 0.070f)
		{
			// fast run
			speed = 3f;
			runWalkAnimBack(0);
		}


		return movePosition;
	}

	public void runIdleAnim()
	{
		if(!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			player.GetComponent<Animation>().Play(AnimationClipsIdle[animIndex]);
			// Cycles 3, 4, 5, 1, 2, so index 0 is never reached again.
			animIndex ++;

			if(animIndex > 5)
			{
				animIndex = 1;

			}
		}
	}

	public void runWalkAnim(int clipIndex)
	{
		if(!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			print("forward");
			player.GetComponent<Animation>().Play(AnimationClipsWalk[clipIndex]);
		}
	}

	public void runWalkAnimBack(int clipIndex)
	{
		if(!StaticVariables.isHorseAnimatingJumporRearUp)
		{
			print("back");
			// The stopped clip depends on isSwim, since Update rebuilds AnimationClipsWalk every
			// frame.
			player.GetComponent<Animation>().Stop(AnimationClipsWalk[clipIndex]);

			player.GetComponent<Animation>().Play(AnimationClipsWalk2[clipIndex]);

		}
	}

	public void moveHorseWithRotation()
	{
		if(!StaticVariables.isStandAnimRunning)
		{
			// Turn in degrees per frame, not scaled by deltaTime. Drag z 0.05 at speed 1.5 turns
			// 0.75 degrees a frame.
			player.Rotate(player.up * joyDelta.z * speed * 10);

			if(isMovingBackWard)
			{
				print("backward");
				// Backward speed is a fixed 10 units per second, ignoring playerSpeed and speed.
				player.Translate(Vector3.forward * Time.deltaTime * -10);
			}
			else
			{
				player.Translate(Vector3.forward * Time.deltaTime * playerSpeed * speed);
			}

			StaticVariables.isHorseMoving = true;
		}
	}
}
