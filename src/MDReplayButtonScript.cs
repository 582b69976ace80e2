/*
 * A replay button. With option set, it asks MainScript for a yes/no prompt passing this object.
 * Otherwise it runs Execute2 at once, which sends CheckScoreSaved and then PlayPrepareGame and
 * plays a select sound. While held it shows ButtonDown with its renderer hidden.
 */
using UnityEngine;

public class MDReplayButtonScript : ButtonEvent {
    
    //=====================
    public bool option = false;
    //=====================
    
    public override void OnMouseDown(){
        // set sprite to button down
        index = sp.atlas.GetIndexByName(ButtonDown);
        sp.SetSprite(sp.atlas, index, false);
                
        renderer.enabled = false;
    }
    
    public override void OnMouseUp(){
        // set sprite to button up
        index = sp.atlas.GetIndexByName(ButtonUp);
        sp.SetSprite(sp.atlas, index, false);
        
        renderer.enabled = true;
    }
    
    public override void Execute(){
        if(option)GameObject.Find("MainScript").SendMessage("PromptYesNo", this.gameObject);
        else Execute2();
    }

    public override void Execute2 ()
	{
		GameObject.Find("MainScript").SendMessage("CheckScoreSaved");
		GameObject.Find("MainScript").SendMessage("PlayPrepareGame");
		GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
	}
    //=====================

}
