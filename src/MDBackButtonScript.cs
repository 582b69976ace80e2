/*
 * On click, sends MainScript the message named in FunctionName, then plays "Deselect".
 */
using UnityEngine;
public class MDBackButtonScript : ButtonEvent
{
	/// <summary>
	/// Must name a method on MainScript.
	/// </summary>
	public string FunctionName;

	public override void Execute () {
		GameObject.Find("MainScript").SendMessage(FunctionName);
		GameObject.Find("MainScript").SendMessage("PlayAudio", "Deselect");
	}
}
