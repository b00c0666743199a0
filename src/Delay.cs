/*
 * Times a wait of a fixed or random length on one of two clocks, chosen by the DelayType set
 * before Begin: scaled game time (Time.time, which stops while Time.timeScale is 0) or real time
 * since startup. Begin and BeginWithRandom record the start time and mark the timer active. Delta
 * then reports progress from 0 to 1, IsDone reports when it reaches 1, and IsDoneOneShot reports
 * that just once per start. Pause and Resume set the shared paused flag and the global time scale.
 */
using UnityEngine;
using System;

internal class Delay {
	
	public enum DelayType { Pauseable, Unpauseable }
	private DelayType type = DelayType.Pauseable;
	private float startTime = 0f;
	private float secTotal = 0f;
	private bool oneShotTrigger = false;
	private bool active = false;
	public static bool paused = false;
	/// <summary>
	/// Speeds up the wait: with a scale of 2, a 4-second wait finishes after 2 seconds.
	/// </summary>
	private float scale = 1f;
	
	public static void Pause () {
		paused = true;
		Time.timeScale = 0f;
	}
	
	public static void Resume() {
		paused = false;
		Time.timeScale = 1f;
	}
	
	public Delay() {}
	
	public Delay (DelayType thisType) {
		type = thisType;
	}
	
	public Delay(float secToWait) {
		Begin(secToWait);
	}
	
	public Delay(float secToWait, DelayType thisType) {
		type = thisType;
		Begin(secToWait);
	}
	
	public Delay(int secToWait) {
		Begin(secToWait);
	}
	
	public Delay(int secToWait, DelayType thisType) {
		type = thisType;
		Begin(secToWait);
	}
	
	public Delay (int secMin, int secMax) {
		BeginWithRandom(secMin, secMax);
	}
	
	public Delay (int secMin, int secMax, DelayType thisType) {
		type = thisType;
		BeginWithRandom(secMin, secMax);
	}
	
	public Delay (float secMin, float secMax) {
		BeginWithRandom(secMin, secMax);
	}
	
	public Delay (float secMin, float secMax, DelayType thisType) {
		type = thisType;
		BeginWithRandom(secMin, secMax);
	}
	
	public bool IsActive() {
		return active;
	}
	
	public void Begin(float secToWait) {
		secTotal = secToWait;
		BeginDelay();
	}
	
	public void Begin(int secToWait) {
		secTotal = Convert.ToSingle(secToWait);
		BeginDelay();
	}
	
	public void BeginWithRandom(int secMin, int secMax) {
		// Randomize.Integer excludes the upper bound, so (1, 3) waits 1 or 2 seconds.
		secTotal = Convert.ToSingle(Randomize.Integer(secMin, secMax));
		BeginDelay();
	}
	
	public void BeginWithRandom(float secMin, float secMax) {
		secTotal = Randomize.Float(secMin, secMax);
		BeginDelay();
	}
		
	private void BeginDelay () {
		oneShotTrigger = false;
		active = true;
		
		switch(type) {
			case DelayType.Pauseable:
				startTime = Time.time;
				break;
				
			case DelayType.Unpauseable:
				startTime = Time.realtimeSinceStartup;
				break;
		}
		
	}
	
	public void SetScale(float newScale) {
		scale = newScale;
	}
	
	public bool IsDone() {
		// A timer that was never begun, or was Reset, reports not done, even though Delta still
		// measures from the old start.
		if (!active) return false;
		if (Delta() == 1) return true;
		return false;
	}
	
	private float SecFromStart() {
		
		float sec = 0f;
		
		switch(type) {
			case DelayType.Pauseable:
				sec = Time.time - startTime;
				break;
				
			case DelayType.Unpauseable:
				sec = Time.realtimeSinceStartup - startTime;
				break;
		}
		
		return sec;
	}
	
	public float Delta() {

		// Example: 1 of 4 seconds passed at scale 1 gives 0.25. With a zero duration the quotient
		// is infinity and is clamped to 1, except at zero elapsed time, where 0/0 gives NaN and
		// IsDone stays false.
		float d = SecFromStart() / secTotal * scale;	
		if (d > 1) d = 1;
		
		return d;
	}
	
	public float iDelta() {
		return 1f - Delta();
	}
	
	public bool IsDoneOneShot() {
		if (IsDone() && !oneShotTrigger) {
			oneShotTrigger = true;	
			return true;
		}
		return false;
	}
	
	public void Reset() {
		// Leaves oneShotTrigger unchanged; the next Begin clears it.
		active = false;
	}
	
	public override string ToString () {
		return "A:"+active+" OS:"+oneShotTrigger+" -> "+SecFromStart()+" of "+secTotal+" seconds has passed";
	}
	
}
