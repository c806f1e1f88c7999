/*
 * Drives the player runner each frame: it moves the object along the current terrain piece, turns
 * swipes into lane changes and up or down dodges, drains an alcohol meter, and handles trigger
 * contacts with obstacles, bottles and power-ups. Update is the hub. It re-parents to the terrain
 * piece found by a downward raycast, then runs the camera, input, moving, alcohol and effect steps
 * in that order. Restart must run before play, because it creates the contact list, lives, start
 * time and smoothing unit that Update and the trigger handlers use. A crash or an empty meter goes
 * through Stop, which spends a life and then either starts a timed rebirth or halts the game and
 * reports game over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PersonController :  MonoBehaviour
{
	#region Constants

	private const bool IsBridgeCameraEnabled = false;
    private const float turningDelay = 1;
    /// <summary>
    /// Meter points added per bottle in OnTriggerEnter. The total may briefly exceed 100, and
    /// UpdateAnimation's caller UpdateAlcohol clamps it back to 100 on the next frame.
    /// </summary>
    public const float BottleAlcohol = 20f;
	/// <summary>
	/// Seconds the Waiter runs after a rebirth. While rebirth is set, obstacle hits are ignored and
	/// Update keeps the blinking component enabled.
	/// </summary>
	private const float RebirthTime = 4f;
    #endregion

	#region Types

	/// <summary>
	/// The int values index PlayerVehicleLives and are what PlayerPrefs holds under PlayerVehicle.
	/// SetLives only checks values 0 to 3.
	/// </summary>
	public enum PlayerVehicle
	{
		TheFatDragon,
		HoverBoard,
		StolenCape,
		UFOFromPluto,
		CharcterFive,
        None
	}

    public enum ViewType
	{
		FirstPerson,
		ThirdPerson
	}

	/// <summary>
	/// Effect objects set in the inspector. UpdateSpecialEffects toggles the three SpecialEffect
	/// entries every frame from their power-ups, and RebirthEffect is cloned once per rebirth.
	/// </summary>
	[Serializable]
	public class SpecialEffectsInfo
	{
		public SpecialEffect MagnetEffect;
		public SpecialEffect ShieldEffect;
		public SpecialEffect WineBoosterEffect;
		public Transform RebirthEffect;
	}
	#endregion

    #region Fields

    private ViewType view;
    private GameObject currentCharacter;
    public GameController gameController;
    public Transform person;
    public Camera followingCamera;
    public Camera personCamera;
    public InputController inputController;
    /// <summary>
    /// UpdateInput sets at most one of these at a time. Together they define IsVerticalMotion and
    /// choose the square or cube curve in UpdateVerticalMoving.
    /// </summary>
    private bool movingUp;
    private bool movingDown;
    public TerrainController terrainController;
    public float forwardMinMovingSpeed;
    public float forwardMaxMovingSpeed;
    public float speedIncreasingTime;
    public float asideMovingSpeed;
    /// <summary>
    /// Person's local x is CurrentStripe times stripeWidth. For example, lane -1 with a width of
    /// 2.5 gives x = -2.5. UpdateInput keeps CurrentStripe within minStripe..maxStripe.
    /// </summary>
    public float stripeWidth;
    public int minStripe;
    public int maxStripe;
    /// <summary>
    /// Fraction of Person's local x that the following camera copies sideways each frame. A value
    /// of 0.5 makes the camera shift half as far as the player.
    /// </summary>
    public float followingCameraCoeficient;
    public float movingUpTime;
    public float movingDownTime;
    public float movingUpAltitude;
    public float movingDownAltitude;
    public float movingUpXRotation;
    public float movingDownXRotation;
    /// <summary>
    /// Length of the ray IsWall casts from Person.
    /// </summary>
    public float collideRadius;
    public AudioClip magnetSound;
    public AudioClip tigerPowerSound;
    public AudioClip bottleHugeSound;
    public AudioClip roosterSound;
    /// <summary>
    /// Resting height a dodge returns to. UpdateInput copies Person's y into it whenever no
    /// vertical motion runs, and UpdateWormHole shifts it by CameraDeltaY on rooster swaps in fly
    /// mode.
    /// </summary>
    private float stationaryYPos;
    public Transform flashTexture;
    public SpecialEffectsInfo specialEffects;
    public float alcoholDecSpeed;
    public GUIText alcoholText;
    /// <summary>
    /// Static, so it outlives this instance's fields. Once true, Update only plays the fall until
    /// Restart clears it.
    /// </summary>
    public static bool stopped;
    private BoxCollider boxCollider;
    private Rigidbody rigid;
    public static PersonController Instance;
    public Texture glovesTexture;
    public Texture energyTexture;
    public Texture cheeseTexture;
    public Texture normalTexture;
    public Material playerTexture;
    private Vector3 followingCameraStartPos;
    private Vector3 followingCameraStartRot;
    private BlinkingRenderer blink;
    [HideInInspector]
    public TerrainPart currTerrainPart;
    /// <summary>
    /// Set in Restart and used as the zero point of the speed ramp in ForwardMovingSpeed.
    /// </summary>
    private float gameStartTime;
    private float movingSpeed;
    private Motion flashMotion;
    private bool flash;
    public Texture2D Blue1;
    /// <summary>
    /// Queued dodge: 1 means up, -1 means down and 0 means none. UpdateInput applies it once the
    /// current dodge ends.
    /// </summary>
    private int nextVerticalMotion;
    /// <summary>
    /// Set to 1 while moving right and -1 while moving left, then back to 0 when the lane motion
    /// ends. Lane snapping and the idle animation wait for 0.
    /// </summary>
    private int turning;
    private float turningTime;
    /// <summary>
    /// Snapshot taken when a dodge starts: start time, duration, start height and camera pitch. The
    /// first-half deltas also carry the offset of an interrupted dodge, while the second-half
    /// deltas are the plain altitude and rotation.
    /// </summary>
    private float verticalMotionStartTime;
    private float verticalMotionTime;
    private float startingYPos;
    private float startingXRotation;
    private float deltaYPosFirstHalf;
    private float deltaYPosSecondHalf;
    private float deltaXRotationFirstHalf;
    private float deltaXRotationSecondHalf;
    public float bridgeCameraAltitude;
    public float bridgeCameraRotation;
    public int followingCameraSmoothRate;
    /// <summary>
    /// Recreated in Restart. The following camera's lift and tilt scale with its smoothed value.
    /// </summary>
    private SmoothUnit bridgeCoefficient;
    /// <summary>
    /// Set on the first fall frame, so the landing point is chosen only once.
    /// </summary>
    private bool failed;
    private Vector3 fallPosition;
    private Vector3 smoothFall;
    private float minFallShifted;
    private float maxFallShifted;
    private bool updateAnimation;
    private bool rebirth;
    public AudioClip rebirthAudio;
    private bool alcoholIsOver;
    public bool smashed;
    public bool IsFlyMode = true;
    private float FlyModeYFollowingCameraPosition = -5.8f;
    private float RoadRunModeYFollowingCameraPosition = -12.8f;
    /// <summary>
    /// Overwritten in Start from SpeedProperties. In fly mode it shifts stationaryYPos and the
    /// camera height while the rooster form is active.
    /// </summary>
    private float CameraDeltaY = -7f;
    public float bridgeCameraDistance = 5f;
    /// <summary>
    /// Starting SmoothDamp velocities for the fall. SmoothDamp updates all three through ref, and x
    /// is negated when the fall goes left.
    /// </summary>
    private Vector3 fallVelocity = new Vector3(0.5f, 0f, 5f);
    private float fallTime = 0.5f;

    #endregion

	#region Static fields and properties

	/// <summary>
	/// Lives per vehicle index. For example, index 0 gives 1 life and index 3 gives 5.
	/// </summary>
	public static readonly int[] PlayerVehicleLives = new[] { 1, 2, 3, 5 };

    public static PlayerVehicle Vehicle { get; private set; }

    public static int Lives { get; private set; }

    /// <summary>
    /// Reads and writes through Instance, so Awake must already have run.
    /// </summary>
    public static ViewType PersonView
    {
        get
        {
            return Instance.view;
        }
        set
        {
            Instance.view = value;
        }
    }
    public static bool triggerOnce = false;
    public bool IsRooster { get; private set; }

    private bool IsVerticalMotion
    {
        get
        {
            return movingUp || movingDown;
        }
    }

    public int CurrentStripe { get; private set; }

    public Vector3 StationaryPosition
    {
        get
        {
            return new Vector3(Person.position.x, stationaryYPos, Person.position.z);
        }
    }
    private Vector3 ForwardMovingDirection
    {
        get
        {
            return transform.forward;
        }
    }

    private Vector3 RightMovingDirection
    {
        get
        {
            return transform.right;
        }
    }

    private bool IsRightWall
    {
        get
        {
            return IsWall(transform.right);
        }
    }

    private bool IsLeftWall
    {
        get
        {
            return IsWall(-transform.right);
        }
    }

    private bool IsForwardWall
    {
        get
        {
            return IsWall(CurrentMovingDirection);
        }
    }

    public float Alcohol { get; private set; }

    private void RefreshAlcohol()
    {
        Alcohol = 100;
    }
    
    /// <summary>
    /// Casts 20 units down from a point 3 units below Person and keeps the TerrainPart of the last
    /// floor collider in the returned array. If nothing is found it falls back to lastTerrainPart,
    /// so it only returns null before the first successful hit.
    /// </summary>
    public TerrainPart CurrentTerrainPart
    {
        get
        {
            var down = Vector3.down;
            var ray = new Ray(Person.position - Person.up * 3, down);
            Debug.DrawLine(Person.position - Person.up * 3, Person.position + down * 20, Color.white);
            TerrainPart part = null;

            var hits = Physics.RaycastAll(ray, 20);
            foreach (var hit in hits)
            {
                var floor = Floor.IsFloor(hit.collider.gameObject);
                if (floor)
                {
                    part = hit.collider.GetComponent<TerrainPart>();
                }
            }

            // Every read resets this flag, so it only reflects the latest call. Update and
            // UpdateMoving both read this property each frame.
            terrainPartChanged = false;
            if (part != null)
            {
                if (part != lastTerrainPart)
                {
                    terrainPartChanged = true;
                    lastTerrainPart = part;
                }
            }
            else
            {
                part = lastTerrainPart;
            }
            return part;
        }
    }

    /// <summary>
    /// Local z divided by 4. UpdateMoving multiplies the result by the part's curvature to get a
    /// yaw. For example, z = 2 gives 0.5, and with curvature 30 that is a -15 degree turn.
    /// </summary>
    public float CurrentTerrainPartPercent
    {
        get
        {
            return transform.localPosition.z / 4f;
        }
    }

	private bool IsCurrentTerrainPartChanged
	{
		get
		{
			if (terrainPartChanged)
			{
				return true;
			}
			if (currTerrainPart != lastTerrainPart)
			{
				return true;
			}
			return false;
		}
	}

	private TerrainPart lastTerrainPart;
    private bool terrainPartChanged;

    private Vector3 CurrentMovingDirection { get; set; }
    private Vector3 CurrentLookingDirection { get; set; }

    /// <summary>
    /// True only if a ray from Person along direction hits something within collideRadius and the
    /// first collider hit counts as a Wall.
    /// </summary>
    private bool IsWall(Vector3 direction)
    {
        var ray = new Ray(Person.position, direction);
        Debug.DrawLine(Person.position, Person.position + direction * collideRadius, Color.red);
        RaycastHit hit;
        return Physics.Raycast(ray, out hit, collideRadius) && Wall.IsWall(hit.collider.gameObject);
    }


    #endregion

    #region Static methods

    private bool IsFirstPerson
    {
		get
		{
			return view == ViewType.FirstPerson;
		}
	}

    public Transform Person
    {
        get
        {
            return person;
        }
    }

    /// <summary>
    /// Looked up by name on every read. The renderer and animation properties below repeat this
    /// search each time they are called.
    /// </summary>
    public Transform Character
    {
        get
        {
            return person.FindChild("Character");
        }
    }

    private void SetCharacterVisibility(bool visibility)
    {
        CharacterRenderer.enabled = visibility;
    }
    
    private Transform CharacterModel
    {
        get
        {
            return Character.FindChild("Holder").GetChild(0);
        }
    }
    /// <summary>
    /// Prefers a child named hen under ModelHolder and otherwise takes ModelHolder's first child.
    /// CharacterRenderer and CharacterAnimation both start from this node.
    /// </summary>
    public Transform CharacterModelInnerHolder
    {
        get
        {
            if (CharacterModel.FindChild("ModelHolder").FindChild("hen"))
            {
                Debug.Log("found hen");
                return CharacterModel.FindChild("ModelHolder").FindChild("hen");
            }
            else
            {
                return CharacterModel.FindChild("ModelHolder").GetChild(0);
            }
        }
    }

    public Renderer CharacterRenderer
    {
        get
        {
            return CharacterModelInnerHolder.GetChild(1).renderer;
        }
    }

    private Animation CharacterAnimation
    {
        get
        {
            return CharacterModelInnerHolder.GetComponent<Animation>();
        }
    }

    /// <summary>
    /// Returns the person camera in first-person view and the following camera otherwise, matching
    /// what UpdateCamera enables.
    /// </summary>
    public static Camera CurrentCamera
    {
        get
        {
            if (Instance.IsFirstPerson)
            {
                return Instance.personCamera;
            }
            else
            {
                return Instance.followingCamera;
            }
        }
    }

    public static Vector3 PlayerPosition
    {
        get
        {
            return Instance.Person.transform.position;
        }
    }

    #endregion

    #region Science methods

    /// <summary>
    /// Constant acceleration during the speed ramp. For example, min 10, max 20 and a ramp time of
    /// 5 give 2 units per second squared.
    /// </summary>
    private float Acceleration
    {
        get
        {
            return (forwardMaxMovingSpeed - forwardMinMovingSpeed) / speedIncreasingTime;
        }
    }

    /// <summary>
    /// Distance travelled after time seconds: quadratic during the ramp, linear at max speed
    /// afterwards. With the numbers above, t = 5 gives 50 + 25 = 75, and t = 7 gives 75 + 2 × 20 =
    /// 115.
    /// </summary>
    private float ZPosition(float time)
    {
        if (time < speedIncreasingTime)
        {
            return forwardMinMovingSpeed * time + Mathf.Pow(time, 2) * Acceleration / 2f;
        }
        else
        {
            return forwardMinMovingSpeed * speedIncreasingTime + Mathf.Pow(speedIncreasingTime, 2) * Acceleration / 2f + forwardMaxMovingSpeed * (time - speedIncreasingTime);
        }
    }

    /// <summary>
    /// It's relies on constant movement from game starting.
    /// </summary>
    private float TerrainPartPosition(float time)
    {
        var z = ZPosition(time);

        // One terrain index spans 8 units of travel here. So 115 units gives position 14.375.
        const float obstacleDistance = 8f;

		return z / obstacleDistance;
	}

    /// <summary>
    /// Shifts pos0 by the number of terrain parts travelled between time0 and time.
    /// </summary>
    public float TerrainPartPositionRelative(float pos0, float time0, float time)
    {
        return pos0 + TerrainPartPosition(time) - TerrainPartPosition(time0);
    }

    /// <summary>
    /// Linear ramp from min to max speed. With the numbers above, t = 2.5 gives 15.
    /// </summary>
    public float SpeedAtTime(float time)
    {
        if (time < speedIncreasingTime)
        {
            return forwardMinMovingSpeed + (forwardMaxMovingSpeed - forwardMinMovingSpeed) * (time / speedIncreasingTime);
        }
        else
        {
            return forwardMaxMovingSpeed;
        }
    }

    /// <summary>
    /// Inverse of ZPosition; finalTime is actually the distance covered at the end of the ramp.
    /// Example: z = 75 gives (sqrt(100 + 300) - 10) / 2 = 5. Example: z = 115 takes the second
    /// branch, (115 - 25 + 50) / 20 = 7.
    /// </summary>
    public float TimeAtZ(float z)
    {
        var finalTime = ZPosition(speedIncreasingTime);
        if (z < finalTime)
        {
            return (Mathf.Sqrt(Mathf.Pow(forwardMinMovingSpeed, 2) + 2 * Acceleration * z) - forwardMinMovingSpeed) / Acceleration;
        }
        else
        {
            return (z - Acceleration * Mathf.Pow(speedIncreasingTime, 2) / 2f + speedIncreasingTime * (forwardMaxMovingSpeed - forwardMinMovingSpeed)) / forwardMaxMovingSpeed;
        }
    }
    #endregion

    /// <summary>
    /// Every static accessor here goes through Instance, so they need this to run first.
    /// </summary>
    private void Awake()
	{
		Instance = this;
	}

    public IEnumerator getPlayerMaterial()
    {
      
        yield return new WaitForSeconds(1.5f);
       
    }


    /// <summary>
    /// Puts back the normal texture on the shared material, which the WineBooster and GoldenStaff
    /// pickups swap.
    /// </summary>
    private void OnEnable() {
        playerTexture.mainTexture = normalTexture;
        
    }

    /// <summary>
    /// Replaces inspector values for sounds, speeds, dodge shapes and camera pose with values from
    /// the property singletons. It also adds the box collider and a kinematic, gravity-free
    /// Rigidbody so trigger events reach this script while it moves the object itself.
    /// </summary>
    private void Start()
    {
        triggerOnce = false;
        magnetSound = SoundsProperties.Instance.magnetSound;
		tigerPowerSound = SoundsProperties.Instance.tigerPowerSound;
		bottleHugeSound = SoundsProperties.Instance.bottleHugeSound;
		roosterSound = SoundsProperties.Instance.roosterSound;
		rebirthAudio = SoundsProperties.Instance.rebirthAudio;

        forwardMinMovingSpeed = SpeedProperties.Instance.forwardMinMovingSpeed;
		forwardMaxMovingSpeed = SpeedProperties.Instance.forwardMaxMovingSpeed;
		speedIncreasingTime = SpeedProperties.Instance.speedIncreasingTime;

		movingUpTime = SpeedProperties.Instance.movingUpTime;
        movingDownTime = SpeedProperties.Instance.movingDownTime;

		movingUpAltitude = SpeedProperties.Instance.movingUpAltitude;
        movingDownAltitude = SpeedProperties.Instance.movingDownAltitude;

		movingUpXRotation = SpeedProperties.Instance.movingUpXRotation;
        movingDownXRotation = SpeedProperties.Instance.movingDownXRotation;

		CameraDeltaY = SpeedProperties.Instance.cameraDeltaY;

        minFallShifted = CharactersProperties.Instance.MinFallShifted;
        maxFallShifted = CharactersProperties.Instance.MaxFallShifted;

        followingCamera.transform.position = new Vector3(followingCamera.transform.position.x, SpeedProperties.Instance.CameraTransform.position.y, SpeedProperties.Instance.CameraTransform.position.z);
        followingCamera.transform.rotation = SpeedProperties.Instance.CameraTransform.rotation;

        Person.position = SpeedProperties.Instance.PersonTransform.position;

		boxCollider = gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(2f, 8f, 3f);
        rigid = gameObject.AddComponent<Rigidbody>();
        rigid.isKinematic = true;
        rigid.useGravity = false;

        // Makes the flash texture three screens wide and high, centred on the screen, and starts
        // it fully transparent.
        flashTexture.guiTexture.pixelInset = new Rect(-Screen.width, -Screen.height, Screen.width * 3, Screen.height * 3);
        flashTexture.guiTexture.color = new Color(1, 1, 1, 0);
        
        blink = Character.FindChild("Holder").gameObject.AddComponent<BlinkingRenderer>();

        blink.period = 0.5f;
        // Recorded after the camera pose is applied. UpdateMoving adds its offsets to this base
        // pose.
        followingCameraStartPos = followingCamera.transform.localPosition;
        followingCameraStartRot = followingCamera.transform.localRotation.eulerAngles;
    }

    /// <summary>
    /// Scans vehicle indices from 3 down to 0 and takes the lives of the highest one bought. For
    /// example, with 0 and 2 bought, Lives becomes 3. If none is bought, Lives keeps its previous
    /// value.
    /// </summary>
    private void SetLives()
    {
        for (var i = 3; i >= 0; i --)
        {
			if (StoreMenuController.IsVehicleBought((PlayerVehicle)i))
            {
                Lives = PlayerVehicleLives[i];
                return;
            }
        }
    }

    /// <summary>
    /// Resets all per-run state. Update and OnTriggerEnter need the contact list, lives and
    /// smoothing unit created here.
    /// </summary>
    public void Restart()
    {
        movingUp = false;
        movingDown = false;
        stopped = false;
        terrainPartChanged = false;
        CurrentStripe = 0;
		int selectedCharacter = PlayerPrefs.GetInt("j");
        collidersEntered = new List<Collider>();

		// The int read just above is only the fallback, used when PlayerVehicle has never been
		// saved.
		Vehicle = (PlayerVehicle)PlayerPrefs.GetInt("PlayerVehicle", selectedCharacter);
		SetLives();

		gameStartTime = Time.time;

        RefreshAlcohol();
        alcoholIsOver = false;
        smashed = false;
        updateAnimation = true;

        IsRooster = false;
        bridgeCoefficient = new SmoothUnit(SmoothUnit.SmoothUnitType.Float, followingCameraSmoothRate);
        
        turning = 0;

        failed = false;

        flash = false;
        rebirth = false;

        nextVerticalMotion = 0;

        // Update re-parents to the current terrain part each frame, so detaching here means the
        // resets below start with no parent.
        transform.parent = null;

        GetComponent<ResettableObject>().Restart();
        followingCamera.GetComponent<ResettableObject>().Restart();
        Person.GetComponent<ResettableObject>().Restart();

        // Taken after Person's reset, so dodges return to the restored height.
        stationaryYPos = Person.position.y;

		SetFirstCameraPosition();
    }

	/// <summary>
	/// For every vehicle except TheFatDragon, puts the person camera 1.5 units below and 0.5 units
	/// behind Person's local position.
	/// </summary>
	private void SetFirstCameraPosition()
	{
		if (Vehicle != PlayerVehicle.TheFatDragon)
		{
            Instance.personCamera.transform.localPosition = new Vector3(0, Instance.Person.localPosition.y - 1.5f, Instance.Person.localPosition.z - 0.5f);
        }
	}

    /// <summary>
    /// Same ramp as SpeedAtTime, measured from gameStartTime. For example, halfway through the ramp
    /// with min 10 and max 20 it returns 15.
    /// </summary>
    public float ForwardMovingSpeed
    {
		get
		{
			var rampProgress = (Time.time - gameStartTime) / speedIncreasingTime;
			if (rampProgress >= 1)
			{
				return forwardMaxMovingSpeed;
			}
			else
			{
				return forwardMinMovingSpeed + rampProgress * (forwardMaxMovingSpeed - forwardMinMovingSpeed);
			}
		}
    }

	/// <summary>
	/// Square root of the speed ratio. At double the minimum speed it is about 1.41, and it
	/// shortens dodge and lane-change durations.
	/// </summary>
	private float SpeedCoefficient
	{
		get
		{
			return Mathf.Sqrt(ForwardMovingSpeed / forwardMinMovingSpeed);
		}
	}

    /// <summary>
    /// The animation and blink steps run even after stopping, so the fall animation still plays.
    /// </summary>
    private void Update()
	{
		UpdateAnimation();
        blink.enabled = rebirth;

        if (stopped)
		{
            CharacterFallDown();
			return;
        }

		movingSpeed = ForwardMovingSpeed;
		
        // Runs before the terrain lookup and input, so a rooster swap's height change is already
        // applied to Person and stationaryYPos this frame.
        UpdateWormHole();

        var tigerPower = IsPowerUp(PowerUp.PowerUpType.TigerClaw);

		currTerrainPart = CurrentTerrainPart;

		CurrentMovingDirection = currTerrainPart.transform.forward;
		CurrentLookingDirection = CurrentMovingDirection;
		
		// Re-parented every frame, and local x is zeroed, so sideways offset lives only in
		// Person's local x.
		transform.parent = currTerrainPart.transform;
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);

		UpdateCamera();
        UpdateInput();
        UpdateMoving();
		UpdateAlcohol();
		UpdateSpecialEffects();
        // The flash fades as its motion's x goes from 1 to 0.
        if (flash)
        {
            flashTexture.guiTexture.color = new Color(1, 1, 1, flashMotion.AbstractVector.x);
        }
    }

    private void UpdateSpecialEffects()
    {
        specialEffects.MagnetEffect.SetEnabled(IsPowerUp(PowerUp.PowerUpType.GoldenStaff));
        specialEffects.ShieldEffect.SetEnabled(IsPowerUp(PowerUp.PowerUpType.TigerClaw));
        specialEffects.WineBoosterEffect.SetEnabled(IsPowerUp(PowerUp.PowerUpType.WineBooster));
    }

    public bool IsWormHole
    {
        get;
        private set;
    }

    /// <summary>
    /// Reacts only at the edges of the WormHole power-up. It ends any dodge first, swaps the
    /// character model and moves Person to the adjusted resting height. On the way back it reverses
    /// the CameraDeltaY shift.
    /// </summary>
    private void UpdateWormHole()
    {
        IsWormHole = IsPowerUp(PowerUp.PowerUpType.WormHole);
        var turningToRooster = (!IsRooster && IsWormHole);
        var turningToHuman = (IsRooster && !IsWormHole);
        if (turningToRooster || turningToHuman)
        {
            StopVerticalMoving();
            if (turningToRooster)
            {
                GameController.Instance.ChangeCharacterOnScene(GameController.Instance.henpower[PlayerPrefs.GetInt("j")], false, null);
                stationaryYPos +=  IsFlyMode ? CameraDeltaY : 0f;
            }
            else
            {
                GameController.Instance.ChangeCharacterOnScene(GameController.Instance.savedCharacter, true, null);
                stationaryYPos -= IsFlyMode ? CameraDeltaY : 0f;
            }
            Person.position = StationaryPosition;
            ObstaclesController.ReinitBottles();
        }
        IsRooster = IsWormHole;
    }

    public bool AlcoConsumptionZero { get; set; }
    public bool GodMode { get; set; }

    /// <summary>
    /// Clamps the meter to 100, then drains it unless a WormHole is attached. At zero it sets
    /// alcoholIsOver, which UpdateAnimation turns into Stop(true). At 50 the text colour is midway
    /// between red and green.
    /// </summary>
    private void UpdateAlcohol()
	{
        if (AlcoConsumptionZero)
        {
            RefreshAlcohol();
        }
        else
        {
            if (Alcohol > 100f)
            {
                Alcohol = 100f;
            }
            if (!PowerUp.IsPowerUpAttached(gameObject, PowerUp.PowerUpType.WormHole))
            {
                Alcohol -= alcoholDecSpeed * Time.deltaTime;
            }
            if (Alcohol <= 0f)
            {
                alcoholIsOver = true;
            }
        }

        alcoholText.material.color = Color.Lerp(Color.red, Color.green, Alcohol / 100f);
        alcoholText.text = string.Format("Alcohol: {0:0}%", Alcohol);
	}

    public bool IsPowerUp(PowerUp.PowerUpType type)
    {
        return PowerUp.IsPowerUpAttached(gameObject, type);
    }

    public bool IsPowerUp()
    {
        return gameObject.GetComponent<PowerUp>() != null;
    }

    /// <summary>
    /// Colliders currently inside, so one contact is handled once until OnTriggerExit. Pickups
    /// remove their own entry right after pooling, so the pooled object can be handled again when
    /// it reappears.
    /// </summary>
    private List<Collider> collidersEntered;

    private bool IsTriggerEntered(Collider col)
    {
        return collidersEntered.Any((col_) => col_ == col);
    }

    /// <summary>
    /// Terrain index of the previous bottle. When the next bottle comes exactly AlcoholPeriod parts
    /// later, PlayNext is used; otherwise PlayNew.
    /// </summary>
    private int lastBottleIndex;

    /// <summary>
    /// Ignored while a flash is running. It fades alpha from 1 to 0 over one second and hides the
    /// texture when done. It is also handed to AttachPowerUp as the WormHole callback.
    /// </summary>
    private void ShowFlash()
    {
        if (flash)
        {
            return;
        }
		flash = true;

        flashTexture.gameObject.SetActive(true);
        flashTexture.guiTexture.color = new Color(1, 1, 1, 1);

        flashMotion = Motion.AddMotion(
            gameObject,
            Motion.MotionType.Abstract,
            Motion.BehaviourType.FromTo,
            Motion.FunctionType.Linear,
            1,
            0,
            new Vector3(1, 0, 0),
            new Vector3(0, 0, 0),
            false
            );
        flashMotion.OnEnd += () =>
        {
            flash = false;
            flashTexture.gameObject.SetActive(false);
        };
    }

	/// <summary>
	/// Obstacles are found through the collider's hierarchy. Pickups are checked on the collider's
	/// parent, which is also what gets pooled.
	/// </summary>
	private void OnTriggerEnter(Collider col)
	{
        if (IsTriggerEntered(col))
        {
            return;
        }
        collidersEntered.Add(col);

        var obstacle = Obstacle.ObstacleRecursively(col.gameObject);
        if (obstacle != null)
		{
            Debug.Log ("Arc");
          
            Debug.Log ("alphabetname"+col.gameObject);
          
            // TigerClaw, WormHole or GodMode make every obstacle hit harmless.
            var isPowerUp = IsPowerUp(PowerUp.PowerUpType.TigerClaw) || IsPowerUp(PowerUp.PowerUpType.WormHole) || GodMode;
            // A dodge clears an obstacle only during its first half and only in a matching
            // direction. Moving up passes Up or UpDown obstacles, and moving down passes Down or
            // UpDown.
            var isAvoid = IsVerticalMovingFirstHalf && ((movingUp && (obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.Up || obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.UpDown))
                                                     || (movingDown && (obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.Down || obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.UpDown)));
            if (!isPowerUp && !isAvoid && !rebirth)
            {
				smashed = true;
                print("ontriggre enter call");
                // Static guard so one contact costs only one life. Any OnTriggerExit clears it
                // again.
                if (!triggerOnce)
                {
                    triggerOnce = true;


                    Stop(false);


                }
                var eventMap = new Dictionary<string, string>();
                var obstacleName = new[] {
                    "Obstacle", "Arc", "Dragon", "DragonRight", "DragonLeft", "Portal", "Alcohol", "Claw", "Bonus", "Bridge", "WineBooster", "GoldenStaff",
                    "ArcLanterns", "DragonsFire", "PortalEnd", "ArcLeft", "ArcMiddle", "ArcRight"
                }[(int)obstacle.Type];
                eventMap.Add("Obstacle", obstacleName);
            }
        }
        else if (Obstacle.IsAlcohol(col.transform.parent.gameObject))
        {
            // Read before lastBottleIndex is overwritten, so the gap is measured against the
            // previous bottle.
            if (CurrentTerrainPart.IndexNumber - lastBottleIndex == ObstaclesController.Instance.AlcoholPeriod)
            {
                BottlesSoundsController.PlayNext();
            }
            else{
                BottlesSoundsController.PlayNew();
            }
            lastBottleIndex = CurrentTerrainPart.IndexNumber;
            
            StatsController.Instance.ReportBottle(IsPowerUp(PowerUp.PowerUpType.WineBooster));
            Alcohol += BottleAlcohol;
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
        }
        else if (Obstacle.IsWineBooster(col.transform.parent.gameObject))
        {
			AudioController.PlaySound(bottleHugeSound);
            PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.WineBooster, null);
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.WineBooster);
            {
                playerTexture.mainTexture = energyTexture;
            }
        }
        else if (Obstacle.IsGoldenStaff(col.transform.parent.gameObject))
        {
           
			AudioController.PlaySound(magnetSound);
            PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.GoldenStaff, null);
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.GoldenStaff);
            {
                playerTexture.mainTexture = glovesTexture;
            }
        }
        else if (Obstacle.IsPortal(col.transform.parent.gameObject))
        {
			AudioController.PlaySound(roosterSound);
            // The power-up duration decides where the run resumes. For example, at index 10 with
            // an end index of 40, obstacle requests are cleared for 80 parts starting at 10, and a
            // PortalEnd is queued at 40. The end index is computed from GameController.StartTime.
            var duration = PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.WormHole, ShowFlash);
            ShowFlash();
            var start = currTerrainPart.IndexNumber;
            var end = Mathf.FloorToInt(TerrainPartPosition(Time.time + duration - GameController.StartTime));
            ObstaclesController.RemoveObstacleRequests(start, end - start + 50);
            ObstaclesController.HideCurrentObstacles();
            ObstaclesController.AddObstacleRequest(Obstacle.ObstacleType.PortalEnd, null, end);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.WormHole);
        }
        else if (Obstacle.IsClaw(col.transform.parent.gameObject))
        {
			AudioController.PlaySound(tigerPowerSound);
            PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.TigerClaw, null);
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.TigerClaw);
        }
	}

    /// <summary>
    /// Clears triggerOnce on any exit, not only for the collider that caused the crash.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        print("OntriggerOnce value is" + triggerOnce);
        triggerOnce = false;
        if (IsTriggerEntered(col))
        {
            collidersEntered.Remove(col);
        }
    }

    private void UpdateCamera()
	{
        if (IsFirstPerson)
        {
            followingCamera.enabled = false;
            personCamera.enabled = true;
        }
        else
        {
            followingCamera.enabled = true;
            personCamera.enabled = false;
        }
    }

    /// <summary>
    /// Vertical swipes are ignored in rooster form. A repeat swipe in the same direction during the
    /// second half is queued. A reversal rebases the first half from the current height. Example:
    /// resting at 0, rising at 3 and swiping down with a down altitude of -2 gives a first-half
    /// delta of -3 + -2 = -5 from y = 3, so the peak lands at -2.
    /// </summary>
    private void UpdateInput()
    {
        if (!IsVerticalMotion)
        {
            stationaryYPos = Person.position.y;
        }
        if (!IsRooster)
        {
            var swipeUp = inputController.IsInput(InputController.InputType.SwipeUp);
            var swipeDown = inputController.IsInput(InputController.InputType.SwipeDown);

            if (swipeUp && movingUp || swipeDown && movingDown)
            {
                if (IsVerticalMotion && !IsVerticalMovingFirstHalf)
                {
                    nextVerticalMotion = swipeUp ? 1 : -1;
                }
            }
            if (!IsVerticalMotion && nextVerticalMotion != 0)
            {
                if (nextVerticalMotion == 1)
                {
                    swipeUp = true;
                }
                else
                {
                    swipeDown = true;
                }
                nextVerticalMotion = 0;
            }
            if ((swipeDown && !movingDown) || (swipeUp && !movingUp))
            {
                deltaYPosFirstHalf = 0;
                deltaXRotationFirstHalf = 0;
                verticalMotionStartTime = Time.time;
                startingYPos = Person.position.y;
                startingXRotation = personCamera.transform.localRotation.eulerAngles.x;
            }
            if (movingUp && swipeDown || movingDown && swipeUp)
            {
                movingUp = false;
                movingDown = false;
                deltaYPosFirstHalf = stationaryYPos - Person.position.y;
                deltaXRotationFirstHalf = startingXRotation - personCamera.transform.localRotation.eulerAngles.x;
            }
            if (swipeDown || swipeUp)
            {
                if (swipeUp && !movingUp)
                {
                    movingUp = true;
                    deltaYPosFirstHalf += movingUpAltitude;
                    deltaXRotationFirstHalf += movingUpXRotation;
                    deltaYPosSecondHalf = movingUpAltitude;
                    deltaXRotationSecondHalf = movingUpXRotation;

                    // Faster running gives shorter dodges. At SpeedCoefficient 1.41, a 1 second
                    // rise takes about 0.71 seconds.
                    verticalMotionTime = movingUpTime / SpeedCoefficient;
                }
                else if (swipeDown && !movingDown)
                {
                    movingDown = true;
                    deltaYPosFirstHalf += movingDownAltitude;
                    deltaXRotationFirstHalf += movingDownXRotation;
                    deltaYPosSecondHalf = movingDownAltitude;
                    deltaXRotationSecondHalf = movingDownXRotation;

                    verticalMotionTime = movingDownTime / SpeedCoefficient;
                }
            }
        }

        var swipeRight = inputController.IsInput(InputController.InputType.SwipeRight);
        var swipeLeft = inputController.IsInput(InputController.InputType.SwipeLeft);
        // Lane changes work in any form and during dodges. Right wins if both swipes arrive
        // together.
        if (swipeRight && CurrentStripe < maxStripe)
        {
            Turn(true);
        }
        else if (swipeLeft && CurrentStripe > minStripe)
        {
            Turn(false);
        }
        if (IsVerticalMotion)
        {
            UpAnimationDuration();
        }
    }

    /// <summary>
    /// The lane index changes at once, while a motion moves Person's x to the new lane over
    /// turningTime. For example, asideMovingSpeed 4 at coefficient 1 gives 0.5 seconds.
    /// </summary>
    private void Turn(bool right)
    {
        CurrentStripe += right ? 1 : -1;
        turning = right ? 1 : -1;
        
        turningTime = 2 / (asideMovingSpeed * SpeedCoefficient);
        Debug.Log("CharacterAnimation = " + CharacterAnimation);
        Tools.SetAnimationDuration(CharacterAnimation, "right", turningTime);
        Debug.Log("left speeed == " + CharacterAnimation["left"].speed);
        Tools.SetAnimationDuration(CharacterAnimation, "left", turningTime);
        
        var motion = Motion.AddMotion(Person.gameObject, Motion.MotionType.Position, Motion.BehaviourType.To, Motion.FunctionType.Smooth, turningTime, 0, 
                              new Vector3(CurrentStripe * stripeWidth, 0, 0), Vector3.zero, true, false, false, true, false);
        motion.OnEnd += () =>
        {
            turning = 0;
        };
    }

    /// <summary>
    /// Reuses turningTime. With asideMovingSpeed 4 and coefficient 1, the jump and bend clips last
    /// 1.4 + 0.35 = 1.75 seconds.
    /// </summary>
    private void UpAnimationDuration()
    {
        turningTime = 1.4f + 1.4f / (asideMovingSpeed * SpeedCoefficient);
        Tools.SetAnimationDuration(CharacterAnimation, "bend", turningTime);
        Tools.SetAnimationDuration(CharacterAnimation, "jump", turningTime);
    }

    /// <summary>
    /// Advances along the terrain part's local z, poses the following camera from its start pose,
    /// yaws by the part's curvature, applies the dodge, counts distance and keeps Person on its
    /// lane.
    /// </summary>
    private void UpdateMoving()
    {
        transform.localPosition += Vector3.forward * (movingSpeed) * Time.deltaTime;

	    bridgeCoefficient.Add(0f);

		var bridgeCoefficientValue = bridgeCoefficient.GetSmoothFloat();

		followingCamera.transform.localPosition = followingCameraStartPos + Vector3.up * (bridgeCameraAltitude * bridgeCoefficientValue + (IsRooster && IsFlyMode ? CameraDeltaY : 0));
        followingCamera.transform.localRotation = Quaternion.Euler(followingCameraStartRot + Vector3.right * bridgeCameraRotation * bridgeCoefficientValue);

		transform.LookAt(transform.position + CurrentLookingDirection);

		var rotation = new Vector3(0, -CurrentTerrainPartPercent * currTerrainPart.curvature, 0);
		transform.Rotate(rotation);

		boxCollider.center = Person.transform.localPosition - new Vector3(0, -1, 3);

		UpdateVerticalMoving();

        // The left side is read before CurrentTerrainPart updates lastTerrainPart, so this
        // compares the old part with the new one and reports one unit per part change.
        if (lastTerrainPart.IndexNumber != CurrentTerrainPart.IndexNumber)
        {
            StatsController.Instance.ReportDistance(1);
            if (Vehicle == PlayerVehicle.TheFatDragon)
            {
                StatsController.Instance.ReportDistanceOnDragon(1);
            }
        }

        // Snaps to the exact lane only when no lane motion is running, so the snap does not fight
        // Turn's motion.
        if (turning == 0)
        {
            Person.localPosition = new Vector3(CurrentStripe * stripeWidth, Person.localPosition.y, Person.localPosition.z);
        }
        followingCamera.transform.localPosition = new Vector3(Person.localPosition.x * followingCameraCoeficient, followingCamera.transform.localPosition.y, followingCamera.transform.localPosition.z);
	}

    /// <summary>
    /// On the first call it picks a landing point at y 3.75, shifted left or right by a random
    /// amount in the configured range. Each later frame SmoothDamps Person toward it and aims the
    /// camera at Person.
    /// </summary>
    private void CharacterFallDown()
    {
        if (!failed)
        {
            failed = true;

            if (Tools.RandomBool)
            {
                fallPosition.x = person.transform.position.x + UnityEngine.Random.Range(minFallShifted, maxFallShifted);
            }
            else
            {
                fallPosition.x = person.transform.position.x - UnityEngine.Random.Range(minFallShifted, maxFallShifted);
                fallVelocity.x = -fallVelocity.x;
            }
            fallPosition.y = 3.75f;
            fallPosition.z = person.transform.position.z;
        }

        if(failed)
        {
            smoothFall.x = Mathf.SmoothDamp(person.transform.position.x, fallPosition.x, ref fallVelocity.x, fallTime);
            smoothFall.y = Mathf.SmoothDamp(person.transform.position.y, fallPosition.y, ref fallVelocity.y, fallTime);
            smoothFall.z = Mathf.SmoothDamp(person.transform.position.z, fallPosition.z, ref fallVelocity.z, fallTime);

            person.transform.position = new Vector3(smoothFall.x, smoothFall.y, smoothFall.z);
            followingCamera.transform.LookAt(person.transform);
        }
    }

	/// <summary>
	/// Fraction of the dodge time spent before the peak.
	/// </summary>
	public float verticalMovingExtremalShift = 0.5f;

	/// <summary>
	/// Remaps raw progress so that raw progress equal to the shift maps to 0.5. Example with shift
	/// 0.3: raw 0.15 gives 0.25, and raw 0.65 gives 0.5 + 0.35 × 0.5 / 0.7 = 0.75.
	/// </summary>
	private float VerticalMovingTimeCoefficient
	{
		get
		{
			var c = (Time.time - verticalMotionStartTime) / verticalMotionTime;

			if (c < verticalMovingExtremalShift)
			{
				c *= 0.5f / verticalMovingExtremalShift;
			}
			else
			{
				c = 0.5f + (c - verticalMovingExtremalShift) * 0.5f / (1 - verticalMovingExtremalShift);
			}

			return c;
		}
	}

    private bool IsVerticalMovingFirstHalf
    {
        get
        {
            return VerticalMovingTimeCoefficient < 0.5f;
        }
    }

	/// <summary>
	/// Both curves are 0 at the ends and 1 at c = 0.5. The first half starts from startingYPos and
	/// the second from stationaryYPos. At c = 0.25 the up curve gives 0.75 of the delta and the
	/// down curve gives 0.875. From c = 1 it snaps back to rest and ends the dodge.
	/// </summary>
	private void UpdateVerticalMoving()
	{
        if (!IsVerticalMotion)
        {
            return;
        }

        var xRotation = startingXRotation;
        var yPos = IsVerticalMovingFirstHalf ? startingYPos : stationaryYPos;

        if (VerticalMovingTimeCoefficient < 1)
		{
			if (movingUp)
			{
				yPos += (IsVerticalMovingFirstHalf ? deltaYPosFirstHalf : deltaYPosSecondHalf)
                    * (-Mathf.Pow(Mathf.Abs(2 * VerticalMovingTimeCoefficient - 1), 2) + 1);
				xRotation += (IsVerticalMovingFirstHalf ? deltaXRotationFirstHalf : deltaXRotationSecondHalf)
                    * (-Mathf.Pow(Mathf.Abs(2 * VerticalMovingTimeCoefficient - 1), 2) + 1);
			}
			else if (movingDown)
			{                
				yPos += (IsVerticalMovingFirstHalf ? deltaYPosFirstHalf : deltaYPosSecondHalf)
                    * (-Mathf.Pow(Mathf.Abs(2 * VerticalMovingTimeCoefficient - 1), 3) + 1);
				xRotation += (IsVerticalMovingFirstHalf ? deltaXRotationFirstHalf : deltaXRotationSecondHalf)
                    * (-Mathf.Pow(Mathf.Abs(2 * VerticalMovingTimeCoefficient - 1), 3) + 1);
			}

			Person.position = new Vector3(Person.position.x, yPos, Person.position.z);
            personCamera.transform.localRotation = Quaternion.Euler(xRotation, personCamera.transform.localRotation.eulerAngles.y, personCamera.transform.localRotation.eulerAngles.z);
        }
		else
		{
			movingUp = false;
			movingDown = false;

			Person.position = new Vector3(Person.position.x, stationaryYPos, Person.position.z);
            personCamera.transform.localRotation = Quaternion.Euler(startingXRotation, personCamera.transform.localRotation.eulerAngles.y, personCamera.transform.localRotation.eulerAngles.z);
        }
	}

    /// <summary>
    /// Pushing the start back two durations makes the time coefficient at least 1, so this call
    /// takes the finishing branch at once.
    /// </summary>
    private void StopVerticalMoving()
    {
        verticalMotionStartTime = Time.time - verticalMotionTime * 2;
        UpdateVerticalMoving();
    }

    private void UpdateAnimation()
    {
        if (!updateAnimation)
        {
            return;
        }

        // Each crash or empty-meter state plays the fall animation and sets updateAnimation to
        // false, so it fires only once. Rebirth sets it back to true.
        if (smashed)
        {
            CharacterAnimation.CrossFade("fallBoth");
            updateAnimation = false;
        }
        else if (alcoholIsOver)
        {
            CharacterAnimation.CrossFade("fallBoth");
            updateAnimation = false;
            // Stop(true) skips rebirth, so an empty meter ends the run whatever lives remain.
            Stop(true);
        }
        else if (IsVerticalMotion)
        {
            if (movingUp)
            {
                
                CharacterAnimation.CrossFade("jump");
                
            }
            if (movingDown)
            {
                CharacterAnimation.CrossFade("bend");
            }
        }
        else if (turning == 0)
        {
            CharacterAnimation.CrossFade("flying");
        }
    }

    /// <summary>
    /// Guarded so overlapping triggers start only one rebirth. It refills the meter, clears the
    /// crash flags and lifts obstacle immunity when the Waiter ends after RebirthTime.
    /// </summary>
    private void Rebirth()
    {
        if (rebirth)
        {
            return;
        }
        rebirth = true;
        RefreshAlcohol();
        smashed = false;
        alcoholIsOver = false;
        updateAnimation = true;
        ShowRebirthEffect();
        var waiter = gameObject.AddComponent<Waiter>();
        waiter.WaitingTime = RebirthTime;
        waiter.OnEnd += () =>
        {
            rebirth = false;
        };
    }

    /// <summary>
    /// Parents the effect to Character at the SpecialEffects marker's x and z, using the terrain
    /// controller's height in this object's local space.
    /// </summary>
    private void ShowRebirthEffect()
    {
        var point = Character.FindChild("SpecialEffects").localPosition;
        var y = transform.InverseTransformPoint(TerrainController.Instance.transform.position).y;

        var effect = Instantiate(specialEffects.RebirthEffect) as Transform;
        effect.parent = Character;
        effect.rotation = Quaternion.identity;
        effect.localPosition = new Vector3(point.x, y, point.z);
    }

    /// <summary>
    /// Lives drop before the check. For example, a crash at 2 lives leaves 1 and triggers a
    /// rebirth, while a crash at 1 life stops the game and removes running motions, including any
    /// lane change or flash.
    /// </summary>
    private void Stop(bool isSurvivalMode)
    {
        Lives--;

        if (Lives > 0 && !isSurvivalMode)
        {        
			AudioController.PlaySound(rebirthAudio);
            Rebirth();
            return;
        }

        stopped = true;

        Motion.RemoveMotions(gameObject);
        Motion.RemoveMotions(Person.gameObject);
        
        Debug.Log("Game over!");
        gameController.GameOver();
    }

    private void OnGUI()
    {
    }
}
