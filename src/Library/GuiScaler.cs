namespace Library
{
	/// <summary>
	/// The GUI's reference size and its flag.
	/// </summary>
	public class GuiScaler
	{
		private int _width;
		private int _height;
		private bool _flag;

		public GuiScaler(int width, int height, bool flag)
		{
			_width = width;
			_height = height;
			_flag = flag;
		}
	}
}
