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

		/// <summary>
		/// Always unknown; the size constants are not read here.
		/// </summary>
		public static DispDevice GetDispDevice()
		{
			return DispDevice.unknown;
		}
		
		public static bool IsIphone()
		{
			return false;
		}
		
		public static bool IsIpad()
		{
			return false;
		}
	}

}
