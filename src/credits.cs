/*
 * Button handlers set static flags for other scripts to poll.
 */
using UnityEngine;

public class credits : MonoBehaviour {
	public static bool leCredit;
	public static bool returns = false;

	public void returnMenu (){
		returns = true;
	}
	public void Credits(){
		leCredit = true;
	}
}
