// Stand-in for Pazl's licence key check, which this project does not have. It refuses every key,
// so no key registers Pazl and the trial count stays in force.

namespace Pazl
{
	/// <summary>
	/// Registration key check (stand-in).
	/// </summary>
	internal class KeyCheck
	{
		//***
		public static bool IsValid(string key)
		{
			return false;
		}
	}
}
