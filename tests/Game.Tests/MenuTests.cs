using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Level 0 through the host as a user taps (at 640x960 unless StartOn says otherwise): what a user does, then the rules it rests on.</summary>
	public class MenuTests : IDisposable
	{
		/// <summary>
		/// The dialog text the store shows when the balance is below an item's price; tests check
		/// both that it appears and that OK removes it.
		/// </summary>
		private const string TooFew = "Sorry, you have too few footballs to purchase the item.";
		/// <summary>
		/// Console.Out as it was before the constructor replaced it, restored in Dispose so output
		/// after this test reaches the real console again.
		/// </summary>
		private readonly TextWriter console = Console.Out;
		/// <summary>
		/// Takes everything printed to Console.Out for the test's whole life, so a Contains check
		/// on output.ToString() also matches lines printed by earlier steps of the same test.
		/// </summary>
		private readonly StringWriter output = new StringWriter();
		/// <summary>
		/// GetTempFileName creates an empty file at once; StartOn overwrites it, and Dispose
		/// deletes it.
		/// </summary>
		private readonly string prefs = Path.GetTempFileName();
		private Host host;

		public MenuTests()
		{
			// Pins the culture, so numbers formatted with the current culture group with commas,
			// as expected labels such as "1,234" and "4,200" need.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			// Done before any Host exists, so nothing the player prints is missed.
			Console.SetOut(output);
		}

		public void Dispose()
		{
			Console.SetOut(console);
			File.Delete(prefs);
		}

		/// <summary>Starts the player from a prefs file holding the given "key=int" values.</summary>
		private void Start(params string[] ints) { StartOn(640, 960, ints); }

		private void StartOn(int width, int height, params string[] ints)
		{
			// Each "key=value" becomes a tab-separated "key, int, value" line, the form
			// PlayerPrefs.Path reads back as an int; for example "TotalBottles=4200" is stored as
			// the int 4200. With no values the file is emptied, so every key reads its default.
			File.WriteAllLines(prefs, ints.Select(s => s.Replace("=", "\tint\t")));
			// A new Host on each call, so MainMenuShowsItsButtons can start a second time at
			// another screen size within one test.
			host = new Host(width, height, prefs, 1);
		}

		private string Tap(string text)
		{
			// Fails the test when the host's reply says "no element", so a missing button is
			// reported where it was tapped; the reply is returned for checks on sounds and similar
			// lines.
			var screen = host.Run("tap " + text);
			Assert.DoesNotContain("no element", screen);
			return screen;
		}

		/// <summary>
		/// Goes by object name rather than drawn text, and fails when the host replies that no
		/// active object has that name.
		/// </summary>
		private void Click(string name) { Assert.DoesNotContain("no active object", host.Run("click " + name)); }

		private static bool Shows(string kind, string text) { return Engine.Drawn.Any(e => e.Kind == kind && e.Text == text); }
		private static bool Active(string name) { return GameObject.Find(name) != null; }

		/// <summary>The store's row of that item, scrolled into view: the elements drawn level with its name.</summary>
		private DrawnElement[] Row(string item)
		{
			// Until the whole row lies above the list's bottom (y 770); the list eases on a few frames after a swipe.
			for (int i = 0; i < 5 && !Engine.Drawn.Any(e => e.Text == item && e.Rect.y + 130 < 770); i++) { host.Swipe("up"); host.Frames(3); }
			// First throws when the name is still not drawn after the five swipes, so an item that
			// cannot be scrolled into view fails here.
			var name = Engine.Drawn.First(e => e.Text == item);
			// The row is the band from 10 above the name's top to 130 below it; a name at y 600
			// takes elements with 590 <= y < 730, which catches the price, the "[level-on]" pips
			// and the buy button drawn beside it.
			return Engine.Drawn.Where(e => e.Rect.y >= name.Rect.y - 10 && e.Rect.y < name.Rect.y + 130).ToArray();
		}

		/// <summary>Taps the row's buy button: the first button of the row, drawn with no text, also after the item is bought.</summary>
		private DrawnElement[] TapBuy(string item)
		{
			// Taps the button's center, then waits three frames so the purchase and any dialog are
			// drawn before the row is read again.
			Engine.Tap(Row(item).First(e => e.Kind == "Button" && e.Text == "").Rect.center);
			host.Frames(3);
			// Row runs again, scrolling if needed, so callers see the row as it stands after the
			// tap.
			return Row(item);
		}

		private static bool Has(DrawnElement[] row, string text) { return row.Any(e => e.Text == text); }

		// What a user does

		[Fact]
		public void MainMenuShowsItsButtons()
		{
			Start();
			// The button text is the assertion message, naming which button is missing.
			foreach (var b in new[] { "Settings", "Stats", "Upgrade", "L.Board", "Play", "MultiPlayer" }) Assert.True(Shows("Button", b), b);
			Assert.Empty(Engine.Errors);
			// Up to 520 high the bottom buttons still show whole (Drawn holds what lies on screen).
			StartOn(320, 480);
			// Single also fails when a button is absent or drawn twice, so each must be on screen
			// once and full height.
			foreach (var b in new[] { "Upgrade", "L.Board" }) Assert.Equal(60, Engine.Drawn.Single(e => e.Text == b).Rect.height);
		}

		[Fact]
		public void SettingsSliderSetsTheVolumeAndBackReturns()
		{
			Start();
			Tap("Settings");
			Assert.True(Shows("Label", "Tutorial"));
			var slider = Engine.Drawn.Single(e => e.Kind == "Slider").Rect;
			// Taps a quarter of the way along the slider at its vertical middle; the expected 0.25
			// below assumes the slider runs from 0 to 1.
			Engine.Tap(new Vector2(slider.x + slider.width / 4, slider.center.y));
			host.Frames(3);
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicVolume"), 2);
			// Tap's returned reply carries the click sound played when Back is pressed.
			Assert.Contains("sound button-click", Tap("Back"));
			Assert.True(Shows("Button", "Play"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void StatsShowRecordsAndTotals()
		{
			Start("HighestScore=1234", "TotalGames=7", "TotalBottles=56");
			Tap("Stats");
			// HighestScore 1234 is shown grouped as "1,234"; 7 and 56 are too small to group.
			foreach (var l in new[] { "Single Run", "Highest Score:", "1,234", "All Time", "7", "Total Footballs:", "56" }) Assert.True(Shows("Label", l), l);
			Tap("Back");
			Assert.True(Shows("Button", "Play"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void StoreListsUpgradesJerseysAndSurvivalMode()
		{
			Start("TotalBottles=4200");
			Tap("Upgrade");
			// The balance from TotalBottles=4200 is shown grouped.
			Assert.True(Shows("Label", "4,200"));
			Assert.True(Has(Row("Wide Receiver gloves"), "1,000"));
			Assert.True(Has(Row("Away Jersey"), "25,000"));
			Assert.True(Has(Row("Survival Mode"), "50,000"));
			Tap("Back");
			Assert.True(Shows("Button", "Play"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void GetFootballsAndTheBannerAreRefusedByBilling()
		{
			Start();
			Tap("Upgrade");
			Tap("Get footballs");
			// The pack text is the assertion message, naming the missing pack.
			foreach (var pack in new[] { "7,500", "20,000", "45,000", "120,000", "350,000" }) Assert.True(Shows("Button", pack + " footballs"), pack);
			Tap("20,000 footballs");
			// The failed purchase is read from printed output, and the balance check below shows
			// nothing was credited.
			Assert.Contains("Google Play billing: purchase of com.waterfootball.20000 failed", output.ToString());
			Tap("Back");
			// The banner asks for the 7,500 pack, as the product id in the printed line shows.
			Tap("store-banner");
			Assert.Contains("Google Play billing: purchase of com.waterfootball.7500 failed", output.ToString());
			Assert.Equal(0, PlayerPrefs.GetInt("TotalBottles"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PaidPackCreditsItsFootballsOnce()
		{
			Start("TotalBottles=100");
			// Set before the taps, so both pack purchases below go through.
			GoogleIAB.PayForTests = true;
			Tap("Upgrade");
			Tap("Get footballs");
			Tap("20,000 footballs");
			Tap("7,500 footballs");
			// 100 + 20,000 + 7,500 = 27,600, so each pack is credited once.
			Assert.Equal(27600, PlayerPrefs.GetInt("TotalBottles"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void LeaderboardShowsTheHighestScore()
		{
			Start("HighestScore=4321");
			Tap("L.Board");
			// The line follows Local.ShowLeaderboardUI's format with the title "Google Play
			// Games", and the score shown is the HighestScore from prefs.
			Assert.Contains("Google Play Games leaderboard: YOUR_LEADERBOARD_ID #1 Local Player 4321", output.ToString());
		}

		[Fact]
		public void ChosenCharacterIsKeptForTheRun()
		{
			Start();
			Click("Character selection");
			Assert.True(Active("SelectionPanel") && Active("Character1") && !Active("MainMenuRoot") && !Active("MainScreenCharacter"));
			Click("next");
			Click("selectchar");
			// "j" holds the chosen index; one "next" from the first character makes it 1.
			Assert.Equal(1, PlayerPrefs.GetInt("j"));
			Assert.True(!Active("SelectionPanel") && Active("Character selection") && Active("MainScreenCharacter"));
			Click("Character selection");
			Click("back");
			Assert.True(!Active("SelectionPanel") && Active("Character selection"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PlayNormalStartsARun()
		{
			Start();
			Tap("Play");
			// The interstitial is printed when Play is tapped, before the mode choice is drawn.
			Assert.Contains("Ad: an interstitial ad would show here", output.ToString());
			Assert.True(Shows("Button", "Survival"));
			Assert.Empty(Engine.Errors);
			Tap("Normal");
			// Choosing Normal loads level 1 and stores the mode.
			Assert.Equal(1, Engine.LoadedLevel);
			Assert.Equal((int)GameController.GameMode.Normal, PlayerPrefs.GetInt("GameMode"));
		}

		[Fact]
		public void MultiPlayerStartsATournamentRun()
		{
			Start();
			Tap("MultiPlayer");
			Assert.Contains("Nextpeer: tournament started", output.ToString());
			Assert.Equal(1, Engine.LoadedLevel);
		}

		[Fact]
		public void BackKeyQuits()
		{
			Start();
			host.Run("key Escape");
			Assert.True(host.Quit);
		}

		// The store's upgrade

		[Fact]
		public void UpgradeTakesItsPriceLightsAPipAndRaisesTheNextPrice()
		{
			// The first glove level costs 1,000: 1,500 leaves 500, one pip lights and the next
			// price shown is 3,000.
			Start("TotalBottles=1500");
			Tap("Upgrade");
			var row = TapBuy("Wide Receiver gloves");
			Assert.Equal(1, row.Count(e => e.Text == "[level-on]"));
			Assert.True(Has(row, "3,000") && Shows("Label", "500"));
			Assert.Equal(1, PlayerPrefs.GetInt("GloveLevel"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TopLevelIsMarkedBoughtAndCostsNoMore()
		{
			// At level 4 the stored price is 15,000; buying the fifth level leaves 20,000 - 15,000
			// = 5,000, and a second tap at the top level charges nothing and opens no dialog.
			Start("GloveLevel=4", "GloveBottlesCount=15000", "TotalBottles=20000");
			Tap("Upgrade");
			var row = TapBuy("Wide Receiver gloves");
			Assert.Equal(5, row.Count(e => e.Text == "[level-on]"));
			Assert.True(Has(row, "Bought") && !Has(row, "Buy"));
			Assert.Equal(1, PlayerPrefs.GetInt("GloveIsBought"));
			TapBuy("Wide Receiver gloves");
			Assert.Equal(5000, PlayerPrefs.GetInt("TotalBottles"));
			Assert.False(Shows("Label", TooFew));
		}

		[Fact]
		public void TooFewFootballsShowsTheDialogUntilOK()
		{
			// 999 is one short of the 1,000 price, so nothing is charged and the level stays 0.
			Start("TotalBottles=999");
			Tap("Upgrade");
			TapBuy("Wide Receiver gloves");
			// Back is hidden while the dialog is open and comes back after OK.
			Assert.True(Shows("Label", TooFew) && !Shows("Button", "Back"));
			Assert.Equal(999, PlayerPrefs.GetInt("TotalBottles"));
			Assert.Equal(0, PlayerPrefs.GetInt("GloveLevel"));
			Tap("OK");
			Assert.True(!Shows("Label", TooFew) && Shows("Button", "Back"));
			Tap("Back");
			Assert.True(Shows("Button", "Play"));
			Assert.Empty(Engine.Errors);
		}

		// Jerseys and Survival Mode

		[Fact]
		public void BoughtJerseyIsActiveAndGivesItsLives()
		{
			// The Away Jersey costs 25,000: 60,000 leaves 35,000, and buying it again charges
			// nothing.
			Start("TotalBottles=60000");
			Tap("Upgrade");
			Assert.True(Has(TapBuy("Away Jersey"), "Active"));
			// Only one row may say "Active", so the bought jersey is the only active item.
			Assert.Single(Engine.Drawn, e => e.Text == "Active");
			Assert.Equal((int)PersonController.PlayerVehicle.HoverBoard, PlayerPrefs.GetInt(StoreMenuController.PlayerVehicleKey));
			Assert.Equal(35000, PlayerPrefs.GetInt("TotalBottles"));
			TapBuy("Away Jersey");
			Assert.Equal(35000, PlayerPrefs.GetInt("TotalBottles"));
			Tap("Back");
			Tap("Play");
			Tap("Normal");
			// Two frames let level 1 be built and start before Lives is compared with the jersey's
			// entry in the lives table.
			host.Frames(2);
			Assert.Equal(PersonController.PlayerVehicleLives[(int)PersonController.PlayerVehicle.HoverBoard], PersonController.Lives);
		}

		[Fact]
		public void SurvivalIsLockedUntilBought()
		{
			// Survival costs 50,000, so 100,000 leaves 50,000 and a second buy leaves it
			// unchanged.
			Start("TotalBottles=100000");
			Tap("Play");
			Tap("Survival");
			Assert.True(Shows("Label", "Survival Mode is locked. Unlock it in the store."));
			Tap("OK");
			Tap("Back");
			// The locked mode loaded nothing; level 0 is still the loaded one.
			Assert.Equal(0, Engine.LoadedLevel);
			Tap("Upgrade");
			Assert.True(Has(TapBuy("Survival Mode"), "Bought"));
			Assert.Equal(50000, PlayerPrefs.GetInt("TotalBottles"));
			TapBuy("Survival Mode");
			Assert.Equal(50000, PlayerPrefs.GetInt("TotalBottles"));
			Tap("Back");
			Tap("Play");
			Tap("Survival");
			Assert.Equal(1, Engine.LoadedLevel);
			Assert.Equal((int)GameController.GameMode.Survival, PlayerPrefs.GetInt("GameMode"));
		}

		// Settings and the character selection

		[Fact]
		public void TutorialChoiceIsKeptOnlyOnBack()
		{
			Start();
			Tap("Settings");
			// The button toggles its text at once, but the "Tutorial" key is written only when
			// Back is pressed, and then as 0 for off.
			Tap("On");
			Assert.True(Shows("Button", "Off"));
			Assert.False(PlayerPrefs.HasKey("Tutorial"));
			Tap("Back");
			Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
			Tap("Settings");
			Assert.True(Shows("Button", "Off"));
		}

		[Fact]
		public void CharacterSelectionKeepsItsIndexAndHidesUnderMenus()
		{
			// 1201 to 1999 high, where Settings too hides the selection button.
			StartOn(1024, 1536);
			// On the first character there is no "privious" button.
			Click("Character selection");
			Assert.False(Active("privious"));
			Click("next");
			Click("next");
			Click("privious");
			// next, next, privious ends on index 1, shown as Character2.
			Assert.Equal(1, PlayerPrefs.GetInt("j"));
			Assert.True(Active("Character2") && !Active("Character1") && !Active("Character3"));
			Click("next");
			Click("next");
			// Two more steps reach Character4, the last one, where "next" is hidden.
			Assert.True(Active("Character4") && !Active("next"));
			// Opened again, the panel starts over at the first character.
			Click("back");
			Click("Character selection");
			Assert.True(Active("Character1") && !Active("Character4") && !Active("privious") && Active("next"));
			Click("back");
			// At this height each of these menus hides the selection button while open, and Back
			// shows it again.
			foreach (var menu in new[] { "Settings", "Stats", "Upgrade" })
			{
				Tap(menu);
				Assert.False(Active("Character selection"), menu);
				Tap("Back");
				Assert.True(Active("Character selection"), menu);
			}
			Assert.Empty(Engine.Errors);
		}
	}
}
