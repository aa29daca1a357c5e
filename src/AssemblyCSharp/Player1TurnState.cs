/*
 * Adds no members of its own; all behaviour comes from TurnBaseState.
 */
namespace AssemblyCSharp
{
	public class Player1TurnState : TurnBaseState
	{
		public Player1TurnState()
		{

		}
	}
}
