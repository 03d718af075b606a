/*
 * Runs whole scenes through TestHost.Run commands and compares what they print: LoadLevel on a
 * scene change, OpenURL and PostMessage for links and sharing, and not clickable for refused
 * clicks. Cases cover startup and sign-in, the fades around scene changes, characters unlocked by
 * high score, button press feedback, links chosen by platform, a banner fetched from a local HTTP
 * server, and share screenshots. Any language or platform a test changes is put back in finally,
 * so later tests start in English on LinuxPlayer.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common;
using Library;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

namespace Game.Tests
{
	public class SceneTests
	{
		[Fact]
		public void StartSignsInAndLoadsTitle()
		{
			((LocalPlayer)Social.localUser).authenticated = false;
			// Start signs in the local user, and the first frame then loads Title.
			Player.Program.Start();
			Assert.Equal("LoadLevel Title\n", TestHost.Run("frames 1"));
			Assert.True(Social.localUser.authenticated);
			Assert.Equal("Title", Application.loadedLevelName);
		}

		[Fact]
		public void SceneChangeWaitsForFadeAndHidesOtherLanguage()
		{
			Application.systemLanguage = SystemLanguage.Japanese;
			try
			{
				TestHost.Run("scene CharSelect", "frames 55");
				Assert.Null(GameObject.Find("CatwhiteEn"));
				Assert.NotNull(GameObject.Find("CatwhiteJp"));
				// GUI.color.a is the fade: 0 once the scene has faded in. After BtnTitle it passes
				// 0.8 within 45 frames with no load yet, and LoadLevel follows in the next 10
				// frames.
				Assert.Equal(0f, GUI.color.a);
				Assert.Equal("", TestHost.Run("click BtnTitle", "frames 45"));
				Assert.True(GUI.color.a > 0.8f);
				Assert.Equal("LoadLevel Title\n", TestHost.Run("frames 10"));
				Assert.Equal("Title", Application.loadedLevelName);
			}
			finally
			{
				Application.systemLanguage = SystemLanguage.English;
			}
		}

		[Fact]
		public void FrameRateMeasured()
		{
			// frameRate is reset through reflection so that the 60 frames measure it afresh; it
			// lands between 45 and 55.
			typeof(SceneBase).GetProperty("frameRate").SetValue(null, 0f);
			TestHost.Run("scene JumpGame", "frames 60");
			Assert.InRange(SceneBase.frameRate, 45f, 55f);
		}

		[Theory]
		[InlineData("Japanese", 4999, "")]
		[InlineData("Japanese", 5000, "Escape")]
		[InlineData("Japanese", 19999, "Escape,Yokai")]
		[InlineData("Japanese", 20000, "Escape,Yokai,Title")]
		[InlineData("English", 20000, "Yokai,Title")]
		public void LockedCharsShownByHighScore(string lang, int score, string shown)
		{
			TestHost.FreshData().SetRecentScore(new ScoreData(score, Enums.CatTypes.white));
			try
			{
				// Escape unlocks at 5000, and Yokai and Title at 20000; in the English run at
				// 20000, Escape is missing even though the score unlocks it.
				TestHost.Run("lang " + lang, "scene CharSelect", "frames 1");
				string sfx = lang == "Japanese" ? "Jp" : "En";
				Assert.Equal(shown, string.Join(",", new[] { "Escape", "Yokai", "Title" }.Where(n => GameObject.Find(n + sfx) != null)));
			}
			finally
			{
				Application.systemLanguage = SystemLanguage.English;
			}
		}

		[Fact]
		public void PickStoresCatAndOpensJumpGame()
		{
			var pm = TestHost.FreshData();
			TestHost.Run("lang English", "scene CharSelect", "frames 2");
			var seq = typeof(SceneCharSelect.SceneCharSelectManager).GetField("_seqMan", BindingFlags.Instance | BindingFlags.NonPublic);
			// The private sequence manager must already be in SeqCharSelect before the click. The
			// click prints nothing and only stores the cat, and the load comes within the
			// following 60 frames.
			Assert.IsType<SceneCharSelect.SeqCharSelect>(((SequenceManager)seq.GetValue(SceneCharSelect.SceneCharSelectManager.GetManager())).nowSeq);
			Assert.Equal("", TestHost.Run("click CatblackEn"));
			Assert.Equal(Enums.CatTypes.black, pm.GetSelectCatTypes());
			Assert.Equal("LoadLevel JumpGame\n", TestHost.Run("frames 60"));
			Assert.Equal("JumpGame", Application.loadedLevelName);
		}

		[Fact]
		public void PressShiftsSoundsAndLocks()
		{
			TestHost.Run("scene Title", "frames 1");
			var go = GameObject.Find("BtnSE");
			go.SendMessage("OnMouseDown");
			// Pressing shifts the button 0.05 right and 0.05 down and plays se_button; releasing
			// puts it back.
			Assert.Equal(new Vector3(-1.95f, -1.05f, 0), go.transform.position);
			Assert.Equal("se_button", go.GetComponent<AudioSource>().clip.name);
			Assert.True(go.GetComponent<AudioSource>().isPlaying);
			go.SendMessage("OnMouseUp");
			Assert.Equal(new Vector3(-2, -1, 0), go.transform.position);
			// Of these three clicks only BtnSE prints, as not clickable; the two MyButton clicks
			// print nothing.
			Assert.Equal("not clickable: BtnSE\n", TestHost.Run("click BtnSE", "click MyButton", "click MyButton"));
			// a new position under a moved parent is where release puts the button back
			go.transform.parent = new GameObject("Panel").transform;
			go.transform.parent.position = new Vector3(0, 1, 0);
			go.GetComponent<BtnSE>().SetNewPosition(new Vector3(1, 2, 0));
			go.SendMessage("OnMouseUp");
			// The stored position is in world space: with the parent at (0, 1, 0), release still
			// puts the button at world (1, 2, 0).
			Assert.Equal(new Vector3(1, 2, 0), go.transform.position);
			// the Library ButtonManager, from where it stood at Start
			TestHost.Run("scene JumpGame", "frames 1");
			go = GameObject.Find("BtnHome");
			go.SendMessage("OnMouseDown");
			Assert.Equal(new Vector3(-1.95f, 3.95f, 0), go.transform.position);
			Assert.True(go.GetComponent<AudioSource>().isPlaying);
			go.SendMessage("OnMouseUp");
			Assert.Equal(new Vector3(-2, 4, 0), go.transform.position);
		}

		[Theory]
		[InlineData("BtnHome", "Title")]
		[InlineData("BtnNikukyu", "CharSelect")]
		public void JumpGameButtonsChangeScene(string button, string scene)
		{
			TestHost.FreshData();
			// The first click starts the scene change, so the second is refused as not clickable;
			// the load prints within the 60 frames.
			Assert.Equal("not clickable: " + button + "\nLoadLevel " + scene + "\n", TestHost.Run("scene JumpGame", "click " + button, "click " + button, "frames 60"));
		}

		[Theory]
		[InlineData("LinuxPlayer", "BtnBrowse", "OpenURL http://links.example/info.html\n")]
		[InlineData("LinuxPlayer", "UrlLinker", "OpenURL http://links.example/link.html\n")]
		[InlineData("IPhonePlayer", "BtnMultiBrowse", "OpenURL itms-apps://itunes.com/apps/")]
		[InlineData("Android", "BtnMultiBrowse", "OpenURL market://search?q=pub:")]
		[InlineData("LinuxPlayer", "BtnMultiBrowse", "OpenURL ~\n")]
		[InlineData("LinuxPlayer", "BtnPlayMore", "GameFeat wall\n")]
		public void TitleLinksAndMoreGames(string platform, string button, string said)
		{
			try
			{
				// The root is APP_JUMP_URL cut just after jp/, and ~ stands for it in the expected
				// text. StartsWith lets platform links run on past the checked part.
				string root = Consts.APP_JUMP_URL.Remove(Consts.APP_JUMP_URL.IndexOf("jp/") + 3);
				Assert.StartsWith(said.Replace("~", root), TestHost.Run("platform " + platform, "scene Title", "click " + button));
			}
			finally
			{
				Application.platform = RuntimePlatform.LinuxPlayer;
			}
		}

		[Fact]
		public void BannerLoadedFromWeb()
		{
			// Binding to port 0 gets a free port from the system; the listener is then stopped so
			// HttpListener can take that port.
			var tcp = new TcpListener(IPAddress.Loopback, 0);
			tcp.Start();
			string root = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/";
			tcp.Stop();
			byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");
			string link = root + "page";
			var http = new HttpListener();
			http.Prefixes.Add(root);
			http.Start();
			Task.Run(() =>
			{
				// GetContext throws once http.Stop runs, which ends the loop and the task.
				try
				{
					while (true)
					{
						var c = http.GetContext();
						// The /b.png path answers with the image bytes and every other path with
						// the link text, which the banner opens when clicked.
						c.Response.OutputStream.Write(c.Request.Url.AbsolutePath == "/b.png" ? png : Encoding.UTF8.GetBytes(link));
						c.Response.Close();
					}
				}
				catch (Exception)
				{
				}
			});
			Environment.SetEnvironmentVariable("BANNER_IMAGE_URL", root + "b.png");
			Environment.SetEnvironmentVariable("BANNER_LINK_URL", root + "l.txt");
			try
			{
				TestHost.Run("scene Title");
				var m = GameObject.Find("Banner").renderer.material;
				string said = "";
				// Polls up to 500 times, 10 ms apart, stepping one frame and clicking each time,
				// until the texture has arrived and a click prints something.
				for (int i = 0; i < 500 && (m.mainTexture == null || said == ""); i++)
				{
					Thread.Sleep(10);
					said = TestHost.Run("frames 1", "click Banner");
				}
				Assert.Equal("OpenURL " + link + "\n", said);
			}
			finally
			{
				// Stopping the server and clearing both variables leaves later tests without the
				// local banner.
				http.Stop();
				Environment.SetEnvironmentVariable("BANNER_IMAGE_URL", null);
				Environment.SetEnvironmentVariable("BANNER_LINK_URL", null);
			}
		}

		[Theory]
		[InlineData("twitter", "PostMessage twitter text=hi there url=@ image=\n")]
		[InlineData("facebook", "PostMessage facebook text=hi there @ url=@ image=\n")]
		[InlineData("line", "OpenURL http://line.naver.jp/R/msg/text/?hi+there+http%3a%2f%2fapps.")]
		public void ShareButtons(string service, string said)
		{
			// @ stands for APP_JUMP_URL. The third service gets an OpenURL with the text and link
			// form-encoded, instead of a PostMessage.
			Assert.StartsWith(said.Replace("@", Consts.APP_JUMP_URL), TestHost.Run("scene Ranking", "text hi there", "click Btn_" + service));
		}

		[Fact]
		public void ShareCaptureAndImageDeleted()
		{
			string img = Application.persistentDataPath + "/sns_send_picture.png";
			File.WriteAllText(img, "old");
			TestHost.Run("scene Ranking", "frames 1");
			// Loading Ranking deletes any leftover share image.
			Assert.False(File.Exists(img));
			string posted = "PostMessage twitter text=hi url=" + Consts.APP_JUMP_URL + " image=" + img + "\n";
			// A capture writes the screenshot and posts it two frames later.
			Assert.Equal(posted, TestHost.Run("text hi", "capture twitter", "frames 2"));
			Assert.True(File.Exists(img));
			// a second capture waits for its own screenshot, not the one left from the first
			Assert.Equal("", TestHost.Run("capture twitter"));
			Assert.Equal(posted, TestHost.Run("frames 2"));
			TestHost.Run("scene Title");
			// Leaving for Title deletes the image again.
			Assert.False(File.Exists(img));
		}
	}
}
