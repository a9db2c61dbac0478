using UnityEngine;
using UnityEngine.UI;

public class stats : MonoBehaviour {

	public static bool returns = false;
	private Text txt;

	// Use this for initialization
	void Start () {
		txt = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// GetInt returns 0 for unset keys, so a fresh install shows zeros.
		txt.text = "\n\n\n\nTOTAL DEATHS : " + PlayerPrefs.GetInt("dead") + "\nBEST LEVEL : " + PlayerPrefs.GetInt("leveling");
	}
	public void returnMenu (){
		returns = true;
	}
}
