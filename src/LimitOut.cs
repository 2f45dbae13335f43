/*
 * Ends a run as "Crashed" and loads GameOver when an Underside-tagged collider enters this
 * trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LimitOut : MonoBehaviour {

	void OnTriggerEnter (Collider col) 
	{
		
		if(col.tag == "Underside")
		{
			PlayerPrefs.SetString("GameOver", "Crashed");
			Application.LoadLevelAsync("GameOver");
		}
	}
}
