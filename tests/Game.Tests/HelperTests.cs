/*
 * Checks the Utility and AppleDevice helpers, touch hit testing and loading text from the assets
 * folder. Tests write Application.platform, Screen and Input directly. The finally blocks restore
 * LinuxPlayer, a 640 by 960 screen and no keys or touches, which is the state the other tests
 * expect.
 */
using System;
using System.IO;
using Lib;
using Library;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class HelperTests
	{
		[Fact]
		public void UtilityHelpers()
		{
			// Digit 1 of 1234 is the tens digit, 3; rounding down cuts toward zero, so -1.27 gives
			// -1.2; 450 wraps to 90, quadrant 1, while 359 is quadrant 3, counting from 0.
			Assert.Equal(3, Utility.GetDigit(1234, 1));
			Assert.Equal(1.2f, Utility.GetRowndDown(1.27f, 1), 4);
			Assert.Equal(-1.2f, Utility.GetRowndDown(-1.27f, 1), 4);
			Assert.Equal(1, Utility.GetQuadrant(450));
			Assert.Equal(3, Utility.GetQuadrant(359));
			int a = 1, b = 2;
			Utility.Swap(ref a, ref b);
			Assert.Equal((2, 1), (a, b));
		}

		/// <summary>
		/// The 1136 case on Android still answers true for iPhone 5, so that check follows the
		/// screen height rather than the platform; Escape counts here only on Android with the key
		/// held.
		/// </summary>
		[Theory]
		[InlineData(RuntimePlatform.Android, true, 1136, true, true)]
		[InlineData(RuntimePlatform.Android, false, 960, false, false)]
		[InlineData(RuntimePlatform.IPhonePlayer, true, 2048, false, false)]
		public void UtilityPlatformChecks(RuntimePlatform platform, bool back, int height, bool escape, bool iphone5)
		{
			Application.platform = platform;
			Screen.height = height;
			if (back)
				Input.heldKeys.Add(KeyCode.Escape);
			try
			{
				Assert.Equal(escape, Utility.IsAndroidEscape());
				Assert.Equal(iphone5, Utility.IsIphone5());
			}
			finally
			{
				Application.platform = RuntimePlatform.LinuxPlayer;
				Screen.height = 960;
				Input.heldKeys.Clear();
			}
		}

		/// <summary>
		/// Orientation matters: 1024 by 768 is a classic iPad, while 768 by 1024 is unknown.
		/// </summary>
		[Theory]
		[InlineData(320, 480, AppleDevice.DispDevice.iPhoneClassic)]
		[InlineData(640, 960, AppleDevice.DispDevice.iPhoneRetina)]
		[InlineData(640, 1136, AppleDevice.DispDevice.iPhone5)]
		[InlineData(1536, 2048, AppleDevice.DispDevice.iPadRetina)]
		[InlineData(1024, 768, AppleDevice.DispDevice.iPadClassic)]
		[InlineData(768, 1024, AppleDevice.DispDevice.unknown)]
		public void AppleDeviceFromScreen(int w, int h, AppleDevice.DispDevice device)
		{
			Screen.width = w;
			Screen.height = h;
			try
			{
				Assert.Equal(device, AppleDevice.GetDispDevice());
				Assert.Equal(device >= AppleDevice.DispDevice.iPhoneClassic && device <= AppleDevice.DispDevice.iPhone5, AppleDevice.IsIphone());
				Assert.Equal(device >= AppleDevice.DispDevice.iPadRetina, AppleDevice.IsIpad());
			}
			finally
			{
				Screen.width = 640;
				Screen.height = 960;
			}
		}

		[Theory]
		[InlineData("BtnJump", "BtnJump", true)]
		[InlineData("BtnClimb", "BtnJump", false)]
		[InlineData("BtnJump", null, false)]
		public void TouchedObject(string target, string touchedName, bool touched)
		{
			TestHost.FreshData();
			TestHost.Run("scene JumpGame", "frames 1");
			var cam = Camera.main;
			// With no name given, the touch lands on a point offset from the camera that no button
			// covers.
			Vector3 at = touchedName == null ? cam.transform.position + new Vector3(-3, 4.9f, 0) : GameObject.Find(touchedName).transform.position;
			// Pixels per world unit: the orthographic size is half the visible height, so the
			// screen height divided by twice that size turns world offsets from the camera into
			// screen offsets from the centre.
			float unit = Screen.height / (cam.orthographicSize * 2);
			var touch = new Touch();
			touch.position = new Vector2(Screen.width / 2f + (at.x - cam.transform.position.x) * unit, Screen.height / 2f + (at.y - cam.transform.position.y) * unit);
			Input.touches = new[] { touch };
			try
			{
				Assert.Equal(touched, new GameObject("Touch").AddComponent<TouchMnager>().IsTouched(GameObject.Find(target)));
			}
			finally
			{
				Input.touches = new Touch[0];
			}
		}

		[Fact]
		public void TextFromAssets()
		{
			// The loader's result must match the file in the assets folder beside the test binary
			// byte for byte.
			Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "assets", "main.csv")), TextLoader.LoadFromTextByStreamingAssets("main.csv"));
		}
	}
}
