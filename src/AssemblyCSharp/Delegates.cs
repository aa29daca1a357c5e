/*
 * Holds ActionFinish, a callback type that takes and returns nothing.
 */
namespace AssemblyCSharp
{
	public class Delegates
	{
		public delegate void ActionFinish();
	}
}
