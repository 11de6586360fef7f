/*
 * Turns input into swipe directions and a smoothed tilt value. In the editor it uses keyboard
 * axes; on devices it uses touches and the accelerometer. SetNewInput and ResetInput keep
 * RealInput for the current frame. CurrentInput reports a swipe only on the frame it first
 * appears, and LastInputType with LastInputTime lets IsInput accept a recent swipe within a grace
 * period. Tilt samples lie between -1 and 1, and CurrentTilt averages the latest 15 of them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class InputController : MonoBehaviour
{
	public enum InputType
    {
		SwipeUp = 0,
		SwipeDown = 1,
		SwipeRight = 2,
		SwipeLeft = 3,
		None = 4
    }

	class InputTouch
	{
		public int fingerId;
		public Vector2 startPosition;
		public Touch touch;
		
		/// <summary>
		/// Each read also refreshes the stored touch snapshot through the out parameter.
		/// UpdateTouches reads this before checking touch.phase, so the phase it checks is current.
		/// </summary>
		public bool IsTouchExists
		{
			get
			{
				return GetTouchById(fingerId, out touch);
			}
		}
		
		public override string ToString()
		{
			return string.Format("St:{0} Cur:{1} Ph: {2} {3}", startPosition, touch.position, touch.phase, IsTouchExists);
		}
	}
	
	
	public static InputController Instance;
	
	private const float TiltMax = 30.0f;
	private const float SwipeReverseCoefficient = 42.0f;
	private const int tiltApproximationRate = 15;
	
	private static int SwipeDelta;
	
	private List<float> tilts;
	private InputType prevInput;

	private static bool GetTouchById(int id, out Touch touch)
	{
		foreach (var current in Input.touches)
		{
			if (current.fingerId == id)
			{
				touch = current;
				return true;
			}
		}
		// A default Touch is returned when no active touch has that finger id.
		touch = new Touch();
		return false;
	}
		
	void Awake()
	{
		Instance = this;
    }

    void Start()
    {
		// Swipe threshold in pixels: a 1260-pixel-tall screen gives 1260 / 42 = 30.
		SwipeDelta = Mathf.RoundToInt(Screen.height / SwipeReverseCoefficient);
		
		Touches = new List<InputTouch>();
		LastInputType = InputType.None;
		LastInputTime = 0.0f;

		RealInput = InputType.None;
		CurrentInput = InputType.None;
		CurrentInputTime = 0.0f;
		
		tilts = new List<float>();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            UpdateInput();
        }
        else
        {
            UpdateTouches();
            UpdateAcceleration();
        }

		// Remembered after the frame's input is processed, so SetNewInput on the next frame
		// compares against this frame's RealInput. A key held in the editor gives the same
		// RealInput every frame, so CurrentInput is set only on the first frame.
		prevInput = RealInput;
		
		if (RealInput == InputType.None)
		{
			CurrentInput = InputType.None;
		}
	}
	
	public float CurrentTilt
	{
		get
		{
			if (tilts == null)
			{
				return 0.0f;
			}
			if (tilts.Count == 0)
			{
				return 0.0f;
			}
			float res = 0.0f;
			// Mean of the stored samples: 0.5, 1 and 0 give 0.5.
			foreach (float tilt in tilts)
			{
				res+=tilt;
			}
			return res / tilts.Count;
		}
	}
	
	public InputType RealInput { get; private set; }

	public InputType CurrentInput { get; private set; }
	
	private float CurrentInputTime { get; set; }
	
	private InputType LastInputType { get; set; }
	
	private float LastInputTime { get; set; }
	
	private List<InputTouch> Touches { get; set; }
	
	private void UpdateTouches()
	{
	
		// Clears RealInput at the start of each frame, so it is None unless a swipe is recognised
		// in this frame.
		ResetInput();
		
		foreach (var touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				Touches.Add(new InputTouch()
				{
					fingerId = touch.fingerId,
					startPosition = touch.position
				});
			}
		}
		
		var removeTouches = new List<InputTouch>();
		foreach (var touch in Touches)
		{
			if (!touch.IsTouchExists)
			{
				removeTouches.Add(touch);
			}
			else if (touch.touch.phase == TouchPhase.Moved || touch.touch.phase == TouchPhase.Ended)
			{
				// A touch that produced a swipe is dropped, so one touch yields at most one swipe.
				if (EvaluateTouch(touch))
				{
					removeTouches.Add(touch);
				}
			}
		}

		foreach (var touch in removeTouches)
		{
			Touches.Remove(touch);
		}
	}
	
	private bool EvaluateTouch(InputTouch touch)
	{
		var deltaX = touch.touch.position.x - touch.startPosition.x;
		var deltaY = touch.touch.position.y - touch.startPosition.y;

		// The dominant axis decides the direction, and ties go to horizontal. A move must exceed
		// SwipeDelta; otherwise the touch stays tracked until it ends.
		if (Mathf.Abs(deltaX) >= Mathf.Abs(deltaY))
		{
			if (deltaX > SwipeDelta)
			{
				SetNewInput(InputType.SwipeRight);
				return true;
			}
			if (deltaX < -SwipeDelta)
			{
				SetNewInput(InputType.SwipeLeft);	
				return true;
			}
		}
		else
		{
			if (deltaY > SwipeDelta)
			{
				SetNewInput(InputType.SwipeUp);
				return true;
			}
			if (deltaY < -SwipeDelta)
			{
				SetNewInput(InputType.SwipeDown);	
				return true;
			}
		}
		ResetInput();

		if (touch.touch.phase == TouchPhase.Ended)
		{
			return true;
		}
		return false;
	}

	private void UpdateGyro()
	{
		
		
		var shake = Input.gyro.rotationRate.z;

		if (shake > TiltMax)
		{
			shake = TiltMax;
		}
		if (shake < -TiltMax)
		{
			shake = -TiltMax;
		}
		AddTilt(shake /TiltMax);
	}
	
	private void AddTilt(float tilt)
	{
		tilts.Add(tilt);
		// Keeps only the 15 most recent samples, dropping the oldest first.
		while (tilts.Count > tiltApproximationRate)
		{
			tilts.RemoveAt(0);
		}
	}
	
	private void UpdateAcceleration()
	{
		float shake = 0.0f;
		
		if (Application.platform == RuntimePlatform.Android)
		{
			// Android uses the negated y axis and iPhone the x axis; other platforms add a zero
			// sample.
			shake = -Input.acceleration.y;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)  
		{
			shake = Input.acceleration.x;
		}
		
		// Scaled to degrees, clamped to 30 and normalised: a reading of 0.2 gives 18 and then 0.6,
		// while 0.5 gives 45, is clamped to 30 and becomes 1.
		float tiltAngle = shake*90;

		if (tiltAngle > TiltMax)
		{
			tiltAngle = TiltMax;
		}
		if (tiltAngle < -TiltMax)
		{
			tiltAngle = -TiltMax;
		}
		AddTilt(tiltAngle/TiltMax);
	}
	
	private void SetNewInput(InputType inputType)
	{
		// The previous input and its time are saved before being overwritten, which feeds the
		// grace window in IsInput.
		LastInputType = RealInput;
		LastInputTime = CurrentInputTime;
			
		RealInput = inputType;
		CurrentInputTime = Time.time;

		if (RealInput == prevInput)
		{
			CurrentInput = InputType.None;
		}
		else
		{
			CurrentInput = RealInput;
		}
	}
	
	private void ResetInput()
	{
		// Only a real swipe is recorded as the last input, so a None frame never erases it.
		if (RealInput != InputType.None)
		{
			LastInputType = RealInput;
			LastInputTime = CurrentInputTime;
		}
		
		RealInput = InputType.None;
	}
	
	private void UpdateInput()
	{
		var horInput = Input.GetAxisRaw("Horizontal");
		var vertInput = Input.GetAxisRaw("Vertical");
		var tiltInput = Input.GetAxis("Tilting");

		AddTilt(tiltInput);

		// Horizontal axes win over vertical ones when both are held.
		if (horInput > 0)
		{
			SetNewInput(InputType.SwipeRight);
			return;
		}
		if (horInput < 0)
		{
			SetNewInput(InputType.SwipeLeft);
			return;
		}
		if (vertInput > 0)
		{
			SetNewInput(InputType.SwipeUp);
			return;
		}
		if (vertInput < 0)
		{
			SetNewInput(InputType.SwipeDown);
			return;
		}
		ResetInput();
    }

	
	public bool IsInput(InputType inputType)
    {
		return IsInput(inputType, 0);
    }
	
	/// <summary>
	/// True for this frame's new swipe, or when the last swipe matched and happened at most the
	/// given number of seconds ago. With 0, only a swipe at the same Time.time matches.
	/// </summary>
	public bool IsInput(InputType inputType, float time)
    {
		return  CurrentInput == inputType ||
				(LastInputType == inputType && (Time.time - LastInputTime <= time));
    }
	
	public bool IsTouchHandled
	{
		// False when no touch ended or was cancelled this frame. Otherwise it checks the first
		// such touch and is true when no tracked touch shares its finger id.
		get
		{
			var endedTouches = Input.touches.Where(touch => 
				touch.phase == TouchPhase.Canceled || 
				touch.phase == TouchPhase.Ended
			).ToList();
			
			if (!endedTouches.Any())
			{
				return false;
			}

			var endedTouch = endedTouches.First();

			return Touches.All(touch => endedTouch.fingerId != touch.fingerId);
		}
	}
}
