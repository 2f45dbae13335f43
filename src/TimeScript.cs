using UnityEngine;

/// <summary>
/// Episode countdown: time is the seconds left, set in the scene; when it runs out the episode
/// ends as failed, as LimitOut ends it.
/// </summary>
public class TimeScript : MonoBehaviour {

	public float time;

	void Update()
	{
		time -= Time.deltaTime;

		if(time <= 0)
		{
			PlayerPrefs.SetString("GameOver", "Crashed");
			Application.LoadLevelAsync("GameOver");
		}
	}
}
