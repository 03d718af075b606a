using UnityEngine;

namespace Library
{
    public static class Utility
    {
        /// <summary>
        /// iphone5か判定
        /// </summary>
        /// <returns>ture:iphone5</returns>
        public static bool IsIphone5()
        {
            // Only an exact height of 1136 pixels matches.
            if (Screen.height == AppleDevice.IPHONE5_H)
                return true;

            return false;
        }

        /// <summary>
        /// 数字桁指定
        /// </summary>
        /// <param name="str">値（str）</param>
        /// <param name="digit">桁</param>
        /// <returns></returns>
        public static int GetDigit(string str, int digit)
        {
            // digit counts from the right, 0 being the ones place: "1234" with digit 1 reads index
            // 2, giving 3. digit must be below the string length.
            int index = str.Length - 1 - digit;
            return int.Parse(str.Substring(index, 1));
        }

        /// <summary>
        /// 数字桁指定
        /// </summary>
        /// <param name="no">値（int）</param>
        /// <param name="digit">桁</param>
        /// <returns></returns>
        public static int GetDigit(int no, int digit)
        {
            return GetDigit(no.ToString(), digit);
        }

        /// <summary>
        /// 浮動小数点切り捨て
        /// </summary>
        /// <param name="val">値</param>
        /// <param name="digit">桁</param>
        ///<returns></returns>
        public static float GetRowndDown(float val, int digit)
        {
            float t = Mathf.Pow(10, digit);
            float result;
            // Truncates toward zero: with digit 1, 1.27 gives 1.2 and -1.27 gives -1.2 (Ceil of
            // -12.7 is -12).
            if (0 < val)
                result = Mathf.Floor(val * t) / t;
            else
                result = Mathf.Ceil(val * t) / t;
            return result;
        }

        /// <summary>
        /// 現在どのエリアに存在するか判定する
        /// </summary>
        /// <param name="angle">角度</param>
        /// <returns></returns>
        public static int GetQuadrant(float angle)
        {
            //角度を360度で割った余り
            float num = angle % 360f;
            // C# % keeps the dividend's sign, so negative angles can give quadrants down to -4
            // (-30 gives -1), while positive angles give 0..3 (450 gives 1).
            return Mathf.FloorToInt(num / 90f);
        }

        /// <summary>
        /// スワップ
        /// </summary>
        /// <typeparam name="T">タイプ</typeparam>
        /// <param name="a">値１</param>
        /// <param name="b">値２</param>
        public static void Swap<T>(ref T a, ref T b)
        {
            T w;
            w = a;
            a = b;
            b = w;
        }

        /// <summary>
        /// Androidで戻るキーが押されたか
        /// </summary>
        /// <returns></returns>
        public static bool IsAndroidEscape()
        {
            //Androidかつキーが押された時
            if (Application.platform == RuntimePlatform.Android
                && Input.GetKey(KeyCode.Escape))
                return true;

            return false;
        }
    }
}
