/*
 * Plays the jump game scene frame by frame and checks the aim swing, jump velocities, climbing,
 * sliding in rain, the exit and saved score, area building and recycling, and the sky and music.
 * Play seeds Random and resets the data before loading, so positions and frame counts repeat.
 * Until steps frames while a condition is false, and Walls reads AreaCreater's private wall pools,
 * inactive walls included. Expected values are tied to frame counts, so changes to speeds or
 * timing change them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common;
using Library;
using SelmeRel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The example's jump game scene: start, the cat, areas, game end and music.</summary>
	public class JumpGameTests
	{
		/// <summary>The jump game with the white cat, after some frames (the frame rate is measured by 25).</summary>
		public static CatMove Play(int frames = 30, int highScore = 0, int seed = 1)
		{
			// The seed is set before the scene loads, so the random layout repeats from run to
			// run.
			UnityEngine.Random.InitState(seed);
			var pm = TestHost.FreshData();
			// Set before loading, because the sea bream placed at start depend on the high score.
			if (highScore > 0)
				pm.SetRecentScore(new ScoreData(highScore, Enums.CatTypes.white));
			pm.SetSelectCatTypes(Enums.CatTypes.white);
			Host.Load("JumpGame");
			Host.Frames(frames);
			return CatManager.Instance.GetCatMove();
		}

		public static AreaCreater Area => GameObject.Find("AreaCreater").GetComponent<AreaCreater>();

		static void Until(Func<bool> done)
		{
			// Capped at 4000 frames, so a condition that is never met ends the loop and lets the
			// next assert fail instead of hanging.
			for (int i = 0; i < 4000 && !done(); i++)
				Host.Frame();
		}

		static void Click(string name) => Host.Click(GameObject.Find(name));

		static List<GameObject> Walls()
		{
			var walls = new List<GameObject>();
			foreach (var pool in (Dictionary<int, List<GameObject>>)typeof(AreaCreater).GetField("_walls", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Area))
				walls.AddRange(pool.Value);
			return walls;
		}

		[Fact]
		public void PickedCatStartsWithItsSongTheCameraOnItAndWalls()
		{
			// 35000 is the score for 3500 m, since a score is the height times ten.
			TestHost.FreshData().SetRecentScore(new ScoreData(35000, Enums.CatTypes.white));
			UnityEngine.Random.InitState(1);
			Application.systemLanguage = SystemLanguage.English;
			string o = TestHost.Run("scene CharSelect", "frames 2", "click CatblackEn", "frames 80", "click BtnJump", "frames 80", "show AreaCreater");
			float y = GameObject.Find("CatBlack(Clone)").transform.position.y;
			Assert.True(y > 2);
			Assert.Equal(y, Camera.main.transform.position.y);
			Assert.Contains($"LoadLevel JumpGame\nAreaCreater active=True pos=(0.0, {y.ToString("F1", System.Globalization.CultureInfo.InvariantCulture)}, -10.0) plays=song_black volume=1.00\n", o);
			var walls = Walls();
			// 36 walls between y 0 and 18: the first three areas, each six units tall.
			Assert.Equal(36, walls.Count);
			foreach (var w in walls)
			{
				Assert.True(w.activeSelf);
				Assert.Equal(w.tag == "L-wall" ? -2 : 2, w.transform.position.x);
				Assert.InRange(w.transform.position.y, 0, 18);
			}
			// a 3500 m high score places four sea bream in area 1
			Assert.Equal(4, ActorTests.Pool(ActorManager.ActorType.SeaBream).FindAll(b => b.transform.position.y < 9).Count);
		}

		[Fact]
		public void AimSwingsTurnsShortOfTheEdgeAndTheJumpFollowsIt()
		{
			var cat = Play(40);
			Assert.Equal(315, cat.face.transform.localEulerAngles.z, 3);
			Host.Frames(60);
			// up from 275 to 356, then back
			Assert.Equal(337, cat.face.transform.localEulerAngles.z, 3);
			Click("BtnJump");
			// The jump speed is 7 across and 10 up: at 337 degrees cos is about 0.92 and -sin
			// about 0.39, giving roughly 6.44 right and 3.91 up. The jump sprite sits 90 degrees
			// behind the face.
			Assert.Equal(7 * Mathf.Cos(337 * Mathf.Deg2Rad), cat.rigidbody.velocity.x, 3);
			Assert.Equal(-10 * Mathf.Sin(337 * Mathf.Deg2Rad), cat.rigidbody.velocity.y, 3);
			Assert.Equal(247, cat.jump.transform.localEulerAngles.z, 3);
			Until(() => cat._action != CatMove.Action.Jump);
			Assert.Equal(CatMove.Action.Hold, cat._action);
			Assert.True(cat.hold.activeSelf && !cat.jump.activeSelf && cat.transform.position.x > 1);
		}

		[Fact]
		public void ClimbJumpsAt45AndRunsUpEachWallTillTheBonusIsSpent()
		{
			var cat = Play();
			Click("BtnClimb");
			float y = cat.transform.position.y;
			Host.Frames(5);
			Assert.Equal(y + 2, cat.transform.position.y, 3);
			Click("BtnJump");
			// A climb jump leaves at 45 degrees, with 7 and 10 times the square root of 0.5, about
			// 4.95 and 7.07.
			Assert.Equal(7 * MathF.Sqrt(0.5f), cat.rigidbody.velocity.x, 3);
			Assert.Equal(10 * MathF.Sqrt(0.5f), cat.rigidbody.velocity.y, 3);
			Until(() => cat._action != CatMove.Action.Jump);
			Assert.Equal(CatMove.Action.RunUp, cat._action);
			Assert.True(cat.climb.activeSelf && cat.climb.transform.localScale.x < 0);
			Until(() => cat._action != CatMove.Action.RunUp);
			Assert.Equal(CatMove.Action.Hold, cat._action);
			Assert.Equal(0, cat.bonusRunUpHeight);
			// Once the bonus is spent, the cat ends 1000 to 1000.5 above where it stood when Climb
			// was clicked.
			Assert.InRange(cat.transform.position.y, y + 1000, y + 1000.5f);
		}

		[Fact]
		public void HoldingSlidesDownOnlyInRain()
		{
			var cat = Play();
			Click("BtnJump");
			Until(() => cat._action == CatMove.Action.Hold);
			float y = cat.transform.position.y;
			Host.Frames(20);
			Assert.Equal(y, cat.transform.position.y);
			Area.rainyCount = 1000;
			Host.Frames(20);
			// In rain the cat slides 0.05 over 20 frames, 0.0025 a frame; in dry weather it stays
			// put.
			Assert.Equal(y - 0.05f, cat.transform.position.y, 4);
		}

		[Fact]
		public void ExitShowsAfterTenStuckSecondsAndSavesTheHighestHeight()
		{
			((UnityEngine.SocialPlatforms.LocalPlayer)Social.localUser).authenticated = true;
			var cat = Play();
			Click("BtnJump");
			float top = 0;
			// The height is read every frame and the maximum kept, because the slide that follows
			// lowers the cat.
			Until(() => (top = Math.Max(top, cat.GetHeight())) > 0 && cat._action == CatMove.Action.Hold);
			// it slides in rain: the score keeps the highest height
			Area.rainyCount = 1000;
			Host.Frames(490);
			// The exit button appears between the 490th and 510th frame of holding.
			Assert.Null(GameObject.Find("BtnExit"));
			Host.Frames(20);
			string o = TestHost.Run("click BtnExit", "frames 60");
			// The score is the top height times ten, truncated: a top of 5.37 would give 53.
			int score = (int)(top * 10);
			Assert.True(score > 10);
			var pm = Singleton<ProjectManager>.GetInstance();
			Assert.Equal(score, pm.GetRecentScore().score);
			Assert.Equal(score, pm.GetRankingData()[0].score);
			// With fresh data the total equals this score and PlayTimes is 1; after the reports,
			// the scene moves to Ranking.
			Assert.Equal($"ReportScore TotalScore {score}\nReportScore PlayTimes 1\nReportScore HighScoreAll {score}\nReportScore HighScoreWhite {score}\nLoadLevel Ranking\n", o);
		}

		[Fact]
		public void AreasAboveTheClimbingCatAreBuiltAndThoseBelowRecycled()
		{
			var cat = Play();
			Click("BtnClimb");
			// 58 m: the manager, seeing the cat before its step, made up to area 11
			Host.Frames(145);
			int top = Area.GetAreaNo(cat.transform.position.y) + 1;
			var walls = Walls();
			var standing = walls.FindAll(w => w.activeSelf);
			// 48 standing walls make four areas of 12, from top minus 3 up to top.
			Assert.Equal(48, standing.Count);
			// recycled: 13 areas placed 156
			Assert.InRange(walls.Count, 48, 78);
			foreach (var w in standing)
			{
				var p = w.transform.position;
				int area = (int)(p.y / 6);
				Assert.InRange(area, top - 3, top);
				Assert.Equal(w.tag == "L-wall" ? -2 : 2, p.x);
				// Tiles switch from A to B at area 10 and alternate by whole height: a wall at y
				// 61 is in area 10, and 61 mod 6 is 1, so its material is TileB1.
				Assert.Equal("Tile" + (area < 10 ? "A" : "B") + (int)(p.y % 6) % 2, w.renderer.material.name);
			}
		}

		[Fact]
		public void SkyTurnsEvery300mAndRainPlaysItsOwnSong()
		{
			var cat = Play(seed: 3);
			cat.AddBonus(300);
			Click("BtnJump");
			Until(() => Area.IsRainy());
			// Rain begins while at most 60 of the bonus climb remains.
			Assert.InRange(cat.GetRestClimbHeight(), 0, 60);
			Host.Frames(25);
			// 25 frames into the rain, the white song has faded to 0.40 and the camera still shows
			// the first sky colour; 90 frames later the rain song plays at full volume.
			string fading = TestHost.Run("show AreaCreater", "show Main Camera");
			Host.Frames(90);
			string rain = TestHost.Run("show AreaCreater");
			Until(() => cat._action == CatMove.Action.Hold);
			Host.Frames(500);
			string sky = TestHost.Run("show Main Camera");
			Until(() => !Area.IsRainy());
			Host.Frames(110);
			string after = TestHost.Run("show AreaCreater");
			Assert.Contains("plays=song_white volume=0.40", fading);
			Assert.Contains("plays=song_rain volume=1.00", rain);
			Assert.Contains("color=RGBA(0.300, 0.500, 0.900, 1.000)", sky);
			Assert.Contains("plays=song_white volume=1.00", after);
			// After the rain ends and 110 more frames pass, the white song is back at full volume
			// and the rain particles have stopped.
			Assert.False(Area.rainSystem.GetComponent<ParticleSystem>().isPlaying);
			// The first sky colour below 300 m
			Assert.Contains("color=RGBA(0.500, 0.800, 1.000, 1.000)", fading);
		}
	}
}
