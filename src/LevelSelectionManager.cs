using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

public class LevelSelectionManager : MonoBehaviour {
	
	public GameObject _Loading;
	
	public GameObject _Episode_Container;
	
	void Start () 
	{
		// Ensures at least episode one is selectable on a fresh install.
		if(PlayerPrefs.GetInt("UnlockedEpisodes") == 0)
		{
			PlayerPrefs.SetInt("UnlockedEpisodes", 1);
		}
		
		Set_Episodes_Interactable();
	}
	
	public void Set_Episodes_Interactable()
	{
		// Child i enables episode i+1, so the container needs at least UnlockedEpisodes children.
		for(int i = 0; i < PlayerPrefs.GetInt("UnlockedEpisodes"); i ++)
		{
			_Episode_Container.transform.GetChild(i).GetComponent<Button>().interactable = true;
		}
	}
	
	public void Back()
	{
		_Loading.SetActive(true);
		StartCoroutine("Load_Garage");
	}
	
	public void Load_Episode_Clicked(string Episode_Name)
	{
		_Loading.SetActive(true);
		// Matches by substring in rising order, so the whole number, matched last, wins, e.g.
		// "Episode12" ends on 12; child i holds episode i+1, so the last episode is childCount.
		for(int i = 1 ; i <= _Episode_Container.transform.childCount; i ++)
		{
			if(Episode_Name.Contains(i.ToString()))
			{
				PlayerPrefs.SetInt("CurrentEpisode", i);
			}
		}
		
		StartCoroutine("Load_Episode");
	}

	IEnumerator Load_Episode()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("Episode1");
		
		yield return asyn;
	}
	
	IEnumerator Load_Garage()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("Garage");
		
		yield return asyn;
	}
}
