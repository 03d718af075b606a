/*
 * Classifies the current screen as one of five iPhone or iPad resolutions by exact pixel match.
 * Every pair is portrait except iPad classic, which is 1024 wide by 768 high, so the other devices
 * in landscape come out as unknown, as does any other size.
 */
using UnityEngine;

namespace Library
{
	/// <summary>
	/// iPhoneシリーズ・iPadシリーズの補助クラス
	/// </summary>
	public static class AppleDevice
	{
		public const int IPHONE5_W				= 640;
		public const int IPHONE5_H				= 1136;
		public const int IPHONE_RETINA_W		= 640;
		public const int IPHONE_RETINA_H		= 960;
		public const int IPHONE_CLASSIC_W		= 320;
		public const int IPHONE_CLASSIC_H		= 480;
		public const int IPAD_RETINA_W			= 1536;
		public const int IPAD_RETINA_H			= 2048;
		public const int IPAD_CLASSIC_W			= 1024;
		public const int IPAD_CLASSIC_H			= 768;
		
		public enum DispDevice
		{
			unknown,
			iPhoneClassic,
			iPhoneRetina,
			iPhone5,
			iPadRetina,
			iPadClassic,
		}

		public static DispDevice GetDispDevice()
		{
			int w = Screen.width;
			int h = Screen.height;

			// Exact matches only: a 480×320 screen gives unknown.
			if(w == IPHONE_CLASSIC_W && h == IPHONE_CLASSIC_H)
				return DispDevice.iPhoneClassic;
			// No two pairs are equal, so the order of these checks does not change the result.
			if(w == IPHONE_RETINA_W && h == IPHONE_RETINA_H)
				return DispDevice.iPhoneRetina;
			if(w == IPHONE5_W && h == IPHONE5_H)
				return DispDevice.iPhone5;
			if(w == IPAD_RETINA_W && h == IPAD_RETINA_H)
				return DispDevice.iPadRetina;
			if(w == IPAD_CLASSIC_W && h == IPAD_CLASSIC_H)
				return DispDevice.iPadClassic;

			return DispDevice.unknown;
		}
		
		/// <summary>
		/// unknown counts as neither iPhone nor iPad, so both checks can be false.
		/// </summary>
		public static bool IsIphone()
		{
			DispDevice device = GetDispDevice();
			return device == DispDevice.iPhoneClassic || device == DispDevice.iPhoneRetina || device == DispDevice.iPhone5;
		}
		
		public static bool IsIpad()
		{
			DispDevice device = GetDispDevice();
			return device == DispDevice.iPadRetina || device == DispDevice.iPadClassic;
		}
	}

}
