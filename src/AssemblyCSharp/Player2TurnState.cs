/*
 * Declares no members; TurnBaseState supplies every turn behaviour used here.
 */
namespace AssemblyCSharp
{
	public class Player2TurnState : TurnBaseState
	{
		public Player2TurnState()
		{

		}
	}
}
