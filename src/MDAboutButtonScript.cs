/*
 * On click, asks MainScript to show the about screen and play "Select".
 */
using UnityEngine;
public class MDAboutButtonScript : ButtonEvent
{
	public override void Execute () {
		GameObject.Find("MainScript").SendMessage("AboutScreen");
		GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
	}
}
