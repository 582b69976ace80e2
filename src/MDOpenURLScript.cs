/*
 * Opens the link field's URL through Application.OpenURL when the object's collider is clicked and
 * released.
 */
using UnityEngine;

public class MDOpenURLScript : MonoBehaviour {
	public string link;

	public void Execute () {
		Application.OpenURL (link);
	}

	public void OnMouseUpAsButton () {
		Execute ();
	}
}
