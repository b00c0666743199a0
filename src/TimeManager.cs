/*
 * Runs the level clock from the level's TimeVal. A positive value counts down from that many
 * seconds, a negative one counts up from zero, and zero disables the clock. Each frame recomputes
 * the time from Time.time. While counting down below 16 s, the text turns red and a warning plays
 * once per second. At zero it sends KillAll to the listed objects and stops. Static helpers return
 * the whole-second value, extend the start value and halt the clock.
 */
using System;
using UnityEngine;

class TimeManager : MonoBehaviour
{
	
	public static int Current()
	{
		if(singleton == null) return 0;
		// Convert.ToInt16 rounds to the nearest whole number with ties to even, so 12.5 gives 12
		// and 13.5 gives 14.
		return Convert.ToInt16(singleton.current);
	}
	
	public static void Add(float thisFloat)
	{
		if(singleton == null) return;
		// Since current is starting plus or minus the elapsed time, adding 5 gives 5 more seconds
		// on a countdown, or 5 more on a count-up.
		singleton.starting += thisFloat;
	}
	
	public static void Stop()
	{
		if(singleton == null) return;
		singleton.enabled = false;
	}
	
	public static TimeManager singleton = null;
	public AudioClip warningAudio;
	public int direction = 0;
	
	public float starting;
	public float current;
	
	int last;
	
	float startTime;
		
	public GameObject[] killAllOnTimeOut = new GameObject[0];
	
	void Awake()
	{
		singleton = this;
	}
		
	void Start()
	{
		if(ApplicationManager.singleton == null) return;
		if(ApplicationManager.singleton.currentLevel == null) return;
		float thisTime = ApplicationManager.singleton.currentLevel.TimeVal;
		if(thisTime == 0f) enabled = false;
		if(thisTime > 0f)
		{
			starting = thisTime;
			direction = -1;
			StartTimer();
		}
		if(thisTime < 0f)
		{
			starting = 0f;
			direction = 1;
			StartTimer();
		}
	}
	
	void Update()
	{
		Calculate();
		SetDisplay(current);
	}
	
	public void StartTimer()
	{
		startTime = Time.time;
	}
	
	public void Calculate()
	{
		// Time.time is scaled, so the clock does not advance while Time.timeScale is 0.
		float seconds = Time.time - startTime;										
		switch(direction)
		{
			case -1: //count down
				current = starting - seconds;
				if(current < 0f)
				{
					current = 0f;
					DoTimeout();
				}
				break;
			case 1: //count up
				current = starting + seconds;
				break;
		}
		
		// Because of rounding, the warning starts once current drops below 15.5. last records the
		// second already announced, so the clip plays once per displayed second.
		if(Convert.ToInt16(current) < 16 && direction == -1)
		{
			guiText.material.color = Color.red;
			if(last != Convert.ToInt16(current))
			{
				last = Convert.ToInt16(current);
				AudioEffect.PlayClip(warningAudio);
			}
		}
		else
		{
			guiText.material.color = Color.white;
		}
	}
	
	void DoTimeout()
	{
		foreach(GameObject g in killAllOnTimeOut)
		{
			// DontRequireReceiver lets objects without a KillAll method be listed without error.
			g.SendMessage("KillAll",null,SendMessageOptions.DontRequireReceiver);	
		}
		// Disabling stops Update, so the timeout runs only once.
		enabled = false;
	}
	
	void SetDisplay(float totalSeconds)
	{
		// For example, 75 s shows "1:15" and 5 s shows "0:05".
		TimeSpan time = new TimeSpan(0,0,Convert.ToInt16(totalSeconds));
		guiText.text = (time.Minutes.ToString() + ":" + time.Seconds.ToString().PadLeft(2,'0'));
	}
}
