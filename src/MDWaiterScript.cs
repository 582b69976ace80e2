/*
 * Shows one waiter face at a time by hiding every child and then enabling one. Normal is shown at
 * Start, happy on Success, angry after the first Fail and very angry after the second.
 */
using UnityEngine;

public class MDWaiterScript : MonoBehaviour {
	/// <summary>
	/// Each Fail lowers this count. At 0 or below no face matches, so the waiter is left with every
	/// child hidden.
	/// </summary>
	private int chance = 3;
	private GameObject[] emotion;
	
	public void Awake () {
		emotion = new GameObject[4];
		emotion[0] = transform.Find("normal").gameObject;
		emotion[1] = transform.Find("happy").gameObject;
		emotion[2] = transform.Find("angry").gameObject;
		emotion[3] = transform.Find("veryangry").gameObject;
	}
	
	public void Start () {
		DisableChild(transform);
		emotion[0].active = true;
	}

	public void Fail () {
		chance--;
		DisableChild(transform);
		if(chance == 2)
			emotion[2].active = true;
		else if(chance == 1)
			emotion[3].active = true;
	}
	
	public void Success () {
		DisableChild(transform);
		emotion[1].active = true;
	}
	
	public static void DisableChild (Transform transform) {
		foreach(Transform child in transform)
			child.gameObject.active = false;
	}
}
