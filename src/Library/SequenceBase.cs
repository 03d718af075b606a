namespace Library
{
	/// <summary>
	/// One state of a SequenceManager; setting nextSeq moves the manager on.
	/// </summary>
	public class SequenceBase
	{
		protected internal SequenceBase nextSeq;

		public virtual void Init()
		{
		}

		public virtual void Update()
		{
		}
	}
}
