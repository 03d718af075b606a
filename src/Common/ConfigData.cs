namespace Common
{
	/// <summary>
	/// Settings kept in config.data.
	/// </summary>
	public class ConfigData
	{
		public bool isSoundOn = true;

		public void SetSound(bool val)
		{
			isSoundOn = val;
		}
	}
}
