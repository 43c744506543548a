/*
 * Turns horizontal swipes by the first finger into a sideways slide of the objects tagged
 * "CenterMovingUi", switching RootGame's CenterState between SkillBuilding and Combat. Awake
 * stores the singleton, screen width and top-bar-based positions and finds the tagged objects, and
 * Start collects their RectTransforms. The first LateUpdate lays the objects out and records
 * initial and last positions, which Location later restores. Swipe sets Type and then Direction,
 * whose setter shifts every object by one screen width and starts a cooldown that Update ends.
 * Touches beginning during combat are also counted for tap trophies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwipeDetector : BaseBehaviour
{
	#region Nested Classes
	public enum EDirection
	{
		ToLeft,
		ToRight
	}

	public enum ELocation
	{
		Initial,
		Last
	}

	public enum EState
	{
		Enabled,
		Disabled
	}

	public enum EType
	{
		Translation,
		Teleport
	}
	#endregion

	#region Public Static Properties
	public static int TapsPerSecond { get; set; }

	public static SwipeDetector Instance => mInstance;

	public EState State
	{
		get => mState;
		set
		{
			// Disabling stores the current Location in LastLocation first; while disabled, Swipe
			// returns without moving anything.
			if (value == EState.Disabled)
				LastLocation = Location;

			mState = value;
		}
	}

	public EDirection Direction
	{
		get => mDirection;

		set
		{
			// save current state & position
			if (value == EDirection.ToLeft)
			{
				// Before the shift, the object about to come into view is placed one screen width
				// beside the visible one. With screenWidth 1080 and object 0 at x 540 in
				// SkillBuilding, object 1 goes to 1620. After the loop subtracts 1080 from each,
				// object 0 sits at -540 and object 1 at 540, and the state is Combat.
				if (RootGame.Instance.CenterState == RootGame.ECenterState.SkillBuilding)
				{
					centerMovingRectTrans[1].position = new Vector2(centerMovingRectTrans[0].position.x + screenWidth, centerMovingRectTrans[1].position.y);
					RootGame.Instance.CenterState = RootGame.ECenterState.Combat;
				}
				else if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
				{
					centerMovingRectTrans[0].position = new Vector2(centerMovingRectTrans[1].position.x + screenWidth, centerMovingRectTrans[0].position.y);
					RootGame.Instance.CenterState = RootGame.ECenterState.SkillBuilding;
				}

				for (int i = 0; i < centerMovingRectTrans.Count; i++)
				{
					targetPos = new Vector2(centerMovingRectTrans[i].position.x - screenWidth, centerMovingRectTrans[i].position.y);
					if (Type == EType.Translation)
						centerMovingRectTrans[i].positionTo(0.25f, targetPos);
					else
						centerMovingRectTrans[i].position = targetPos;

					// The target is stored, not the current tweened position, so restoring
					// Location.Last during a slide jumps to where the slide ends.
					centerMoveLastPositions[i] = new Vector2(targetPos.x, targetPos.y);
				}
			}
			else if (value == EDirection.ToRight)
			{
				if (RootGame.Instance.CenterState == RootGame.ECenterState.SkillBuilding)
				{
					centerMovingRectTrans[1].position = new Vector2(centerMovingRectTrans[0].position.x - screenWidth, centerMovingRectTrans[1].position.y);
					RootGame.Instance.CenterState = RootGame.ECenterState.Combat;
				}
				else if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat)
				{
					centerMovingRectTrans[0].position = new Vector2(centerMovingRectTrans[1].position.x - screenWidth, centerMovingRectTrans[0].position.y);
					RootGame.Instance.CenterState = RootGame.ECenterState.SkillBuilding;
				}

				for (int i = 0; i < centerMovingRectTrans.Count; i++)
				{
					targetPos = new Vector2(centerMovingRectTrans[i].position.x + screenWidth, centerMovingRectTrans[i].position.y);

					// An object whose flag is false stays where it is, yet its last position is
					// recorded as if it had moved. This class only ever sets the flags to true,
					// which it does after every swipe. The array has three entries.
					if (isCanChangePositions[i])
					{
						if (Type == EType.Translation)
							centerMovingRectTrans[i].positionTo(0.25f, targetPos);
						else
							centerMovingRectTrans[i].position = targetPos;

						centerMoveLastPositions[i] = new Vector2(targetPos.x, targetPos.y);
					}
					else
						centerMoveLastPositions[i] = targetPos;
				}
			}

			for (int i = 0; i < isCanChangePositions.Length; i++)
				isCanChangePositions[i] = true;

			LastState = RootGame.Instance.CenterState;

			// Update restores swipePermission once swipeTimer falls below -0.25. A Translation
			// swipe therefore waits just over 0.25 s, the tween length, and a Teleport swipe just
			// over 0.5 s. Only the touch and keyboard handlers check the flag; Swipe itself does
			// not.
			swipePermission = false;
			if (Type == EType.Translation)
				swipeTimer = 0f;
			else if (Type == EType.Teleport)
				swipeTimer = 0.25f;

			mDirection = value;
		}
	}

	public ELocation Location
	{
		get => mLocation;
		set
		{
			// back to the original state & position
			if (value == ELocation.Initial)
			{
				RootGame.Instance.CenterState = InitState;

				for (int i = 0; i < centerMovingRectTrans.Count; i++)
					centerMovingRectTrans[i].position = centerMoveInitPositions[i];
			}
			// last saved state & position
			if (value == ELocation.Last)
			{
				RootGame.Instance.CenterState = LastState;

				for (int i = 0; i < centerMovingRectTrans.Count; i++)
					centerMovingRectTrans[i].position = centerMoveLastPositions[i];
			}

			mLocation = value;
		}
	}

	public ELocation LastLocation
	{
		get => mLastLocation;
		set => mLastLocation = value;
	}

	public int TapTimes
	{
		get => RootBase.GP.Statistics.TapTimes;
		// Writes the saved tap count and checks tap-count trophies against the new total.
		set
		{
			RootBase.GP.Statistics.TapTimes = value;
			RootGame.TrophiesTtManager.CheckTrophiesTtEarned(value, TrophyTT.EType.TapTimes);
		}
	}
	#endregion

	public override void Awake()
	{
		base.Awake();

		mInstance = this;

		rectTransform = gameObject.GetComponent<RectTransform>();
		topBarGoRectTransform = RootGame.Instance.topBarGo.GetComponent<RectTransform>();
		topBarLayoutElement = topBarGoRectTransform.GetComponent<LayoutElement>();
		// newPos keeps the top bar's x and takes this derived y, and SetLocation moves this object
		// there. posCenter and posRight lie one and two screen widths left of posLeft.
		yPos = (topBarGoRectTransform.position.y - topBarLayoutElement.minWidth) * Screen.width * 0.285f;
		newPos = new Vector2(topBarGoRectTransform.position.x, yPos);

		// static positions (left, center & right)
		posLeft = newPos;
		screenWidth = Screen.width;
		posCenter = new Vector2(topBarGoRectTransform.position.x - screenWidth, yPos);
		posRight = new Vector2(topBarGoRectTransform.position.x - (screenWidth * 2), yPos);

		// prepare for changing between skill building & combat
		centerMovingGos = gameObject.FindAllInTreeWithTag("CenterMovingUi");
		centerMovingRectTrans = new List<RectTransform>();
		centerMoveInitPositions = new List<Vector2>();
		centerMoveLastPositions = new List<Vector2>();

		// for the motion function
		Go.defaultEaseType = GoEaseType.BackInOut;
	}
	
	public override void Start()
	{
		base.Start();

		// Filled in Start, after every Awake, so LateUpdate can index the list; its order matches
		// centerMovingGos.
		for (int i = 0; i < centerMovingGos.Length; i++)
			centerMovingRectTrans.Add(centerMovingGos[i].GetComponent<RectTransform>());
	}

	public override void Update()
	{
		base.Update();

		if (RootGame.Instance.State == global::EState.Game || RootGame.Instance.State == global::EState.ThophyNotification)
		{
			if (RootGame.Instance.skillBuilding.State == SkillBuilding.EState.Skilles)
				HandleTouchInput();
		}

		if (swipeTimer < -0.25f)
			swipePermission = true;

		swipeTimer -= Time.deltaTime;
	}

	public override void LateUpdate()
	{
		base.LateUpdate();

		// Runs only on the first LateUpdate. It places object 1 one screen width left of object 0,
		// records each object's position as both initial and last layout, and sets SkillBuilding
		// as InitState.
		if (!isCenterLocationWasChanged)
		{
			centerMovingRectTrans[1].position = new Vector2(centerMovingRectTrans[0].position.x - screenWidth, centerMovingRectTrans[1].position.y);
			isCenterLocationWasChanged = true;
			for (int i = 0; i < centerMovingGos.Length; i++)
			{
				centerMoveInitPositions.Add(centerMovingRectTrans[i].position);
				centerMoveLastPositions.Add(centerMovingRectTrans[i].position);
			}

			InitState = RootGame.ECenterState.SkillBuilding;
		}
	}

	#region Custom Functions
	void HandleTouchInput()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);

			// Only fingerId 0 counts, and only between 20% and 80% of screen height. A swipe whose
			// touch ends outside that band never reaches the Ended branch.
			if (touch.fingerId > 0 || !IsTouchPositionValid(touch.position))
				return;

			// A Moved phase marks the touch as a swipe only after 0.05 s from its start, so jitter
			// at the very start of a tap is ignored.
			if (touch.phase == TouchPhase.Began)
			{
				touchStartPosition = touch.position;
				touchBeganTime = Time.time;

				// count taps per second for the trophy
				if (RootGame.Instance.CenterState == RootGame.ECenterState.Combat && Tutorial.IsHeroAttackEnabled)
				{
					TapsPerSecond++;
					TapTimes++;
				}
			}
			else if (touch.phase == TouchPhase.Moved && Time.time > (touchBeganTime + 0.05f))
				hasMoved = true;
			else if (Input.touchCount == 1 && touch.phase == TouchPhase.Ended && swipePermission && hasMoved)
			{
				// A swipe needs at least as much horizontal as vertical travel and more than 75 px
				// sideways. From (100,500) to (300,560) the delta is (200,60), so it passes and,
				// since the finger moved right, gives ToRight.
				Vector2 delta = new Vector2(Mathf.Abs(touch.position.x - touchStartPosition.x), Mathf.Abs(touch.position.y - touchStartPosition.y));

				if (delta.x < delta.y)
					return;

				if (delta.x > minSwipeDistX)
				{
					bool left = (touch.position.x - touchStartPosition.x) < 0;

					if (left)
						Swipe(EDirection.ToLeft, EType.Translation);
					else
						Swipe(EDirection.ToRight, EType.Translation);
				}

				hasMoved = false;
			}
		}
	}

	/// <summary>
	/// Arrow keys mirror finger direction: LeftArrow gives ToRight, which adds a screen width and
	/// brings the object on the left into view.
	/// </summary>
	void HandleKeyboardInput()
	{
		if (swipePermission)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
				Swipe(EDirection.ToRight, EType.Translation);
			else if (Input.GetKeyDown(KeyCode.RightArrow))
				Swipe(EDirection.ToLeft, EType.Translation);
		}
	}

	private bool IsTouchPositionValid(Vector2 position)
	{
		// Touch y counts from the bottom; with a 1920 px tall screen, y must lie strictly between
		// 384 and 1536.
		return (position.y < Screen.height * 0.8f && position.y > Screen.height * 0.2f);
	}

	/// <summary>
	/// Type is set before Direction because the Direction setter reads it to choose between a tween
	/// and an instant move, and to set the cooldown.
	/// </summary>
	public void Swipe(EDirection direction, EType type)
	{
		// no swiping ability in tutorial chapter
		if (!Tutorial.IsSwipeEnabled)
			return;
		if (State == EState.Disabled)
			return;

		Type = type;
		Direction = direction;
		RootGame.Instance.Notify(EMessage.Swipe, null, null);

		AudioHandler.Instance.PlaySound(ESoundType.Swipe);
	}

	/// <summary>
	/// Restores the center objects' layout and moves this object back to newPos, computed from the
	/// top bar in Awake.
	/// </summary>
	public void SetLocation(ELocation loc)
	{
		Location = loc;
		rectTransform.position = newPos;
	}
	#endregion

	#region Private Variables
	private EState mState;
	public EType Type;
	private EDirection mDirection;
	private ELocation mLocation;
	private ELocation mLastLocation;
	private static SwipeDetector mInstance;

	// public positions
	private readonly float minSwipeDistX = 75;
	private float minSwipeDistY;
	private Vector2 touchStartPosition;
	public Vector2 posLeft;
	public Vector2 posCenter;
	public Vector2 posRight;
	public Vector2 newPos;
	private List<UnityEngine.Vector3> listPos;
	private RectTransform rectTransform;
	private RectTransform topBarGoRectTransform;
	private LayoutElement topBarLayoutElement;
	private float yPos;
	private float screenWidth;
	private bool hasMoved;
	private float touchBeganTime;

	private bool isCanSwipe = true;

	// for changing between skill building & combat
	private GameObject[] centerMovingGos;
	private List<RectTransform> centerMovingRectTrans;
	private bool isCenterLocationWasChanged = false;
	private List<Vector2> centerMoveInitPositions;
	private List<Vector2> centerMoveLastPositions;
	private RootGame.ECenterState InitState;
	private RootGame.ECenterState LastState;
	public bool swipePermission = true;
	public float swipeTimer;

	private bool[] isCanChangePositions = new bool[] { true, true, true };
	private bool isLeftFirst = true;

	float clickStartPositionX;
	Vector2 targetPos;
	#endregion
}
