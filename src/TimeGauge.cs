using UnityEngine;

/// <summary>
/// A stage's time limit: restTime counts down from maxTime at speed while not stopped; the gauge
/// sprite fills by the share of time left.
/// </summary>
public class TimeGauge : MonoBehaviour
{
	public float maxTime;
	public float restTime;
	public bool stop;
	public float speed = 1f;

	[SerializeField]
	UISprite gauge;

	/// <summary>
	/// Full time, stopped until play starts.
	/// </summary>
	public void Init()
	{
		restTime = maxTime;
		stop = true;
	}

	void Update()
	{
		if(!stop && restTime > 0)
		{
			restTime -= Time.deltaTime * speed;
			if(restTime < 0)
			{
				restTime = 0;
			}
		}
		gauge.fillAmount = maxTime > 0 ? restTime / maxTime : 0;
	}

	/// <summary>
	/// Adds seconds; with limit the time left stays within maxTime.
	/// </summary>
	public void AddTime(float time, bool limit)
	{
		restTime += time;
		if(limit && restTime > maxTime)
		{
			restTime = maxTime;
		}
	}
}
