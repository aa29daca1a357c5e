/*
 * Has no members beyond an empty constructor; TurnBaseState does the work.
 */
namespace AssemblyCSharp
{
	public class Player6TurnState : TurnBaseState
	{
		public Player6TurnState()
		{
		}
	}
}
