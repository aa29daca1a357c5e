/*
 * Inherits everything from TurnBaseState and adds no state or methods.
 */
namespace AssemblyCSharp
{
	public class Player4TurnState : TurnBaseState
	{
		public Player4TurnState()
		{

		}
	}
}
