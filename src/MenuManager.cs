/*
 * Main menu: Play loads the garage, two buttons open external pages, and quitting takes two
 * presses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class MenuManager : MonoBehaviour
{
	public GameObject _Loading;

	void Start(){
		PlayerPrefs.SetInt ("aa", 0);
	}

	public void Play_Button()
	{
		_Loading.SetActive(true);
		StartCoroutine("Load_Garage");
	}
	
	IEnumerator Load_Garage()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("Garage");
		
		yield return asyn;
		
	}
	
	public void More_Games_Button()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void Privacy()
	{
		Application.OpenURL("http://privacy.example/");
	}
	
	public void Game_Quit()
	{
		// Start resets "aa" to 0, so the first press only arms it and the second press quits.
		if (PlayerPrefs.GetInt ("aa") == 0) {
			PlayerPrefs.SetInt ("aa", 1);
		} else {
			Application.Quit();
		}
	}
}
