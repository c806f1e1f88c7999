/*
 * Builds the level 1 scene in code. It creates the holders for the run's sounds, skyboxes, speeds,
 * character models and hazard prefabs, then the track and scenery prefabs, the HUD and the pause,
 * death and none menus, and then the player hierarchy wired into PersonController. Three letter
 * pick-ups are placed ahead of the start. The private helpers each make one kind of object (plain
 * object, collider, GUIText, GUITexture, effect, animated model prefab, obstacle prefab), and
 * objects made earlier in Build are passed to components made later.
 */
using System.Linq;
using UnityEngine;
using Kind = Obstacle.ObstacleType;
using Way = Obstacle.ObstacleAvoidWay;

namespace Player
{
	/// <summary>
	/// Builds level 1, a run, as its scene would hold it. The track runs along +z from the origin with
	/// its floor top at y 0; three lanes 3 apart; the person flies 5 above the floor, its hit box
	/// (PersonController's) spans y 2..10 from 4.5 to 1.5 units behind it. Hazards: a barrier (y 0..3,
	/// jumped), an arch (y 6..10, ducked), a dragon (y 0..10, only a lane change passes it).
	/// Design units of the GUI rects are 320x480 (Tools: scaled by Screen.height/480, x from the centre).
	/// </summary>
	public static class Level1
	{
		/// <summary>
		/// Lanes sit at x = stripe × LaneWidth for stripes -1..1, which gives x -3, 0 and 3. StartZ
		/// is the player's starting z.
		/// </summary>
		public const float LaneWidth = 3, PersonHeight = 5, StartZ = 4;

		public static void Build()
		{
			// Holders of the run's assets and settings.
			var sounds = Make("SoundsProperties").AddComponent<SoundsProperties>();
			sounds.sceneMusicNormal = Clip("music-normal");
			sounds.sceneMusicSurvival = Clip("music-survival");
			sounds.buttonsSound = Clip("button-click");
			sounds.magnetSound = Clip("magnet");
			sounds.tigerPowerSound = Clip("royal");
			sounds.bottleHugeSound = Clip("juice");
			sounds.roosterSound = Clip("mascot");
			sounds.rebirthAudio = Clip("rebirth");
			sounds.highscoreSound = Clip("highscore");

			var skies = Make("SkyboxesProperties").AddComponent<SkyboxesProperties>();
			skies.normalSkybox = new Material { name = "sky-normal" };
			skies.survivalSkybox = new Material { name = "sky-survival" };

			var speed = Make("SpeedProperties").AddComponent<SpeedProperties>();
			speed.forwardMinMovingSpeed = 16;
			speed.forwardMaxMovingSpeed = 32;
			speed.speedIncreasingTime = 60;
			speed.movingUpTime = speed.movingDownTime = 1;
			speed.movingUpAltitude = 4;
			speed.movingDownAltitude = -1.5f;
			speed.movingUpXRotation = -10;
			speed.movingDownXRotation = 10;
			speed.cameraDeltaY = 4;
			// The camera start is at (0, 9, -8): 12 units behind and 4 above the person start at
			// (0, 5, 4). It is tilted 15° down.
			speed.CameraTransform = Make("CameraStart", speed.transform, 0, 9, StartZ - 12).transform;
			speed.CameraTransform.rotation = Quaternion.Euler(15, 0, 0);
			speed.PersonTransform = Make("PersonStart", speed.transform, 0, PersonHeight, StartZ).transform;

			var characters = Make("CharactersProperties").AddComponent<CharactersProperties>();
			characters.TheFatDragonAnimation = Model("FatDragon", "jersey");
			characters.HoverBoardAnimation = Model("HoverBoard", "jersey");
			characters.StolenCapeAnimation = Model("StolenCape", "jersey");
			characters.UFOFromPlutoAnimation = Model("UFOFromPluto", "jersey");
			characters.RoosterAnimation = Model("Rooster", "hen");
			characters.RoosterAnimation1 = Model("Rooster1", "hen");
			characters.RoosterAnimation2 = Model("Rooster2", "hen");
			characters.RoosterAnimation3 = Model("Rooster3", "hen");
			characters.MinFallShifted = 2;
			characters.MaxFallShifted = 4;

			var hidrances = Make("HidrancesProperties").AddComponent<HidrancesProperties>();
			// Each entry pairs a kind with its avoid way, root height and box size. For example,
			// the arch's root is at y 6 and its 4-high box, centred at 2 when not a pick-up, spans
			// y 6..10. The barrier's box spans 0..3.
			hidrances.obstacles.AddRange(new[]
			{
				Prefab("barrier", Kind.Obstacle, Way.Up, 0, 2.5f, 3),
				Prefab("arch", Kind.Arc, Way.Down, 6, 2.5f, 4),
				Prefab("dragon", Kind.Dragon, Way.None, 0, 2.5f, 10),
				Prefab("football", Kind.Alcohol, Way.None, 0, 1.5f, 1.5f),
				Prefab("gloves", Kind.GoldenStaff, Way.None, 0, 1.5f, 1.5f),
				Prefab("juice", Kind.WineBooster, Way.None, 0, 1.5f, 1.5f),
				Prefab("royal", Kind.Claw, Way.None, 0, 1.5f, 1.5f),
				Prefab("mascot", Kind.Portal, Way.None, 0, 1.5f, 1.5f),
				Prefab("portal-end", Kind.PortalEnd, Way.None, 0, 8, 10),
			});

			// The track, the scenery and the pool they are taken from.
			Make("ObjectsPool").AddComponent<ObjectsPool>();
			var part = Make("TerrainPart");
			// The box is centred 0.5 below the origin and 1 thick, so its top is the floor at y 0.
			// It runs z 0..Length, and its 12-unit width covers the three lanes at -3..3.
			Box(part, new Vector3(0, -0.5f, TerrainPart.Length / 2), new Vector3(12, 1, TerrainPart.Length), false);
			part.AddComponent<Floor>();
			part.AddComponent<TerrainPart>();
			part.AddComponent<Renderer>().material = new Material { name = "road" };
			var terrain = Make("TerrainController").AddComponent<TerrainController>();
			terrain.terrainPartPrefab = Engine.MakePrefab(part).GetComponent<TerrainPart>();
			// Twelve parts of the track prefab are kept by the terrain controller.
			terrain.partsCount = 12;
			var obstacles = Make("ObstaclesController").AddComponent<ObstaclesController>();
			obstacles.AlcoholPeriod = 1;
			var buildings = Make("BuildingsController").AddComponent<BuildingsController>();
			// Each building prefab carries a material named after the building.
			buildings.buildingPrefabs = new[] { "house", "stand", "tower" }.Select(n =>
			{
				var b = Make(n);
				b.AddComponent<Renderer>().material = new Material { name = n };
				return Engine.MakePrefab(b).transform;
			}).ToArray();
			buildings.sideOffset = 10;
			var cloud = Make("Cloud", null, -40, 30, 120);
			cloud.AddComponent<Renderer>();
			// The cloud is placed far ahead and high, with a sideways drift of 0.5 along x.
			cloud.AddComponent<SOmobileFX_MoveBy>().moveby = new Vector3(0.5f, 0, 0);

			var bottleSounds = Make("BottlesSoundsController").AddComponent<BottlesSoundsController>();
			// Range(1, 5) yields 1..5, which gives five clips named football-1 to football-5.
			bottleSounds.bottleSounds = Enumerable.Range(1, 5).Select(i => Clip("football-" + i)).ToArray();
			var input = Make("InputController").AddComponent<InputController>();

			// The HUD, pause, death-screen and none menus.
			var ui = Make("UI").AddComponent<UIController>();
			ui.inGameSkin = new GUISkin { name = "in-game-skin" };
			ui.menuSkin = new GUISkin { name = "menu-skin", font = new Font("menu") };
			ui.pauseButton = Tex("pause");
			// In design units scaled by Screen.height/480, at 960 the 40×40 pause button is drawn
			// 80×80 px.
			ui.pauseButtonRect = new Rect(0, 5, 40, 40);
			ui.goldenStaffIcon = Tex("gloves-icon");
			ui.wormholeIcon = Tex("mascot-icon");
			ui.wineBoosterIcon = Tex("juice-icon");
			ui.tigerClawIcon = Tex("royal-icon");
			ui.bottleIcon = Tex("football-icon");
			ui.powerUpIconRect = new Rect(120, 55, 40, 40);
			ui.bottleIconRect = new Rect(-120, 55, 40, 40);
			ui.pauseButtonsPos = new Vector2(0, 120);
			ui.buttonsSize = new Vector2(200, 45);
			ui.buttonsPaddingY = 55;
			// Centres at x ∓55 with width 110 put the left column at -110..0 and the right at
			// 0..110 from the screen's centre, meeting in the middle. The death-screen pair below
			// is laid out the same way.
			ui.pauseMenuLeftTextRect = new Rect(-55, 300, 110, 30);
			ui.pauseMenuRightTextRect = new Rect(55, 300, 110, 30);
			ui.pauseMenuTextPadding = 35;
			ui.deathScreenTextRect = new Rect(0, 20, 300, 40);
			ui.deathScreenScoreRect = new Rect(0, 65, 300, 50);
			ui.deathScreenLeftTextRect = new Rect(-55, 260, 110, 30);
			ui.deathScreenRightTextRect = new Rect(55, 260, 110, 30);
			ui.deathScreenTextPadding = 35;
			ui.deathScreenTextFont = new Font("death");
			ui.deathScreenScoreFont = new Font("score");
			ui.Rightfont = new Font("values");
			// The two share buttons sit 40 units left and right of the centre, 80 apart, and are
			// 60 wide, so 20 units lie between them.
			ui.deathScreenTwitterRect = new Rect(-40, 395, 60, 60);
			ui.deathScreenFacebookRect = new Rect(40, 395, 60, 60);
			ui.deathScreenTwitterButton = Tex("twitter");
			ui.deathScreenFacebookButton = Tex("facebook");

			var hud = Make("InGameMenu", ui.transform);
			ui.inGameMenu = hud.transform;
			var game = Make("GameController").AddComponent<GameController>();
			game.timeScale = 1;
			// Four empty slots that the game fills in later.
			game.henpower = new GameObject[4];
			// GUIText positions are viewport fractions from the bottom-left. Left items at x 0.05
			// and right items at 0.95 sit near the sides, and y 0.97 is near the top.
			game.scoreText = Text("Score", hud, 0.05f, 0.97f, "0");
			game.multiplierText = Text("Multiplier", hud, 0.05f, 0.92f, "1x");
			game.bottlesText = Text("Footballs", hud, 0.95f, 0.97f, "0");
			Text("Timer", hud, 0.95f, 0.92f, "00:00").gameObject.AddComponent<timer>();
			Text("alphabet text", hud, 0.95f, 0.87f, "0");
			// The bar and both of its images share the point (0.5, 0.85). The width 0.4 is a
			// viewport fraction.
			ui.alcoholBar.position = new Vector3(0.5f, 0.85f, 0);
			ui.alcoholBar.width = 0.4f;
			ui.alcoholBar.background = Image("BarBackground", hud, 0.5f, 0.85f, Tex("bar-background"));
			ui.alcoholBar.foreground = Image("BarForeground", hud, 0.5f, 0.85f, Tex("bar-foreground"));
			var countdown = Image("Countdown", null, 0.5f, 0.5f, null);
			// Hidden until the game shows the countdown.
			countdown.enabled = false;
			game.countdownTexture = countdown;

			var pause = Make("PauseMenu", ui.transform);
			ui.pausedMenu = pause.transform;
			var pauseScreen = pause.AddComponent<MenuScreen>();
			pauseScreen.menuSkin = ui.menuSkin;
			pauseScreen.background = Tex("pause-background");
			pauseScreen.header = new MenuScreen.MenuText { font = new Font("header"), position = new Vector2(0.5f, 0.92f), text = "Paused" };
			pauseScreen.clouds.Add(new MenuScreen.MenuCloud { image = Tex("cloud"), speed = 0.03f, startingPos = new Vector2(0.2f, 0.8f) });
			pauseScreen.cloudsSize = 0.002f;
			pauseScreen.scrollSmoothness = 4;
			var death = Make("DeathScreenMenu", ui.transform);
			ui.deathScreenMenu = death.transform;
			Image("DeathBackground", death, 0.5f, 0.5f, Tex("death-background"));
			ui.NoneMenu = Make("NoneMenu", ui.transform).transform;

			var highscore = Image("NewHighscore", null, -1.7f, 0.6f, Tex("new-highscore"));
			// Its x of -1.7 is outside the 0..1 viewport range, left of the screen, and its alpha
			// 0 makes it invisible at the start.
			highscore.color = new Color(0.5f, 0.5f, 0.5f, 0);
			highscore.gameObject.AddComponent<NewHighscore>();

			// The player: the object PersonController moves along the parts, Person its lane and height.
			var player = Make("Player", null, 0, 0, StartZ);
			player.tag = "MainPlayer";
			var person = player.AddComponent<PersonController>();
			player.AddComponent<Character>();
			player.AddComponent<ResettableObject>();
			var personObj = Make("Person", player.transform, 0, PersonHeight, 0);
			personObj.AddComponent<ResettableObject>();
			var character = Make("Character", personObj.transform);
			Make("Holder", character.transform);
			var effects = Make("SpecialEffects", character.transform, 0, -1, 0);
			// With the player at y 0 and z 4, the local (0, 9, -12) puts the following camera at
			// world (0, 9, -8), the same place as CameraStart. The next lines copy its 15° tilt.
			var following = Make("FollowingCamera", player.transform, 0, 9, -12);
			following.tag = "MainCamera";
			following.transform.localRotation = speed.CameraTransform.rotation;
			following.AddComponent<ResettableObject>();
			var flash = Image("Flash", null, 0.5f, 0.5f, Tex("flash"));
			// The flash image starts inactive.
			flash.gameObject.SetActive(false);
			var rebirth = Make("RebirthEffect");
			rebirth.AddComponent<Renderer>();
			var rebirthPrefab = Engine.MakePrefab(rebirth).transform;
			Make("FXBlock").AddComponent<FXBlock>().particlePrefabs = new[] { rebirthPrefab.gameObject };

			person.gameController = game;
			person.person = personObj.transform;
			person.followingCamera = following.AddComponent<Camera>();
			// This camera sits 1.5 below the person's height and 0.5 behind the root, at local y
			// 3.5.
			person.personCamera = Make("PersonCamera", player.transform, 0, PersonHeight - 1.5f, -0.5f).AddComponent<Camera>();
			person.inputController = input;
			person.terrainController = terrain;
			person.asideMovingSpeed = 4;
			person.stripeWidth = LaneWidth;
			// Stripe limits -1..1 with a stripe width of 3 give the three lane centres, -3, 0 and
			// 3.
			person.minStripe = -1;
			person.maxStripe = 1;
			person.followingCameraCoeficient = 0.5f;
			person.followingCameraSmoothRate = 10;
			person.collideRadius = 1;
			person.alcoholDecSpeed = 15;
			person.alcoholText = Text("Alcohol", hud, 0.5f, 0.9f, "");
			person.flashTexture = flash.transform;
			person.specialEffects.MagnetEffect = Effect("MagnetEffect", effects);
			person.specialEffects.ShieldEffect = Effect("ShieldEffect", effects);
			person.specialEffects.WineBoosterEffect = Effect("JuiceEffect", effects);
			person.specialEffects.RebirthEffect = rebirthPrefab;
			person.glovesTexture = Tex("jersey-gloves");
			person.energyTexture = Tex("jersey-juice");
			person.cheeseTexture = Tex("jersey-cheese");
			person.normalTexture = Tex("jersey");
			person.Blue1 = Tex("blue");
			person.playerTexture = new Material { name = "jersey" };

			// The letters on the first parts, before the first hazards, and what counts them.
			var sound = Make("AlphabetSound");
			sound.AddComponent<AudioSource>();
			// One clip for each letter, in index order, matching each letter's AlphabetIndex.
			sound.AddComponent<AlphabetSound>().AlphabetSoundList = new[] { Clip("letter-a"), Clip("letter-b"), Clip("letter-c") };
			var letters = Make("Alphabets");
			letters.AddComponent<textvalue>();
			for (int i = 0; i < 3; i++)
			{
				// Letter i is named by "ABC"[i]. A goes in the middle lane (x 0), B in the left (x
				// -3) and C in the right (x 3), at the person's height 5 and at z 24, 32 and 40.
				var letter = Make("ABC".Substring(i, 1), letters.transform, (i == 0 ? 0 : i == 1 ? -1 : 1) * LaneWidth, PersonHeight, 24 + 8 * i);
				letter.AddComponent<AlphabetScript>().AlphabetIndex = i;
				// A trigger box, so passing through a letter is detected without physical
				// blocking.
				Box(letter, Vector3.zero, new Vector3(1.5f, 1.5f, 0.5f), true);
				letter.AddComponent<Renderer>();
			}
		}

		/// <summary>
		/// The parent is set before the local position, so x, y and z are relative to the parent,
		/// or are world coordinates when the parent is null.
		/// </summary>
		private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>
		/// Every texture made here is 64×64. Only the name tells them apart.
		/// </summary>
		private static Texture2D Tex(string name) { return new Texture2D(64, 64) { name = name }; }
		private static AudioClip Clip(string name) { return new AudioClip { name = name }; }

		private static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
		{
			var box = go.AddComponent<BoxCollider>();
			box.center = center;
			box.size = size;
			box.isTrigger = trigger;
		}

		/// <summary>A GUIText at a viewport point.</summary>
		private static GUIText Text(string name, GameObject parent, float x, float y, string text)
		{
			// Reads parent.transform directly, so the parent must not be null. Each caller passes
			// the HUD.
			var t = Make(name, parent.transform, x, y).AddComponent<GUIText>();
			t.text = text;
			t.font = new Font("hud");
			t.fontSize = 35;
			t.material.color = Color.white;
			return t;
		}

		/// <summary>A GUITexture at a viewport point.</summary>
		private static GUITexture Image(string name, GameObject parent, float x, float y, Texture texture)
		{
			// Unlike Text, a null parent is allowed and leaves the image at the root.
			var t = Make(name, parent == null ? null : parent.transform, x, y).AddComponent<GUITexture>();
			t.texture = texture;
			return t;
		}

		private static SpecialEffect Effect(string name, GameObject parent)
		{
			// Effects are parented to SpecialEffects, which sits 1 below the character.
			var go = Make(name, parent.transform);
			go.AddComponent<Renderer>();
			return go.AddComponent<SpecialEffect>();
		}

		/// <summary>A character prefab: root, "ModelHolder", the animated model, whose second child renders it.</summary>
		private static GameObject Model(string name, string model)
		{
			var root = Make(name);
			// Builds root/ModelHolder/model in one line. The inner call makes ModelHolder under
			// root, and the model is made under it.
			var inner = Make(model, Make("ModelHolder", root.transform).transform);
			var animation = inner.AddComponent<Animation>();
			foreach (var clip in new[] { "flying", "left", "right", "jump", "bend", "fallBoth" })
				animation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
			inner.AddComponent<animationspeed>();
			// Skeleton is made before Mesh, so Mesh, which holds the renderer, is the model's
			// second child.
			Make("Skeleton", inner.transform);
			Make("Mesh", inner.transform).AddComponent<Renderer>().material = new Material { name = name };
			return Engine.MakePrefab(root);
		}

		/// <summary>An obstacle or pick-up prefab: the root at its height above the floor, a child with the trigger box; pick-ups spin.</summary>
		private static Obstacle Prefab(string name, Kind type, Way way, float y, float width, float height)
		{
			var root = Make(name, null, 0, y, 0);
			var obstacle = root.AddComponent<Obstacle>();
			obstacle.Type = type;
			obstacle.AvoidWay = way;
			var body = Make(name + "-body", root.transform);
			// A non-pick-up box is centred height/2 up, so it rises from the root's height. A
			// pick-up box is centred on the root.
			Box(body, new Vector3(0, Obstacle.IsPickUp(type) ? 0 : height / 2, 0), new Vector3(width, height, 1), true);
			body.AddComponent<Renderer>();
			if (Obstacle.IsPickUp(type)) body.AddComponent<SOmobileFX_Rotate>().rotation = new Vector3(0, 180, 0);
			Engine.MakePrefab(root);
			return obstacle;
		}
	}
}
