namespace Library
{
	/// <summary>
	/// Plain class singleton; GetInstance makes the one instance on its first call.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		private static T s_instance;

		public static T GetInstance()
		{
			if(s_instance == null)
				s_instance = new T();

			return s_instance;
		}
	}
}
