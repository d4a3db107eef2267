/*
 * In dev builds only, logs text with a local timestamp and appends it to a static log string.
 */
using System;
using UnityEngine;

public class TimedDebug : MonoBehaviour
{
	public static string log = "";

	public static void Log(string text)
	{
		if (GameConfig.isDevBuild)
		{
			string stamped = DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + " " + text;
			Debug.Log(stamped);
			// Each entry adds a line, so the string holds every message of the session.
			log = log + stamped + "\n";
		}
	}
}
