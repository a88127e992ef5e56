/*
 * Measures game time since level load, with pause support: elapsed is now minus start minus total
 * paused time. Toggle returns true once per timeDelay seconds. Before StartTimer, elapsed queries
 * return the cached seconds, which starts at -1.
 */
using UnityEngine;


public class Timer : MonoBehaviour  {

	public bool isStarted = false;

	public bool isPaused = false;

	private float timeDelay = 0f;

	private double start = -1f;
	private double startTime = -1f;
	private double seconds = -1f;

	private double start_paused_seconds = -1f;

	private double paused_seconds = -1f;

	public Timer()
	{

	}
	

	public void reset() {
		isStarted = false;
		start_paused_seconds = 0.0;
		paused_seconds = 0.0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0.0;

	}

	public void Stop() {
		reset();
		isPaused = false;
		isStarted = false;
	}

	public void StartTimer() {
		if( isStarted)
			return;
		reset();
		startTime = 0.0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}

	public void pause() {
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	public void resume(){
		isPaused = false;
		// Adds the length of this pause: a pause from 20 s to 23 s adds 3 to paused_seconds.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;

	}
	
	public void SetTimeDuration(float t ) {
		timeDelay = t;
	}
	
	public void Increment(float t) {
		// Moving start later shortens elapsed time by t. If start passes the current time, the
		// timer resets instead.
		start += t;
		if( start > Time.timeSinceLevelLoad )
		{
			reset();
		}
	}
	public void Decrement(float t) {
		start -= t;
		if( start < 0.0f )
		{
			reset();
		}
	}

	/// <summary>
	/// While paused or stopped, this returns the last computed seconds, so the value stays frozen.
	/// </summary>
	public int GetElapsedTime( ) {
		if( !isPaused)
		{
			if (isStarted) {
			seconds  = Time.timeSinceLevelLoad - start - paused_seconds;
				return (int)seconds;
			}
		}
		return (int)seconds;
	}

	public float GetElapsedSeconds( ) {
		if( !isPaused)
		{
			if (isStarted) {
				seconds  = Time.timeSinceLevelLoad - start - paused_seconds;
				return (float)seconds;
			}
		}
		return (float)seconds;
	}

	public bool Toggle()
	{
		if( !isPaused)
			{
					if (isStarted) {
						seconds  = Time.timeSinceLevelLoad - start - paused_seconds;
						// With timeDelay 2 and elapsed 2.1, this returns true and records 2.1, so
						// the next true needs elapsed 4.1.
						if (seconds-startTime >= timeDelay ) {
							startTime = seconds;
							return true;
						}
						return false;
					}
			}
		return false;
	}

}
