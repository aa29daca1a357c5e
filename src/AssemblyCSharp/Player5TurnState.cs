/*
 * Declares only an empty constructor; behaviour lives entirely in TurnBaseState.
 */
namespace AssemblyCSharp
{
	public class Player5TurnState : TurnBaseState
	{
		public Player5TurnState()
		{
		}
	}
}
