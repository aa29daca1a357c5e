/*
 * A TurnBaseState subclass with only an empty constructor and nothing else.
 */
namespace AssemblyCSharp
{
	public class Player3TurnState : TurnBaseState
	{
		public Player3TurnState()
		{

		}
	}
}
