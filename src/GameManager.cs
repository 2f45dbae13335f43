/*
 * Runs an episode scene. Start spawns the limo chosen in the garage at one of three random spawn
 * points and aims the LookTar pointer at the first pickup stop. Set_Drop_Stop later moves that
 * pointer to a random drop stop. The pause, restart and menu handlers drive the time scale, the
 * "pausemenu" preference and the ads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// AdMob interstitial: loaded in Start, shown from _Pause and released in OnDestroy.
	/// </summary>
	InterstitialAd interstitial;

	public GameObject _Pickup_Stops;

	public GameObject _Drop_Stops;

	private int _Station_Pickup_Flag;

	private int _Station_Drop_Flag;

	public GameObject _Pause_Screen;

	public GameObject Loading;

	public TimeScript StopTime;

	/// <summary>
	/// Gates pause ads: it is cleared once an ad is shown and set again by _Continue, so each pause
	/// shows at most one ad.
	/// </summary>
	public bool adBool;

	public GameObject _Limos;

	private int location;

	void Awake()
	{
		PlayerPrefs.SetInt ("pausemenu", 0);
	}

	void Start()
	{

		Chartboost.cacheInterstitial (CBLocation.Default);

		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

		AdRequest request = new AdRequest.Builder().Build();

		interstitial.LoadAd(request);
		
		// The child index comes from the "Auto" preference that the garage writes, so the garage
		// index picks which _Limos child is driven.
		_Limos.transform.GetChild (PlayerPrefs.GetInt ("Auto")).gameObject.SetActive (true);

		StopTime = FindObjectOfType<TimeScript>();
		
		PlayerPrefs.SetString("GameOver", string.Empty);

		_Pickup_Stops.transform.GetChild(0).gameObject.SetActive(true);

		FindObjectOfType<LookTar>()._Tar = _Pickup_Stops.transform.GetChild(0).GetChild(3);

		// Integer Random.Range excludes its upper bound, so the spawn point is child 3, 4 or 5 of
		// _Limos.
		location = Random.Range (3, 6);
					
		_Limos.transform.GetChild (PlayerPrefs.GetInt ("Auto")).position = _Limos.transform.GetChild (location).position;
		_Limos.transform.GetChild (PlayerPrefs.GetInt ("Auto")).rotation = _Limos.transform.GetChild (location).rotation;
	}

	public void Set_Drop_Stop()
	{
		// Reseeds with a value from 15 to 254 before the pick below, which is 0 to 11 and so needs
		// at least 12 drop stops under _Drop_Stops.
		Random.seed = Random.Range(15,255);
		
		_Station_Drop_Flag = Random.Range(0, 12);

		_Drop_Stops.transform.GetChild(_Station_Drop_Flag).gameObject.SetActive(true);

		FindObjectOfType<LookTar>()._Tar = _Drop_Stops.transform.GetChild(_Station_Drop_Flag).GetChild(3);

	}

	public void _Pause()
	{
		PlayerPrefs.SetInt ("pausemenu", 1);
		_Pause_Screen.SetActive(true);

		if(adBool)
		{
			if(interstitial.IsLoaded())
			{
				interstitial.Show();
				adBool = false;
			}

			else
			{
				Chartboost.showInterstitial(CBLocation.Default);
				adBool = false;
			}
		}
		// Time stays frozen after the ad call until _Continue, _Restart or _Menu sets it back to
		// 1.
		Time.timeScale = 0;
	}
	
	public void _Continue()
	{
		adBool = true;
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("pausemenu", 0);
		_Pause_Screen.SetActive(false);
	}
		
	public void _Restart()
	{
		Time.timeScale = 1;
		// Stays 1 here; Awake in the reloaded scene resets it to 0.
		PlayerPrefs.SetInt ("pausemenu", 1);
		
		Loading.SetActive(true);
		StartCoroutine("Load_Restart");
	}
	
	public void _Menu()
	{
		Time.timeScale = 1;
		Loading.SetActive(true);
		StartCoroutine("Load_Menu");
	}
	
	IEnumerator Load_Menu()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("Menu");
		yield return asyn;
	}
	
	IEnumerator Load_Restart()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("Episode1");
		yield return asyn;
	}
	
	void OnDestroy()
	{
		interstitial.Destroy();
	}
	
}
