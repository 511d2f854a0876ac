namespace Drama.Command
{
	/// <summary>
	/// A drama line "tutorial PARAM": the drama hands PARAM to the running tutorial phase and waits
	/// until the phase reports the step done.
	/// </summary>
	public class TutorialCommand
	{
		public const string NAME = "tutorial";

		public string param;

		public TutorialCommand(string param)
		{
			this.param = param;
		}

		/// <summary>
		/// The command on this line, or null when the line is no tutorial command.
		/// </summary>
		public static TutorialCommand Parse(string line)
		{
			string[] words = line.Trim().Split(new char[] { ' ', '\t' }, 2, System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words[0] == NAME)
			{
				return new TutorialCommand(words[1].Trim());
			}
			return null;
		}
	}
}
