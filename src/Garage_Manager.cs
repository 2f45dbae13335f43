/*
 * Runs the garage. One child of _Container is shown at a time, and N and P step through the
 * children. Bought_Or_Not_Check sets the price text, Buy and Next from two preferences per
 * vehicle: "Cost" plus the child's name, and an owned flag keyed by name plus index. _Buy_Auto
 * spends TotalEarning to set that flag, WatchThis grants coins along with an ad, and Next stores
 * the index as "Auto" for the episode scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements; 

public class Garage_Manager : MonoBehaviour {
	
	public bool adBool;
	private InterstitialAd interstitial;

	public GameObject cameraclose;
	
	public GameObject _Loading;
	
	/// <summary>
	/// The shown child of _Container. It starts at 0, and N and P keep it between 0 and
	/// childCount-1.
	/// </summary>
	private int index;
	
	public GameObject _Buy;
	
	public GameObject _Next;
	
	public Text _TotalEarning;
	
	public Text _Curent_Auto_Price;
	
	public GameObject _Container;
	
	public GameObject _Specs;
	
	public Material _BusBodyMat;
	
	public Material _Mat1;
	public Material _Mat2;
	public Material _Mat3;
	
	void Start()
	{

		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");

		AdRequest request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

		// Under the name-plus-index key scheme, this marks as owned a child named "AutoMobile0" at
		// index 0.
		PlayerPrefs.SetInt("AutoMobile00", 1);
		
		// Stores 0 until Next writes the chosen index.
		PlayerPrefs.SetInt("Auto", index);
		
		_TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
		
		if(PlayerPrefs.GetInt("StartedFirstTime") == 0)
		{
			PlayerPrefs.SetInt("StartedFirstTime", 1);
			// Starts at 1, so child 0 gets no price here. Each other child's cost grows by 3000
			// from its stored value, for example 0 to 3000, and the StartedFirstTime flag limits
			// this to one run.
			for(int i = 1; i < _Container.transform.childCount; i ++)
			{

				PlayerPrefs.SetInt("Cost" + _Container.transform.GetChild(i).name, PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(i).name)+3000);
				
				Debug.Log(PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(i).name));
			}
		}
		
		Bought_Or_Not_Check();
		
	}
	
	public void WatchThis()
	{
		adBool = true;

		// The 500 coins are granted before any ad check, whether or not an ad is ready.
		PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") + 500);

		_TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();

		if(adBool)
		{
			if(Advertisement.IsReady ())
			{
				Advertisement.Show();
				adBool = false;
			}
			else if(interstitial.IsLoaded())
			{
				interstitial.Show();
			}
		}
	}
		
	public void N()
	{
		if(index < _Container.transform.childCount-1)
		{
			if(index > -1)
			{
				_Container.transform.GetChild(index).gameObject.SetActive(false);
			}
			index++;
			_Container.transform.GetChild(index).gameObject.SetActive(true);
			Bought_Or_Not_Check();
		}
	}
	
	public void P()
	{		
		if(index >= 1)
		{
			if(index < _Container.transform.childCount)
			{
				_Container.transform.GetChild(index).gameObject.SetActive(false);
			}
			index--;
			_Container.transform.GetChild(index).gameObject.SetActive(true);
			Bought_Or_Not_Check();
		}
	}
	
	public void Back()
	{
		_Loading.SetActive(true);
		cameraclose.SetActive(false);

		StartCoroutine("Load_Back_Menu");
	}
	
	IEnumerator Load_Back_Menu()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("Menu");
		
		yield return asyn;
	}
	
	public void Next()
	{
		_Loading.SetActive(true);
		cameraclose.SetActive(false);
		// GameManager reads this value to choose which _Limos child is driven.
		PlayerPrefs.SetInt("Auto", index);
		StartCoroutine("Load_Next");
	}
	
	IEnumerator Load_Next()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("EpisodeSelection");
		
		yield return asyn;
	}
	
	
	public void Bought_Or_Not_Check()
	{
		_Curent_Auto_Price.text = PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(index).name).ToString();
		
		// The key is the child's name plus its index, for example "Car" at index 2 reads "Car2",
		// so renaming or reordering children changes which purchases count.
		if(PlayerPrefs.GetInt(_Container.transform.GetChild(index).name+index.ToString()) == 1)
		{
			_Next.GetComponent<Button>().interactable = true;
			_Curent_Auto_Price.text = string.Empty;
			_Buy.SetActive(false);
		}
		else
		{
			_Next.GetComponent<Button>().interactable = false;
			_Buy.SetActive(true);
		}
	}
	
	public void _Buy_Auto()
	{
		// Example: a TotalEarning of 5000 and a cost of 3000 leaves 2000; below the cost, nothing
		// changes.
		if(PlayerPrefs.GetInt("TotalEarning") >= PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(index).name))
		{
			PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning")-PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(index).name));
			
			_TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
			
			_TotalEarning.transform.GetComponent<Animation>().CrossFade("Blinko");
			
			// Uses the same name-plus-index key that Bought_Or_Not_Check reads.
			PlayerPrefs.SetInt(_Container.transform.GetChild(index).name+index.ToString(), 1);
			
			_Curent_Auto_Price.text = string.Empty;
			
			_Buy.SetActive(false);
			
			_Next.GetComponent<Button>().interactable = true;
		}
	}
	
	void OnDestroy()
	{
		interstitial.Destroy();
	}
}
