/*
 * A sound-effects toggle. AwakeCode reads MainScript's SFX flag, sets ToggledBoolean to its
 * inverse and shows the matching frame. Execute sends SetSFX along with a feedback sound.
 */
using UnityEngine;

public class MDSoundScript : ToggleButtonEvent {
    
    public override void AwakeCode(){
        print("Main : " + GameObject.Find("MainScript").GetComponent<MDMainScript>().GetSFX());
    	// Toggled means effects are off, so a false flag shows the ToggledButtonUp frame and a
    	// true flag shows the plain ButtonUp frame.
    	if(!GameObject.Find("MainScript").GetComponent<MDMainScript>().GetSFX()){
                ToggledBoolean = true;
                
                // set sprite to toggled button up
                index = sp.atlas.GetIndexByName(ToggledButtonUp);
                sp.SetSprite(sp.atlas, index, false);
        }
        else{
                ToggledBoolean = false;
                // set sprite to button up
                index = sp.atlas.GetIndexByName(ButtonUp);
                sp.SetSprite(sp.atlas, index, false);
        }
    }
    
    //=====================
    public override void Execute(){
    	print("ToggleButton : " + ToggledBoolean);
        // A true ToggledBoolean sends SetSFX false with Deselect, and a false one sends true with
        // Select.
        if(ToggledBoolean) {
            GameObject.Find("MainScript").SendMessage("SetSFX", false);
            GameObject.Find("MainScript").SendMessage("PlayAudio", "Deselect");
        }
        else {
            GameObject.Find("MainScript").SendMessage("SetSFX", true);
            GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
        }
    }
    //=====================
}
