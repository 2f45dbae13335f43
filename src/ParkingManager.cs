/*
 * Handles a stop on the route. When the vehicle's underside enters this trigger, the vehicle is
 * frozen at the stop's park pose and the controls, map and traffic are hidden. Auto_Resume
 * restores them 4 s later, adds 500 to TotalEarning and asks GameManager for a drop stop. The
 * stop's parent children are used by index: 0 is shown during the stop, 1 walks toward 2 in
 * Update, and 4 gives the park pose.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class ParkingManager : MonoBehaviour {
	
	private Transform target;
	
	private Transform[] people;
	
	private bool _Move_People;
	
	private int j;
	
	private GameObject vcol;

	private GameObject Control;
	
	public GameObject Hud;
	
	public GameObject Map;
	
	private Rigidbody rig_Body;
	
	public GameObject Traffic;
	
	private TimeScript TimeIncrement;
	
	private float t = 50f;
	
	void Start(){
		Control = GameObject.FindGameObjectWithTag("control");
		
		TimeIncrement = FindObjectOfType<TimeScript>();
		
		PlayerPrefs.SetInt("Earning", 500);
		
		j = 1;
		

		// Child 2 of the stop's parent is where the walker heads.
		target = this.transform.parent.GetChild(2);
	}
		
		
	// Update is called once per frame
	void Update (){
		if(_Move_People == true)
		{
			// Runs once, so only sibling 1 is moved.
			for(int i = 1; i <= 1; i ++)
			{
				if(this.transform.parent.GetChild(i).gameObject.activeInHierarchy == true)
				{
					this.transform.parent.GetChild(i).LookAt(target);

					this.transform.parent.GetChild(i).Translate(Vector3.forward*Time.deltaTime);
				}
			}
		}
	}

	void OnTriggerEnter(Collider col) 
	{
		
		if(col.tag == "Underside")
		{
			vcol = col.gameObject;
			
			// Disabled so that each stop fires only once.
			transform.GetComponent<BoxCollider>().enabled = false;
			
			// The collider's grandparent is taken as the vehicle root. Its children 6 and 7 are
			// swapped here and swapped back in Auto_Resume.
			vcol.transform.parent.parent.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			
			col.transform.parent.parent.GetChild(6).gameObject.SetActive(false);
			
			col.transform.parent.parent.GetChild(7).gameObject.SetActive(true);
			
			
			col.transform.parent.parent.position = this.transform.parent.GetChild(4).position;
			col.transform.parent.parent.rotation = this.transform.parent.GetChild(4).rotation;
			
			rig_Body = col.transform.parent.parent.gameObject.GetComponent<Rigidbody>();
			
			transform.parent.GetChild(0).gameObject.SetActive(true);
			
			Control.SetActive(false);
			
			Hud.transform.GetComponent<Rotation>().enabled = false;
			
			Map.SetActive(false);

			Traffic.SetActive(false);

			StartCoroutine("Auto_Resume");
			
			if(this.name == "ParkingDrop")
			{
				StartCoroutine("SetPeople");

				transform.parent.GetChild(0).gameObject.SetActive(true);
					
				for(int i = 0; i < transform.childCount; i ++)
				{
					transform.GetChild(i).gameObject.SetActive(false);
				}
				
			}
			
			else if(this.name == "Parking")
			{
				// Adds 80 to TimeScript's time field.
				TimeIncrement.time = TimeIncrement.time + 80;
				
				for (int i = 0; i < transform.childCount; i ++) 
				{
					transform.GetChild(i).gameObject.SetActive(false);
				}
				
			}
			
			_Move_People = true;
			
		}
		
		// People who walk into the trigger are hidden, which ends their walk.
		if(col.tag == "People")
		{
			col.gameObject.SetActive(false);
		}
		
	}

	IEnumerator Auto_Resume()
	{
		// Four scaled seconds, during which the vehicle stays kinematic at the park pose.
		yield return new WaitForSeconds(4);

		Control.SetActive(true);
		
		// On a drop stop, GameOver adds Earning to TotalEarning again.
		PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + 500);
		
		PlayerPrefs.SetInt("Earning", 500);
		
		rig_Body.isKinematic =false;
		
		vcol.transform.parent.parent.GetChild(6).gameObject.SetActive(true);
		
		vcol.transform.parent.parent.GetChild(7).gameObject.SetActive(false);

		transform.parent.GetChild(0).gameObject.SetActive(false);

		transform.parent.GetChild(1).gameObject.SetActive(false);

		FindObjectOfType<GameManager>().Set_Drop_Stop();
		
		Hud.transform.GetComponent<Rotation>().enabled = true;

		Map.SetActive(true);
		
		Traffic.SetActive(true);
		
		StopCoroutine("Auto_Resume");
	}

	IEnumerator SetPeople()
	{
		yield return new WaitForSeconds(1.5f);
		// This runs after 1.5 s, before Auto_Resume's 4 s wait ends, so GameOver starts loading
		// while Auto_Resume is still waiting.
		PlayerPrefs.SetString("GameOver", "MissionCompleted");
		Application.LoadLevelAsync("GameOver");
		StopCoroutine("SetPeople");
	}
		
}
