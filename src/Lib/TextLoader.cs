/*
 * Reads a text file from an Android APK's streaming assets by relative path, busy-waiting on a WWW
 * request until it finishes, then returns its text.
 */
using UnityEngine;
using System.IO;

namespace Lib
{
	public class TextLoader
	{
		public static string LoadFromTextByStreamingAssets(string path)
		{
		//Android
		string forAndroid = "jar:file://" + Application.dataPath + "!/assets/" + path;
		WWW textWwwAndroid = new WWW(forAndroid) ;
		while (!textWwwAndroid.isDone)
		{
		}
		TextReader stream = new StringReader(textWwwAndroid.text);
		textWwwAndroid.Dispose();
		
		return stream.ReadToEnd();
		}
	}
}
