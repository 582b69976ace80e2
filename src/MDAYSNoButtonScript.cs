/*
 * "No" button: pressing shows the down sprite and hides the renderer, and any release shows the up
 * sprite and the renderer again. A full click sends ReplyNo and a "Select" sound request to the
 * MainScript object.
 */
using UnityEngine;
public class MDAYSNoButtonScript : ButtonEvent
{
	public override void OnMouseDown()
	{
		index = sp.atlas.GetIndexByName(ButtonDown);
		sp.SetSprite(sp.atlas, index, false);
		
		renderer.enabled = false;
	}

	public override void OnMouseUp()
	{
		index = sp.atlas.GetIndexByName(ButtonUp);
		sp.SetSprite(sp.atlas, index, false);
		
		renderer.enabled = true;
	}


	public override void Execute()
	{
		GameObject.Find("MainScript").SendMessage("ReplyNo");
		GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
	}
}
