/*
 * Wraps player records in an array so they serialize together.
 */
using System;

namespace AssemblyCSharp
{
	[Serializable]
	public class PlayerControllerRecordContainer
	{
		public PlayerControllerRecord[] PlayerRecords;
	}
}
