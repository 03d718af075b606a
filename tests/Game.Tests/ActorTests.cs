using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelmeRel;
using UnityEngine;
using Xunit;
using static SelmeRel.ActorManager;

namespace Game.Tests
{
	/// <summary>The actors ActorManager brings in from the schedule, and how they move.</summary>
	public class ActorTests
	{
		const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;

		static ActorManager Manager => GameObject.Find("_Manager").GetComponent<ActorManager>();

		internal static List<Actor> Pool(ActorType type) => ((Dictionary<ActorType, List<Actor>>)typeof(ActorManager).GetField("_actorsList", Own).GetValue(Manager))[type];

		static int Active(ActorType type) => Pool(type).FindAll(a => a.gameObject.activeSelf).Count;

		[Fact]
		public void ActorsEnterByHeightAndThoseFarBelowAreHidden()
		{
			var cat = JumpGameTests.Play();
			Host.Click(GameObject.Find("BtnClimb"));
			Host.Frames(145);
			// made up to area 11, area 9 recycled: nothing left below 48
			Assert.Equal(11, JumpGameTests.Area.GetAreaNo(cat.transform.position.y) + 1);
			foreach (ActorType type in Enum.GetValues(typeof(ActorType)))
			{
				foreach (var a in Pool(type))
					Assert.True(!a.gameObject.activeSelf || a.transform.position.y >= 48);
			}
			// six clouds an area, 66 made
			Assert.InRange(Pool(ActorType.Cloud).Count, Active(ActorType.Cloud) + 1, 40);
			Assert.NotEmpty(Pool(ActorType.Fish));
			Assert.Empty(Pool(ActorType.CrowC));
		}

		[Fact]
		public void ScheduleIsGroupedByHeight()
		{
			JumpGameTests.Play(1);
			var info = typeof(ActorManager).GetMethod("GetAreaInfo", Own);
			Func<int, List<Duty>> duties = area => (List<Duty>)info.Invoke(Manager, new object[] { area });
			// keys 0, 30 (area 5), 60, 100 and 5000 m
			Assert.Equal(new[] { 4, 5, 5, 6, 7, 13 }, new[] { 4, 5, 9, 10, 17, 1000 }.Select(a => duties(a).Count));
			Assert.Equal(ActorType.CrowB, duties(10)[5].actor);
		}

		[Theory]
		[InlineData(ActorType.CrowA, 1, 6f, 0, false, 0, 0, 0)] // none in area 0
		[InlineData(ActorType.CrowA, 1, 3f, 2, false, 0, 30, 60)] // chance frequency / 6, 90 tries
		[InlineData(ActorType.CrowA, 2, 6f, 2, false, 0, 120, 120)] // four at most of 6 a duty
		[InlineData(ActorType.Cloud, 2, 1f, 2, false, 0, 180, 180)] // clouds x10 when dry, no limit
		[InlineData(ActorType.Cloud, 2, 1f, 2, true, 0, 15, 45)] // but not in rain
		[InlineData(ActorType.Fish, 1, 0.6f, 2, true, 0, 90, 90)] // fish x10 in rain
		[InlineData(ActorType.SeaBream, 1, 0f, 1, false, 35000, 120, 120)] // start bonus: 3500 m gives 4
		[InlineData(ActorType.SeaBream, 1, 0f, 1, false, 200000, 300, 300)] // 10 at most
		public void SpawnRules(ActorType type, int entries, float frequency, int area, bool rain, int highScore, int min, int max)
		{
			JumpGameTests.Play(30, highScore);
			var m = Manager;
			typeof(ActorManager).GetField("_dutyList", Own).SetValue(m, new SortedList<float, List<Duty>> { { 0, new List<Duty> { new Duty(type, entries, frequency, "") } } });
			m.areaCreater.rainyCount = rain ? 1000 : 0;
			int before = Active(type);
			for (int i = 0; i < 30; i++)
				m.CreateActor(area);
			Host.Frames(8);
			Assert.InRange(Active(type) - before, min, max);
		}

		[Theory]
		[InlineData(ActorType.Cloud, false, 3f, -3f, 0.1f, 0.5f)]
		[InlineData(ActorType.Cloud, true, 3f, -3f, 1f, 2f)]
		[InlineData(ActorType.CrowA, false, 3f, -3f, 0.5f, 1.1f)] // a crow's top speed rises by 0.1 for each started 1000 m
		[InlineData(ActorType.CrowC, false, 3f, -3f, 0.5f, 1.1f)]
		[InlineData(ActorType.CrowD, false, 3f, -3f, 0.1f, 2.1f)]
		[InlineData(ActorType.EagleA, false, 3f, -3f, 1f, 3f)]
		[InlineData(ActorType.EagleB, false, 3f, -3f, 2f, 5f)]
		[InlineData(ActorType.Airplane, false, 5f, -5f, 0.5f, 1f)] // a plane two units wide leaves the screen whole
		public void EachKindMovesItsOwnWay(ActorType type, bool rain, float from, float to, float minSpeed, float maxSpeed)
		{
			JumpGameTests.Play(seed: 2);
			Manager.areaCreater.rainyCount = rain ? 1000 : 0;
			// at 500 m, above the actors of the first areas
			typeof(ActorManager).GetMethod("CreateActor", Own).Invoke(Manager, new object[] { new Duty(type, 1, 1, ""), 500f });
			var actor = Pool(type).Single(a => a.height > 400);
			Assert.InRange((float)actor.GetType().GetField("speed").GetValue(actor), minSpeed, maxSpeed);
			if (actor is CloudA cloud)
			{
				// the sunny cloud when dry; in rain, the rain or the thunder one
				bool[] shown = cloud.clouds.Select(c => c.renderer.enabled).ToArray();
				Assert.Equal(!rain, shown[0]);
				Assert.Single(shown, true);
			}
			// x is mirrored for a bird turned to fly right, so that every kind goes toward -x
			float d = Math.Sign(actor.transform.localScale.x), y0 = actor.transform.position.y;
			var body = actor.transform.FindChild("Body")?.gameObject;
			var passes = new List<List<(float x, float y, float z, bool shown)>>();
			var last = (x: actor.transform.position.x * d, z: actor.transform.position.z);
			for (int i = 0; i < 3000; i++)
			{
				Host.Frame();
				var p = actor.transform.position;
				if (passes.Count == 0 || Math.Abs(p.x * d - last.x) > 0.5f || Math.Abs(p.z - last.z) > 0.5f)
					passes.Add(new List<(float, float, float, bool)>());
				passes[^1].Add((p.x * d, p.y - y0, p.z, body == null || body.activeSelf));
				last = (p.x * d, p.z);
			}
			// the last pass runs on past the frames
			passes.RemoveAt(passes.Count - 1);
			Assert.True(passes.Count >= 2);
			for (int i = 0; i < passes.Count; i++)
			{
				var pass = passes[i];
				// an eagle goes back behind, at z 8 and hidden, from the far edge to the near one
				bool back = pass[^1].x > pass[0].x;
				if (i > 0)
					Assert.Equal(back ? to : from, pass[0].x, 3);
				// the last frame seen is a step short of the end: the next pass starts in the frame it gets there
				Assert.True(back ? pass[^1].x >= from - 0.25f : pass[^1].x <= to + 0.25f);
				for (int j = 1; j < pass.Count; j++)
					Assert.True(back ? pass[j].x >= pass[j - 1].x : pass[j].x <= pass[j - 1].x);
				Assert.All(pass, p => Assert.Equal(!back, p.shown));
				Assert.All(pass, p => Assert.True(!back || p.z == 8));
			}
			Assert.Equal(type == ActorType.EagleA || type == ActorType.EagleB, passes.Exists(p => p[^1].x > p[0].x));
			var ys = passes.SelectMany(p => p).Select(p => p.y).ToList();
			switch (type)
			{
			case ActorType.CrowC:
				// zigzags above its lane, up to the first digit of its hundreds of metres
				Assert.Equal(0, ys.Min(), 3);
				Assert.InRange(ys.Max(), 1, 5);
				break;
			case ActorType.EagleB:
				// swoops 1.5 up and 3 down in front
				Assert.Equal(1.5, ys.Max(), 0.2);
				Assert.Equal(-3, ys.Min(), 0.2);
				break;
			default:
				Assert.All(ys, y => Assert.Equal(0, y, 3));
				break;
			}
		}

		[Fact]
		public void CrowBDropsEggsThatFallAwayAndFlapsAtItsSpeed()
		{
			JumpGameTests.Play(seed: 3);
			typeof(ActorManager).GetMethod("CreateActor", Own).Invoke(Manager, new object[] { new Duty(ActorType.CrowB, 1, 1, ""), 10f });
			var crow = GameObject.Find("CrowB(Clone)").GetComponent<CrowB>();
			var body = crow.transform.FindChild("Body");
			int flap = 0;
			for (; flap < 100 && body.GetChild(0).gameObject.activeSelf; flap++)
				Host.Frame();
			Assert.InRange(flap, 25 / crow.speed - 1, 25 / crow.speed + 1);
			Egg egg = null;
			float x = 0;
			for (int i = 0; i < 500 && egg == null; i++)
			{
				x = crow.transform.position.x;
				Host.Frame();
				egg = GameObject.Find("Egg(Clone)")?.GetComponent<Egg>();
			}
			Assert.InRange(egg.startX, Math.Min(x, crow.transform.position.x), Math.Max(x, crow.transform.position.x));
			Assert.Equal(crow.transform.position.y - 0.1f, egg.transform.position.y, 3);
			Host.Frames(50);
			Assert.Equal(crow.transform.position.y - 3.1f, egg.transform.position.y, 3);
			Host.Frames(120);
			Assert.True(egg == null);
		}
	}
}
