// The example host: loads scene 0 (Initialize) and reads typed commands on standard input, a line each.
using System;
using System.Globalization;
using Common;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		private static string _text = string.Empty;

		public static void Main()
		{
			Start();
			string line;
			while ((line = Console.ReadLine()) != null)
				Run(line);
		}

		public static void Start()
		{
			Scenes.Register();
			Host.Load(Enums.Shenes.Initialize.ToString());
		}

		public static void Run(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
			switch (words[0])
			{
			case "":
				break;
			case "frames":
				Host.Frames(int.Parse(arg));
				break;
			case "click":
				if (!Host.Click(GameObject.Find(arg)))
					Console.WriteLine("not clickable: " + arg);
				break;
			case "scene":
				Host.Load(arg);
				break;
			case "show":
				GameObject go = GameObject.Find(arg);
				if (go == null)
					Console.WriteLine("no active object: " + arg);
				else
					Show(go.transform, "");
				break;
			case "lang":
				Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), arg, true);
				break;
			case "platform":
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), arg, true);
				break;
			case "text":
				_text = arg;
				MySnsManager.GetManager().SetTextAndUrl(arg);
				break;
			case "capture":
				MySnsManager.GetManager().SendSneAndCapture(Service(arg), _text, Consts.APP_JUMP_URL);
				break;
			default:
				Console.WriteLine("commands: frames N, click NAME, scene NAME, show NAME, lang LANGUAGE, platform PLATFORM, text TEXT, capture SERVICE");
				break;
			}
		}

		private static SocialConector.ServiceType Service(string name)
		{
			return (SocialConector.ServiceType)Enum.Parse(typeof(SocialConector.ServiceType), name, true);
		}

		/// <summary>The object's active flag and position, its material colour and its sound, then its children.</summary>
		private static void Show(Transform t, string indent)
		{
			string line = indent + t.name + " active=" + t.gameObject.activeSelf + " pos=" + t.position;
			Renderer renderer = t.GetComponent<Renderer>();
			if (renderer != null)
				line += " color=" + renderer.material.color;
			foreach (var source in t.GetComponents<AudioSource>())
			{
				if (source.isPlaying)
					line += " plays=" + source.clip.name + " volume=" + source.volume.ToString("F2", CultureInfo.InvariantCulture);
			}
			Console.WriteLine(line);
			foreach (Transform child in t)
				Show(child, indent + "  ");
		}
	}
}
