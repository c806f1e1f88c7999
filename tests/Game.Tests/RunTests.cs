/*
 * Plays level 1 runs end to end through a headless Host, the same way a user would. Each test
 * writes a prefs file, starts the Host on it and taps into a run. Many tests then clear the
 * generated obstacles and place their own. Frames are advanced with RunTo or Wait, and the test
 * checks the screen text, the sounds heard, the singleton state and the saved prefs. The tests
 * share static state (the controller singletons and PersonController.stopped), so test
 * parallelization is turned off for the whole assembly.
 */
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using Kind = Obstacle.ObstacleType;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Level 1, a run, reached through the menu as a user does: tap Play, then Normal or Survival. What a
	/// user cannot arrange (what lies on the track) is placed through ObstaclesController; parts are 8
	/// long, an obstacle on part k stands at z 8k+4, lanes are -1, 0, 1.
	/// </summary>
	public class RunTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own temp prefs file,
		/// and Dispose deletes it.
		/// </summary>
		private readonly string prefs = Path.GetTempFileName();
		/// <summary>
		/// Only Start assigns this, so every test must call Start before any helper that uses host.
		/// </summary>
		private Host host;

		/// <summary>
		/// These properties read the singleton on every access and never cache it.
		/// </summary>
		private static PersonController P { get { return PersonController.Instance; } }
		private static StatsController Stats { get { return StatsController.Instance; } }
		private static float Z { get { return P.Person.position.z; } }

		/// <summary>Writes the prefs (key, type, value triples), starts the player and taps into a run.</summary>
		private string Start(string mode = "Normal", params string[] prefLines)
		{
			// Every space becomes a tab, so "HighestScore int 5" is written as a tab-separated
			// triple. For the same reason, a key that contains a space cannot be passed here. With
			// no lines given, the file is written empty.
			File.WriteAllLines(prefs, prefLines.Select(l => l.Replace(' ', '\t')));
			host = new Host(640, 960, prefs, 1);
			host.Run("tap Play");
			// The screen from the mode tap is returned so that a caller can check what starting
			// the run produced, such as the music.
			var screen = host.Run("tap " + mode);
			// Level 1 being loaded is the proof that the taps really started a run.
			Assert.Equal(1, Engine.LoadedLevel);
			return screen;
		}

		/// <summary>Places a dragon two parts ahead in the person's lane and runs past it, or until the run stops.</summary>
		private void DragonAhead()
		{
			// Two parts ahead leaves room to reach the dragon. For example, on part 5 the dragon
			// goes on part 7 at z 60, and RunTo stops at z 66.
			var part = TerrainController.Instance.PlayerPartIndex + 2;
			Place(Kind.Dragon, P.CurrentStripe, part);
			RunTo(8 * part + 10);
		}

		/// <summary>The death screen comes 1.5 s after the crash.</summary>
		private void WaitForDeathScreen() { host.Wait(1.6f); }

		/// <summary>Takes the generated obstacles off the track, so that a test places its own.</summary>
		private static void ClearTrack()
		{
			// Removing the requests stops generated obstacles that are still to come, and hiding
			// takes off those already spawned. Obstacles placed after this call are kept.
			ObstaclesController.RemoveObstacleRequests(0, 100000);
			ObstaclesController.HideCurrentObstacles();
		}

		private static void Place(Kind kind, int lane, int part) { ObstaclesController.AddObstacleRequest(kind, lane, part); }

		/// <summary>Runs frames until the person reaches z or the run stops (at most 20 s).</summary>
		private void RunTo(float z)
		{
			// The loop ends on whichever comes first: 600 frames, reaching z, or the stop flag. A
			// crash therefore ends it early, and callers assert stopped afterwards.
			for (int i = 0; i < 600 && Z < z && !PersonController.stopped; i++) host.Frames(1);
		}

		/// <summary>What stands on the track: part, lane and kind.</summary>
		private static (int part, int lane, Kind kind)[] Placed()
		{
			// The lane is the local x divided by LaneWidth and rounded, so an x of -LaneWidth
			// gives lane -1. The part comes from the parent TerrainPart.
			return Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Obstacle>() != null)
				.Select(o => (o.transform.parent.GetComponent<TerrainPart>().IndexNumber,
					Mathf.RoundToInt(o.transform.localPosition.x / Level1.LaneWidth), o.GetComponent<Obstacle>().Type)).ToArray();
		}

		private string Screen() { return host.Screen(); }
		/// <summary>
		/// Clearing after joining means each call returns only the sounds played since the previous
		/// call.
		/// </summary>
		private static string Heard() { var s = string.Join("\n", Audio.Played); Audio.Played.Clear(); return s; }
		private static int Pref(string key) { return PlayerPrefs.GetInt(key); }
		/// <summary>
		/// Unity's GameObject.Find returns only active objects, so an effect that has been
		/// deactivated counts as absent.
		/// </summary>
		private static bool Active(string name) { return GameObject.Find(name) != null; }

		public void Dispose()
		{
			// Only the prefs file is removed here; host is left as it is.
			File.Delete(prefs);
		}

		#region What a user does

		[Fact]
		public void HudCountsDistanceAndFootballs()
		{
			Start();
			// The score starts at zero.
			Assert.Contains("Text Score \"0\"", Screen());
			// The first section's footballs show the free lane; steer there before reaching it.
			var lane = Mathf.RoundToInt(GameObject.Find("football(Clone)").transform.position.x / Level1.LaneWidth);
			// The person starts in lane 0, so one swipe reaches either side lane.
			if (lane != 0) host.Run(lane < 0 ? "swipe left" : "swipe right");
			// z 90 lies on part 11, just past the footballs on parts 6 to 10.
			RunTo(8 * 11 + 2);
			var screen = Screen();
			Assert.Equal(11, Stats.Distance);
			Assert.Equal(5, Stats.BottlesCount);
			Assert.Contains("Text Footballs \"5\"", screen);
			// 11 parts at 10 points plus 5 footballs at 5 points gives 135 at 1x.
			Assert.Contains("Text Score \"" + (11 * 10 + 5 * 5) + "\"", screen);
			Assert.Contains("Text Multiplier \"1x\"", screen);
			Assert.Contains("Text Alcohol \"Alcohol: 100%\"", screen);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SwipeChangesLaneAndPassesADragon()
		{
			Start();
			ClearTrack();
			Place(Kind.Dragon, 0, 3);
			// The dragon on part 3 stands at z 28 in lane 0. The swipe moves the person to lane -1
			// long before that.
			host.Run("swipe left");
			host.Wait(0.5f);
			Assert.Equal(-1, P.CurrentStripe);
			Assert.Equal(-Level1.LaneWidth, P.Person.localPosition.x, 2);
			// z 34 lies past the dragon. The run is still going only because the lane change
			// worked.
			RunTo(8 * 3 + 10);
			Assert.False(PersonController.stopped);
			host.Run("swipe right");
			host.Wait(0.5f);
			Assert.Equal(0, P.Person.localPosition.x, 2);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void JumpPassesABarrierAndDuckPassesAnArch()
		{
			Start();
			ClearTrack();
			Place(Kind.Obstacle, 0, 3);
			Place(Kind.Arc, 0, 5);
			// z 23 is 5 before the barrier at z 28, so the jump is already under way when the
			// person reaches it.
			RunTo(8 * 3 + 4 - 5);
			host.Run("swipe up");
			Assert.True(P.Person.position.y > Level1.PersonHeight);
			// z 40 is 4 before the arch at z 44.
			RunTo(8 * 5 + 4 - 4);
			host.Run("swipe down");
			Assert.True(P.Person.position.y < Level1.PersonHeight);
			// At z 50 both obstacles are passed. After 0.5 s the person is back at normal height.
			RunTo(8 * 5 + 10);
			host.Wait(0.5f);
			Assert.False(PersonController.stopped);
			Assert.Equal(Level1.PersonHeight, P.Person.position.y, 2);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void GlovesDrawFootballsInFromAnotherLaneUntilTheyEnd()
		{
			// A short gloves duration lets the effect end within the test.
			Start("Normal", "PowerUpDurationGoldenStaff int 2");
			ClearTrack();
			// The footballs lie in lanes 1 and -1 while the person stays in lane 0. A count of 2
			// therefore shows that both were drawn in.
			Place(Kind.GoldenStaff, 0, 2);
			Place(Kind.Alcohol, 1, 4);
			Place(Kind.Alcohol, -1, 5);
			RunTo(8 * 2 + 6);
			var screen = Screen();
			Assert.Contains("sound magnet", screen);
			Assert.Contains("Button [gloves-icon]", screen);
			Assert.True(Active("MagnetEffect"));
			RunTo(8 * 5 + 6);
			Assert.Equal(2, Stats.BottlesCount);
			host.Wait(1.5f);
			Assert.False(P.IsPowerUp());
			Assert.DoesNotContain("gloves-icon", Screen());
			Assert.False(Active("MagnetEffect"));
			// The new football is three parts ahead in another lane. The count staying at 2 shows
			// that the pull ended with the gloves.
			Place(Kind.Alcohol, 1, TerrainController.Instance.PlayerPartIndex + 3);
			host.Wait(1.5f);
			Assert.Equal(2, Stats.BottlesCount);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void JuiceDoublesFootballsAndRaisesTheMultiplierUntilItEnds()
		{
			Start("Normal", "PowerUpDurationWineBooster int 2");
			ClearTrack();
			// The juice is on part 2 and a football on part 4, both in lane 0.
			Place(Kind.WineBooster, 0, 2);
			Place(Kind.Alcohol, 0, 4);
			RunTo(8 * 4 + 6);
			var screen = Screen();
			Assert.Contains("sound juice", screen);
			Assert.Contains("Button [juice-icon]", screen);
			Assert.Contains("Text Multiplier \"2x\"", screen);
			Assert.True(Active("JuiceEffect"));
			// One football counts as 2 while the juice is on.
			Assert.Equal(2, Stats.BottlesCount);
			// This is 20 + 40 + 20 = 80, with the parts and footballs after the juice taken at 2x.
			Assert.Equal(2 * 10 + 2 * 10 * 2 + 2 * 5 * 2, Stats.Score);
			host.Wait(1.5f);
			Assert.False(Active("JuiceEffect"));
			Place(Kind.Alcohol, 0, TerrainController.Instance.PlayerPartIndex + 2);
			host.Wait(1);
			// After the juice ends, one football adds one.
			Assert.Equal(3, Stats.BottlesCount);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void RoyalPassesHazardsUntilItEnds()
		{
			Start("Normal", "PowerUpDurationTigerClaw int 2");
			ClearTrack();
			Place(Kind.Claw, 0, 2);
			// The claw on part 2 comes before the dragon on part 4, so the dragon is met while
			// royal is on.
			Place(Kind.Dragon, 0, 4);
			RunTo(8 * 4 + 10);
			Assert.Contains("sound royal", Heard());
			Assert.False(PersonController.stopped);
			Assert.Contains("Button [royal-icon]", Screen());
			Assert.True(Active("ShieldEffect"));
			host.Wait(1);
			Assert.False(Active("ShieldEffect"));
			// Once the shield is gone, the next dragon ends the run.
			DragonAhead();
			Assert.True(PersonController.stopped);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void MascotRideFliesOverTheTrackUntilThePortalEnd()
		{
			Start("Normal", "PowerUpDurationWormHole int 2");
			// There is no ClearTrack here, so generated footballs are still on the track. The next
			// line shows they are present before the ride clears them.
			Place(Kind.Portal, 0, 2);
			Assert.Contains(Placed(), o => o.kind == Kind.Alcohol);
			RunTo(8 * 2 + 6);
			// One more frame lets the ride take effect before the screen is read.
			host.Frames(1);
			var screen = Screen();
			Assert.Contains("sound mascot", screen);
			Assert.Contains("Button [mascot-icon]", screen);
			Assert.Contains("Texture Flash [flash]", screen);
			var holder = P.Character.Find("Holder");
			// During the ride, the newest child of Holder is the rooster model.
			Assert.Equal("Rooster(Clone)", holder.GetChild(holder.childCount - 1).name);
			Assert.Equal(Level1.PersonHeight + SpeedProperties.Instance.cameraDeltaY, P.Person.position.y, 2);
			// What stood ahead is gone, and the portal end stands where the ride will end.
			Assert.Equal(Kind.PortalEnd, Placed().Single().kind);
			var end = GameObject.Find("portal-end(Clone)");
			// Hazards met on the ride do not stop it.
			DragonAhead();
			Assert.False(PersonController.stopped);
			// At most 90 frames are allowed for the ride to end.
			for (int i = 0; i < 90 && P.IsPowerUp(); i++) host.Frames(1);
			Assert.False(P.IsPowerUp());
			// The ride ends within 4 of the portal end.
			Assert.InRange(end.transform.position.z - Z, -4, 4);
			host.Frames(1);
			Assert.Equal("FatDragon(Clone)", holder.GetChild(holder.childCount - 1).name);
			Assert.Equal(Level1.PersonHeight, P.Person.position.y, 2);
			Assert.Contains("Texture Flash [flash]", Screen());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void CrashWithAnExtraLifeRevivesAndTheLastEndsTheRunWithRecordsSaved()
		{
			// A bought hoverboard is what this test relies on for the extra life. HighestScore 5
			// is low enough to be beaten, and TotalGames should rise from 3 to 4.
			Start("Normal", "HoverBoardIsBought int 1", "HighestScore int 5", "TotalGames int 3");
			ClearTrack();
			Place(Kind.Dragon, 0, 3);
			Place(Kind.Dragon, 0, 6);
			// z 30 lies just past the first dragon at z 28.
			RunTo(8 * 3 + 6);
			Assert.Contains("sound rebirth", Heard());
			Assert.False(PersonController.stopped);
			Assert.Equal(1, PersonController.Lives);
			// The revived character passes hazards for a while, blinking.
			var blink = P.Character.Find("Holder").GetComponent<BlinkingRenderer>();
			Assert.True(blink.enabled);
			// The second dragon, at z 52, is passed while the character blinks.
			RunTo(8 * 6 + 8);
			Assert.False(PersonController.stopped);
			host.Wait(2.5f);
			Assert.False(blink.enabled);
			Assert.True(P.CharacterRenderer.enabled);
			DragonAhead();
			Assert.True(PersonController.stopped);
			// Once stopped, the pause button is no longer shown.
			Assert.DoesNotContain("[pause]", Screen());
			WaitForDeathScreen();
			var screen = Screen();
			Assert.Contains("Button \"Play again\"", screen);
			Assert.Contains("Label \"You can do much better!\"", screen);
			Assert.Contains("Label \"" + Stats.Score + "\"", screen);
			Assert.Contains("Label \"" + Stats.Distance + " m\"", screen);
			// Pointing PlayerPrefs at the same file lets the test read what the run saved.
			PlayerPrefs.Path = prefs;
			Assert.Equal(Stats.Score, Pref("HighestScore"));
			Assert.Equal(Stats.Distance, Pref("LongestFly"));
			Assert.Equal(4, Pref("TotalGames"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void DeathScreenPlaysAgainAndGoesToTheMainMenu()
		{
			// A record of 5000 is not beaten, so it must stay unchanged.
			Start("Normal", "HighestScore int 5000");
			ClearTrack();
			Place(Kind.Dragon, 0, 2);
			RunTo(8 * 2 + 6);
			Assert.True(PersonController.stopped);
			WaitForDeathScreen();
			// Play again starts a fresh run at once, with the score reset.
			host.Run("tap Play again");
			Assert.False(PersonController.stopped);
			Assert.Equal(0, Stats.Score);
			var screen = host.Run("wait 1");
			Assert.Contains("Button [pause]", screen);
			Assert.Contains("Text Score \"20\"", screen);
			Assert.Equal(5000, Pref("HighestScore"));
			ClearTrack();
			Place(Kind.Dragon, 0, 4);
			RunTo(8 * 4 + 6);
			WaitForDeathScreen();
			// Main Menu loads level 0.
			host.Run("tap Main Menu");
			Assert.Equal(0, Engine.LoadedLevel);
			Assert.Contains("\"Play\"", Screen());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void PauseShowsTheRunAndResumeCountsDown()
		{
			Start();
			host.Wait(1);
			var screen = host.Run("tap pause");
			Assert.True(GameController.IsPaused);
			foreach (var label in new[] { "Score:", Stats.Score.ToString(), "Distance:", Stats.Distance + " m", "Footballs:", "Multiplier:", "1 x" })
				Assert.Contains("Label \"" + label + "\"", screen);
			Assert.Contains("Text Header \"Paused\"", screen);
			var z = Z;
			host.Wait(1);
			// While paused, the person does not move.
			Assert.Equal(z, Z);
			screen = host.Run("tap Resume");
			// The countdown shows 13, then 12, then 11, one per second.
			Assert.Contains("Texture Countdown [resume_timer_13]", screen);
			Assert.Contains("Button [pause]", screen);
			Assert.Contains("[resume_timer_12]", host.Run("wait 1"));
			Assert.Contains("[resume_timer_11]", host.Run("wait 1"));
			// The person does not move during the countdown either.
			Assert.Equal(z, Z);
			// After about 3.2 s the countdown is gone and the run moves again.
			Assert.DoesNotContain("Countdown", host.Run("wait 1.2"));
			Assert.False(GameController.IsPaused);
			Assert.True(Z > z);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void NewGameFromPauseAsksThenRestarts()
		{
			Start();
			host.Wait(1);
			host.Run("tap pause");
			var screen = host.Run("tap New Game");
			Assert.Contains("\"Wise Decision?\"", screen);
			// Answering No leaves the game paused.
			host.Run("tap No");
			Assert.True(GameController.IsPaused);
			host.Run("tap New Game");
			host.Run("tap Yes");
			Assert.False(GameController.IsPaused);
			Assert.Equal(0, Stats.Distance);
			// After Yes, the person is back within the first part.
			Assert.True(Z < 8);
			Assert.Contains("Button [pause]", host.Run("wait 0.5"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void MainMenuFromPauseAsksThenLoadsTheMenu()
		{
			Start();
			host.Run("tap pause");
			host.Run("tap Main Menu");
			host.Run("tap Yes");
			Assert.Equal(0, Engine.LoadedLevel);
			Assert.False(GameController.IsPaused);
			// The menu leads to a new run again.
			host.Run("tap Play");
			host.Run("tap Normal");
			host.Wait(0.5f);
			// Moving more than 4 past StartZ in 0.5 s shows that the new run is not left paused.
			Assert.True(Z > Level1.StartZ + 4);
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void NewHighscoreSplashFliesInOnceWhenTheRecordIsPassed()
		{
			Start("Normal", "HighestScore int 2000");
			ClearTrack();
			// By the 10 points per part seen in the HUD test, 150 stays under the 2000 record.
			// Adding 50 more passes it.
			Stats.ReportDistance(150);
			host.Wait(0.5f);
			Assert.DoesNotContain("highscore", Heard());
			Stats.ReportDistance(50);
			host.Wait(0.5f);
			Assert.Contains("sound highscore", Heard());
			Assert.Contains("Texture NewHighscore [new-highscore] 1.00", Screen());
			host.Wait(1.5f);
			// After 1.5 s the splash has faded fully.
			Assert.True(GameObject.Find("NewHighscore").guiTexture.color.a <= 0);
			// Passing the record again gives no second splash or sound.
			Stats.ReportDistance(50);
			host.Wait(0.5f);
			Assert.DoesNotContain("highscore", Heard());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void SurvivalMeterDrainsAFootballRefillsItAndEmptyEndsTheRun()
		{
			// Survival mode is unlocked by its pref.
			Assert.Contains("music music-survival", Start("Survival", "SurvivalModeIsBought int 1", "HoverBoardIsBought int 1"));
			ClearTrack();
			Assert.Equal("sky-survival", RenderSettings.skybox.name);
			Place(Kind.Alcohol, 0, 3);
			host.Wait(1);
			var screen = Screen();
			Assert.Contains("Button [football-icon]", screen);
			Assert.Contains("Texture BarForeground", screen);
			var before = P.Alcohol;
			// One second of the run has drained the meter into this range.
			Assert.InRange(before, 80, 95);
			RunTo(8 * 3 + 6);
			// Catching the football refills it.
			Assert.True(P.Alcohol > before);
			// With the track cleared, only the emptying meter can stop the run. Lives staying at 1
			// shows that the extra life is not used for this.
			RunTo(Z + 300);
			Assert.True(PersonController.stopped);
			Assert.Equal(1, PersonController.Lives);
			WaitForDeathScreen();
			Assert.Contains("\"Play again\"", Screen());
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void TimerCountsSecondsAndStopsWhilePaused()
		{
			Start();
			Assert.Contains("Text Timer \"00:03\"", host.Run("wait 2.1"));
			host.Run("tap pause");
			host.Wait(1.5f);
			host.Run("tap Resume");
			// The screen is read right after Resume, and the 1.5 s spent paused has not moved the
			// timer.
			Assert.Contains("Text Timer \"00:03\"", Screen());
		}

		[Fact]
		public void LetterOnTheTrackIsCollected()
		{
			Start();
			// There is no ClearTrack here; the generated letter on part 3, at z 28, is collected.
			RunTo(8 * 3 + 4);
			// Three frames give the pickup time to update the HUD and the pref.
			host.Frames(3);
			var screen = Screen();
			Assert.Contains("sound letter-a", screen);
			Assert.Contains("Text alphabet text \"1\"", screen);
			Assert.False(Active("A"));
			Assert.Equal(1, Pref("alphabet collected"));
			Assert.Empty(Engine.Errors);
		}

		[Fact]
		public void ShareButtonsPostTheScore()
		{
			Start();
			ClearTrack();
			Place(Kind.Dragon, 0, 2);
			RunTo(8 * 2 + 6);
			WaitForDeathScreen();
			var output = new StringWriter();
			var console = Console.Out;
			// Twitter and Facebook report to the console, so the output is captured.
			Console.SetOut(output);
			try
			{
				host.Run("tap twitter");
				host.Run("tap facebook");
			}
			finally
			{
				// Restoring stdout in finally keeps the console sound even if a tap throws.
				Console.SetOut(console);
			}
			var message = "\"I scored " + Stats.Score + " points in my last run!\"";
			Assert.Contains("Twitter: tweeted " + message, output.ToString());
			Assert.Contains("Facebook: posted " + message, output.ToString());
			Assert.Empty(Engine.Errors);
		}

		#endregion

		#region Rules

		[Fact]
		public void TrackSectionsLeaveOneLaneFreeWithALineOfFootballs()
		{
			Start();
			var placed = Placed();
			// Generated obstacles start at part 6.
			Assert.DoesNotContain(placed, o => o.part < 6);
			var footballs = placed.Where(o => o.kind == Kind.Alcohol).ToList();
			Assert.Equal(new[] { 6, 7, 8, 9, 10 }, footballs.Select(o => o.part).OrderBy(p => p));
			var free = footballs[0].lane;
			Assert.All(footballs, o => Assert.Equal(free, o.lane));
			// Hazards appear only on part 6, and never in the football lane.
			Assert.All(placed.Where(o => Obstacle.IsHazard(o.kind)), o => { Assert.Equal(6, o.part); Assert.NotEqual(free, o.lane); });
		}

		[Fact]
		public void LanesStopAtTheEdges()
		{
			Start();
			ClearTrack();
			host.Run("swipe right");
			// The second swipe right from lane 1 has no effect, because lane 1 is the edge.
			host.Run("swipe right");
			host.Wait(0.5f);
			Assert.Equal(1, P.CurrentStripe);
			Assert.Equal(Level1.LaneWidth, P.Person.localPosition.x, 2);
		}

		[Fact]
		public void DuckingDoesNotPassABarrier()
		{
			Start();
			ClearTrack();
			Place(Kind.Obstacle, 0, 3);
			// Ducking at z 24, before the barrier at z 28, still ends the run.
			RunTo(8 * 3 + 4 - 4);
			host.Run("swipe down");
			RunTo(8 * 3 + 10);
			Assert.True(PersonController.stopped);
		}

		[Fact]
		public void FootballsInARowRiseInPitchAndAGapStartsAgain()
		{
			Start();
			ClearTrack();
			// Parts 2, 3 and 4 are in a row; the gap at part 5 breaks the chain before part 6.
			foreach (var part in new[] { 2, 3, 4, 6 }) Place(Kind.Alcohol, 0, part);
			RunTo(8 * 6 + 6);
			var sounds = Heard().Split('\n').Where(s => s.StartsWith("sound football")).ToArray();
			// The pitch rises 1, 2, 3 and then starts again at 1 after the gap.
			Assert.Equal(new[] { "sound football-1", "sound football-2", "sound football-3", "sound football-1" }, sounds);
		}

		#endregion
	}
}
