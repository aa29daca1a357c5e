/*
 * Plain holder for one bot turn: its points, chaal status and seat position.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class BotTurnData
	{
		public BotTurnData ()
		{
		}

		public decimal Points;

		public string ChalStatus;

		public int Position;
	}
}
