namespace Library
{
	/// <summary>
	/// Runs the current state each frame and moves to its nextSeq once that is set.
	/// </summary>
	public class SequenceManager
	{
		public SequenceBase nowSeq { get; private set; }

		public SequenceManager(SequenceBase first)
		{
			nowSeq = first;
			nowSeq.Init();
		}

		public void Update()
		{
			nowSeq.Update();

			if(nowSeq.nextSeq != null)
			{
				nowSeq = nowSeq.nextSeq;
				nowSeq.Init();
			}
		}
	}
}
