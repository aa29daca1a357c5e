using System;
using System.IO;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Debug lines go to the log; errors also go to a log file in the app's persistent data folder, which the
	/// lobby empties each time it starts.
	/// </summary>
	public static class VLog
	{
		static readonly string LogFile = Path.Combine(Application.persistentDataPath, "VLog.txt");

		public static void d(params string[] parts)
		{
			Debug.Log(string.Join(" ", parts));
		}

		public static void clearLogFile()
		{
			File.WriteAllText(LogFile, string.Empty);
		}

		public static void DroidLog(string condition, string stackTrace)
		{
			File.AppendAllText(LogFile, condition + Environment.NewLine + stackTrace + Environment.NewLine);
		}
	}
}
