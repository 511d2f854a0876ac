namespace Compose
{
	/// <summary>
	/// The compose scene's step control: a page asks it to go on to another step.
	/// </summary>
	public interface IComposeSequenceManager
	{
		void ChangeSeq(ComposeSeqence seq);
	}
}
