using UnityEngine;

public class LookTar : MonoBehaviour {

	public Transform _Tar;

	void Start(){
	}

	// Update is called once per frame
	void Update () {

		// Keeps this object facing the current stop chosen by GameManager.
		transform.LookAt(_Tar);
	}
			
}
