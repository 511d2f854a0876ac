namespace Compose
{
	/// <summary>
	/// A page of the compose scene: it is handed the step control when its step begins.
	/// </summary>
	public interface IComposeComponent
	{
		void OnBeginScene(IComposeSequenceManager sequencer);
	}
}
