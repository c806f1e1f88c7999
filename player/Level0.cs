using UnityEngine;

namespace Player
{
	/// <summary>
	/// Builds level 0, the menus, as its scene would hold it. GUI rects are design units of a 320x480
	/// screen (Tools: scaled by Screen.height/480, x the centre's offset from the screen's centre), so at
	/// 640x960 every button and label lies on screen. The character selection is 3-D buttons with
	/// colliders, clicked by name.
	/// </summary>
	public static class Level0
	{
		public static void Build()
		{
			var font = new Font("menu-font");
			var skin = new GUISkin { name = "menu-skin", font = font };
			var inGame = new GUISkin { name = "in-game-skin", font = new Font("score-font") };
			var options = new GUISkin { name = "options-skin", font = font };

			var camera = Make("Main Camera", null, 0, 1, -10).AddComponent<Camera>();
			camera.tag = "MainCamera";
			Make("AudioController").AddComponent<AudioController>().ButtonsSound = new AudioClip { name = "button-click" };
			Make("AdunionEntry").AddComponent<AdunionEntry>();

			var scene = Make("SelectModeSceneController").AddComponent<SelectModeSceneController>();

			scene.mainMenu = Menu("MainMenu", "Menu", skin);
			var main = scene.mainMenu.gameObject.AddComponent<MainMenuController>();
			main.menuSkin = main.playBackButtonSkin = skin;
			main.buttonsPos = new Vector2(0, 300);
			main.buttonsSize = new Vector2(180, 50);
			main.presentsTexture = Tex("presents", 512, 256);
			main.presentsTextureWidth = 200;

			scene.optionsMenu = Menu("OptionsMenu", "Settings", skin);
			var settings = scene.optionsMenu.gameObject.AddComponent<OptionsController>();
			settings.menuSkin = skin;
			settings.optionsMenuSkin = options;
			settings.optionsPos = new Vector2(10, 120);
			settings.optionsPadding = new Vector2(70, 60);
			settings.sliderThumbSize = 20;
			settings.backButtonRect = new Rect(0, 400, 150, 45);

			scene.statsMenu = Menu("StatsMenu", "Stats", skin);
			var stats = scene.statsMenu.gameObject.AddComponent<StatsMenuController>();
			stats.menuSkin = skin;
			stats.inGameSkin = inGame;
			stats.singleHeaderRect = new Rect(0, 60, 300, 50);
			stats.singleTextRect = new Rect(0, 120, 300, 30);
			stats.singleTextPadding = stats.totalTextPadding = new Vector2(150, 35);
			stats.totalHeaderRect = new Rect(0, 240, 300, 50);
			stats.totalTextRect = new Rect(0, 300, 300, 30);
			stats.buttonBackRect = new Rect(0, 420, 150, 45);

			// The store: footballs and Get footballs on top, the list scrolling between, the banner and Back below.
			scene.storeMenu = Menu("StoreMenu", "Store", skin);
			scene.storeMenu.scrollViewRect = new Rect(0, 85, 320, 300);
			scene.storeMenu.scrollHeight = 850;
			var store = scene.storeMenu.gameObject.AddComponent<StoreMenuController>();
			store.menuSkin = skin;
			store.inGameSkin = inGame;
			store.optionsSkin = options;
			store.bottlesFont = store.buttonNameFont = font;
			store.descriptionFont = new Font("description-font");
			store.bottlesIconRect = new Rect(-140, 45, 25, 30);
			store.bottlesRect = new Rect(-75, 45, 100, 30);
			store.getBottlesButtonRect = new Rect(85, 45, 140, 30);
			store.bannerRect = new Rect(0, 390, 300, 40);
			store.backButtonRect = new Rect(0, 435, 120, 40);
			store.labelsRect = new Rect(0, 0, 300, 35);
			store.labelsBottomPadding = 40;
			store.buttonsPadding = 75;
			store.labelsTopPadding = 80;
			store.buttonsInfo = Row(70, new Rect(-5, 45, 170, 22));
			store.buttonsCheckedInfo = Row(100, new Rect(5, 58, 250, 35));
			store.buttonBackground = Tex("store-row", 300, 70);
			store.iconBackground = Tex("icon-background", 50, 50);
			store.bottleIcon = Tex("football-icon", 32, 32);
			store.levelIconOn = Tex("level-on", 12, 12);
			store.levelIconOff = Tex("level-off", 12, 12);
			store.bannerTexture = Tex("store-banner", 300, 40);
			store.customGUIStyle = new GUIStyle { name = "banner", normal = { background = store.bannerTexture } };

			scene.bottlesMenu = Menu("BottlesMenu", "Get footballs", skin);
			scene.bottlesMenu.gameObject.AddComponent<BottlesMenuController>().menuSkin = skin;
			scene.locationMenu = Menu("LocationMenu", "Choose mode", skin);
			scene.locationMenu.gameObject.AddComponent<LocationMenuController>().menuSkin = skin;

			// The 3-D main screen: the selection button under the main-menu root, the character on a turning ground.
			var root = Make("MainMenuRoot");
			root.AddComponent<selectionvalue>();
			var open = Make("Character selection", root.transform, 0, -2.5f, 0);
			var ground = Make("Ground", null, 0, -1, 3);
			ground.AddComponent<GroundRotate>();
			var shown = Make("MainScreenCharacter", ground.transform, 0, 0, 0);

			// The selection panel, hidden until opened: next/previous, select, back and the four characters.
			var panel = Make("SelectionPanel", null, 0, 0, 0);
			var next = Make("next", panel.transform, 2, 0, 0);
			var previous = Make("privious", panel.transform, -2, 0, 0);
			var select = Make("selectchar", panel.transform, 0, -2.5f, 0);
			var back = Make("back", panel.transform, -2, 3.5f, 0);
			var characters = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				characters[i] = Make("Character" + (i + 1), panel.transform, 0, 0, 1);
				characters[i].SetActive(i == 0);
			}
			previous.SetActive(false);
			panel.SetActive(false);

			foreach (var button in new[] { open, next, previous, select, back })
			{
				button.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 0.2f);
				var c = button.AddComponent<Characterselection>();
				c.mainmenu = root;
				c.selectionpanel = panel;
				c.selectbutton = open;
				c.character = characters;
				c.nextpriviousbutton = new[] { next, previous };
				c.locationpanel = scene.locationMenu.gameObject;
				c.mainscreencharacter = shown;
			}
		}

		private static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
		{
			var go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		private static Texture2D Tex(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }

		/// <summary>A menu screen: its header, background and two clouds (every screen has as many, SetUiType carries them over).</summary>
		private static MenuScreen Menu(string name, string title, GUISkin skin)
		{
			var menu = Make(name).AddComponent<MenuScreen>();
			menu.menuSkin = skin;
			menu.background = Tex("menu-background", 64, 96);
			menu.header = new MenuScreen.MenuText { font = new Font("header-font"), position = new Vector2(0.5f, 0.95f), text = title };
			menu.cloudsSize = 0.002f;
			menu.scrollSmoothness = 4;
			var cloud = Tex("cloud", 128, 64);
			menu.clouds.Add(new MenuScreen.MenuCloud { image = cloud, speed = 0.02f, startingPos = new Vector2(0.1f, 0.8f) });
			menu.clouds.Add(new MenuScreen.MenuCloud { image = cloud, speed = 0.03f, startingPos = new Vector2(0.6f, 0.7f) });
			return menu;
		}

		/// <summary>A store row of the given height: icon left, name and level pips or description, price and Buy right.</summary>
		private static StoreMenuController.StoreButtonInfo Row(float height, Rect description)
		{
			return new StoreMenuController.StoreButtonInfo
			{
				backgroundRect = new Rect(0, 0, 300, height),
				iconRect = new Rect(-120, 8, 50, 45),
				nameRect = new Rect(-10, 2, 160, 25),
				levelIconRect = new Rect(-75, 32, 12, 12),
				levelIconPaddingX = 16,
				descriptionRect = description,
				bottlesRect = new Rect(90, 35, 80, 20),
				bottleIconRect = new Rect(140, 35, 16, 16),
				buyButtonRect = new Rect(110, 5, 70, 25),
			};
		}
	}
}
