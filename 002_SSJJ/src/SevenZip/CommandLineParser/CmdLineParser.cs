// CommandLineParser.cs

using System.Collections;

namespace SevenZip.CommandLineParser 
{

	public class SwitchResult
	{
		public bool ThereIs;
		public bool WithMinus;
		/// <summary>
		/// ArrayList holds untyped entries, so readers must cast each post string.
		/// </summary>
		public ArrayList PostStrings = new ArrayList();
		public int PostCharIndex;
		/// <summary>
		/// Only ThereIs is set here; WithMinus and PostCharIndex keep their defaults, false and 0.
		/// </summary>
		public SwitchResult()
		{
			ThereIs = false;
		}
	}

	public class CommandForm
	{
		public string IDString = "";
		public bool PostStringMode = false;
		public CommandForm(string idString, bool postStringMode)
		{
			IDString = idString;
			PostStringMode = postStringMode;
		}
	}

	class CommandSubCharsSet
	{
		public string Chars = "";
		public bool EmptyAllowed = false;
	}

}
