/*
 * Shows the vehicles in Container one at a time and stores the shown index as "Auto" before
 * loading episode selection. It reads price and ownership with the same keys as the garage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MySelectionScript : MonoBehaviour {
	
	public Text AutoPrice;
	
	private int index;
	
	public GameObject Container;
	
	public	Button _Next;
	
	public GameObject _Buy;
	
	void Start ()
	{
		PlayerPrefs.SetInt("Select", index);
	}
	
	// when we click the right button 
	public void NextButton ()
	{
		// Moves only while a next child exists; index starts at 0.
		if( index < ( Container.transform.childCount  - 1 ) )
		{
			if(index > -1)
			{
				Container.transform.GetChild(index).gameObject.SetActive(false);
			}
			
			index++;
			
			Container.transform.GetChild(index).gameObject.SetActive(true);
		}
	}
	
	// when we click the left button
	public void PreviousButton ()
	{
		Debug.Log("test");
		if( index >= 1 )
		{
			if(index < Container.transform.childCount)
			{
				Container.transform.GetChild(index).gameObject.SetActive(false);
			}
			index--;
			Container.transform.GetChild(index).gameObject.SetActive(true);
		}
	}

	public void Next()
	{
		// Ownership is not checked here, so whichever vehicle is shown gets stored.
		PlayerPrefs.SetInt("Auto", index);
		StartCoroutine("Load_Next");
	}
	
	IEnumerator Load_Next()
	{
		AsyncOperation asyn = SceneManager.LoadSceneAsync ("EpisodeSelection");
		yield return asyn;
	}

	/// <summary>
	/// Uses the garage's name-plus-index ownership key, but only enables _Next: it never disables
	/// it or touches _Buy, and this class never calls it.
	/// </summary>
	public void Buy_Or_NotBough(){
		AutoPrice.text = PlayerPrefs.GetInt ("Cost" + Container.transform.GetChild (index).name).ToString ();
		if(PlayerPrefs.GetInt(Container.transform.GetChild(index).name+index.ToString()) == 1)
		{
			_Next.interactable = true;
		}
	}
}
