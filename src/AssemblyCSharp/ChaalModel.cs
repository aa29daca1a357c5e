/*
 * String-only holder for one chaal: user id, points, status and hammer value, each a settable
 * property.
 */
using AssemblyCSharp;

namespace AssemblyCSharp
{
	public class ChaalModel
	{
		public ChaalModel ()
		{
		}

		public string UserId  { get; set;}

		public string Points { get; set;}

		public string ChalStatus { get; set;}

		public string HammerValue { get; set; }
	}
}
