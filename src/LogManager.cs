using UnityEngine;
using AssemblyCSharp;

public class LogManager : MonoBehaviour {

	public static LogManager instance = null;

	public int a;
	void Awake()
	{
		//New intsance of the singleton if not exist and assigning the refrence.
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (this.gameObject);
		}
		DontDestroyOnLoad (this.gameObject);

		// Routes every Unity log message through HandleLog for the life of the app.
		Application.RegisterLogCallback(HandleLog);
		}

	void Start () {

	}

	public void HandleLog (string condition, string stackTrace, LogType type)
	{
		// Only errors and exceptions are forwarded; other log types are dropped.
		if (type == LogType.Exception || type == LogType.Error)
		{
			VLog.DroidLog(condition,stackTrace);
		}
	}
}
