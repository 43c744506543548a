/*
 * Quits the app once the demo has expired. It checks on start and on each resume from pause, using
 * a stored expired flag and a fixed cutoff compared with the device's local clock.
 */
using UnityEngine;
using System;

public class Demo : MonoBehaviour
{
    private string isDemoExpiredKey = "IsDemoExpired";

	private void Start()
	{
        CheckDemoExpired();
	}

	private void OnApplicationPause(bool paused)
    {
        if (paused == false)
        {
            CheckDemoExpired();
        }
    }

	private void CheckDemoExpired()
	{
        if (IsDemoExpired || IsDateExpired)
        {
            // The flag is stored in PlayerPrefs the first time the cutoff is passed, so the app
            // keeps quitting even if the clock is later turned back.
            if (IsDemoExpired == false)
            {
                IsDemoExpired = true;
            }

			Exit();
        }
    }

	private void Exit()
    {
        Application.Quit();
    }

	private bool IsDemoExpired
    {
        get { return PlayerPrefs.GetInt(isDemoExpiredKey, 0) == 1; }
        set { PlayerPrefs.SetInt(isDemoExpiredKey, value ? 1 : 0); }
    }

	private bool IsDateExpired
    {
        get
        { 
            var dateTime = DateTime.Now;
			return dateTime >= new DateTime(2017, 5, 10); 
        }
    }
}
