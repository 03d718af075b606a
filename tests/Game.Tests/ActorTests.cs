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
	/// <summary>Job 7: the actors ActorManager brings in from the schedule, and how they move.</summary>
	public class ActorTests
	{
		const BindingFlags Own = BindingFlags.NonPublic | BindingFlags.Instance;

		static ActorManager Manager => GameObject.Find("_Manager").GetComponent<ActorManager>();

		static List<Actor> Pool(ActorType type) => ((Dictionary<ActorType, List<Actor>>)typeof(ActorManager).GetField("_actorsList", Own).GetValue(Manager))[type];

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
