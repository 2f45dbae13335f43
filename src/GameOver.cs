/*
 * Shows the result of a run from the "GameOver" preference, which a drop stop sets to
 * "MissionCompleted" and an out-of-bounds trigger sets to "Crashed". It plays one ad, unlocks the
 * next of up to 20 episodes and adds the run's Earning to TotalEarning. The buttons then load the
 * menu, replay the current episode or advance CurrentEpisode, and every episode runs through the
 * single Episode1 scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements; 
using ChartboostSDK;

public class GameOver : MonoBehaviour {
	
	public bool adBool;
	
	public GameObject Loading;
	
	public Button Next;
	
	public Text _Total_Earning;
	public Text Earning;
	
	public GameObject _Episode_Completed;
	public GameObject _Episode_Failed;
	
	void Awake()
	{
	}
	
	void Start()
	{
		// Set just before the checks below, so each result screen tries to show one ad: a Unity ad
		// if ready, otherwise Chartboost.
		adBool = true;

		Chartboost.cacheInterstitial (CBLocation.Default);
		
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		if(PlayerPrefs.GetString("GameOver") == "MissionCompleted")
		{
			_Episode_Completed.SetActive(true);
			
			if(adBool)
			{
				if(Advertisement.IsReady ())
				{
					Advertisement.Show();
					adBool = false;
				}

				else
				{
					Chartboost.showInterstitial(CBLocation.Default);
					adBool = false;
				}
			}
			
			// Only clearing the highest unlocked episode unlocks another. For example, unlocked 3
			// with current 3 becomes 4, while replaying episode 2 leaves it at 3.
			if((PlayerPrefs.GetInt("UnlockedEpisodes") == PlayerPrefs.GetInt("CurrentEpisode"))&&(PlayerPrefs.GetInt("UnlockedEpisodes") < 20))
			{
				PlayerPrefs.SetInt("UnlockedEpisodes", PlayerPrefs.GetInt("UnlockedEpisodes")+1);
				
				Next.interactable = true;
			}
		}
		
		else if(PlayerPrefs.GetString("GameOver") == "Crashed")
		{
			_Episode_Failed.SetActive(true);
			
			if(adBool)
			{
				if(Advertisement.IsReady ())
				{
					Advertisement.Show();
					adBool = false;
				}
				
				else
				{
					Chartboost.showInterstitial(CBLocation.Default);
					adBool = false;
				}
			}
			// A crash earns nothing: the lines below show and add this zero.
			PlayerPrefs.SetInt("Earning", 0);
		}
		
		// Also enables Next when an earlier episode is replayed, whether it was passed or failed.
		if(PlayerPrefs.GetInt("UnlockedEpisodes") > PlayerPrefs.GetInt("CurrentEpisode"))
		{
			Next.interactable = true;
		}
		
		// Runs on every visit to this screen and adds the stored Earning, 0 after a crash.
		PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")+ PlayerPrefs.GetInt("Earning"));
		_Total_Earning.text = PlayerPrefs.GetInt("TotalEarning").ToString ();
		Earning.text = PlayerPrefs.GetInt("Earning").ToString ();
		
		// 0 becomes 1 and 2 becomes 0; any other value, such as 1, is left as it is.
		if (PlayerPrefs.GetInt ("unityAd") == 0) 
		{
			PlayerPrefs.SetInt ("unityAd", 1);
		} 
		else if (PlayerPrefs.GetInt ("unityAd") == 2) 
		{
			PlayerPrefs.SetInt ("unityAd", 0);
		}
	}
	
	public void Menu()
	{
		Loading.SetActive(true);
		StartCoroutine("Load_Menu");
	}
	
	public void Restart()
	{
		Loading.SetActive(true);
		StartCoroutine("Load_Episode1");
	}
	
	public void _Next_Episode()
	{
		Loading.SetActive(true);
		// The episode number rises, but the same Episode1 scene is loaded for it.
		PlayerPrefs.SetInt("CurrentEpisode", PlayerPrefs.GetInt("CurrentEpisode")+1);
		StartCoroutine("Load_Episode1");
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so the 5 s only pass while timeScale is above zero.
	/// </summary>
	IEnumerator Load_Episode1()
	{
		yield return new WaitForSeconds(5f);
		SceneManager.LoadScene("Episode1");
	}
	
	IEnumerator Load_Menu()
	{
		Application.LoadLevelAsync("Menu");
		yield return true;
	}
}
