using System;
using System.IO;
using System.Runtime.CompilerServices;
using Common;
using Library;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Drives the example host's scenes and captures what the stand-in prints.</summary>
	public static class TestHost
	{
		public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

		[ModuleInitializer]
		internal static void Setup()
		{
			Environment.SetEnvironmentVariable("PLAYER_DATA_PATH", DataPath);
			Player.Scenes.Register();
		}

		/// <summary>Runs typed commands and returns what was printed.</summary>
		public static string Run(params string[] commands)
		{
			return Said(() =>
			{
				foreach (var command in commands)
					Player.Program.Run(command);
			});
		}

		/// <summary>What the action printed on standard output.</summary>
		public static string Said(Action act)
		{
			TextWriter old = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try
			{
				act();
			}
			finally
			{
				Console.SetOut(old);
			}
			return output.ToString();
		}

		/// <summary>Deletes the save files and reloads the project's data from defaults.</summary>
		public static ProjectManager FreshData()
		{
			foreach (var file in Directory.GetFiles(Application.persistentDataPath))
				File.Delete(file);
			var pm = Singleton<ProjectManager>.GetInstance();
			pm.Init();
			return pm;
		}
	}
}
