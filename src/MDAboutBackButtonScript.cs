/*
 * On click, asks MainScript to show the title screen and play "Deselect".
 */
using UnityEngine;
public class MDAboutBackButtonScript : ButtonEvent
{
	public override void Execute () {
		GameObject.Find("MainScript").SendMessage("TitleScreen");
		GameObject.Find("MainScript").SendMessage("PlayAudio", "Deselect");
	}
}
