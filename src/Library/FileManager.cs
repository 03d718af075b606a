using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Library
{
	/// <summary>
	/// Reads and writes objects as XML, encrypted with TripleDES (16-byte key, 8-byte IV).
	/// </summary>
	public static class FileManager
	{
		public static void SaveToXml<T>(T obj, string path, string key, string iv)
		{
			using(TripleDES des = CreateDes(key, iv))
			using(CryptoStream stream = new CryptoStream(File.Create(path), des.CreateEncryptor(), CryptoStreamMode.Write))
			{
				new XmlSerializer(typeof(T)).Serialize(stream, obj);
			}
		}

		/// <summary>
		/// Returns null when there is no file; throws when the file can't be read back.
		/// </summary>
		public static T LoadFromXml<T>(string path, string key, string iv)
		{
			if(!File.Exists(path))
				return default(T);

			using(TripleDES des = CreateDes(key, iv))
			using(CryptoStream stream = new CryptoStream(File.OpenRead(path), des.CreateDecryptor(), CryptoStreamMode.Read))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
			}
		}

		public static void DeleteFile(string path)
		{
			File.Delete(path);
		}

		private static TripleDES CreateDes(string key, string iv)
		{
			TripleDES des = TripleDES.Create();
			des.Key = Encoding.UTF8.GetBytes(key);
			des.IV = Encoding.UTF8.GetBytes(iv);
			return des;
		}
	}
}
