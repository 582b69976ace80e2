using UnityEngine;

/// <summary>
/// A button that opens the option screen with a select sound. While held it shows the ButtonDown
/// frame with its renderer disabled, and release restores the ButtonUp frame and re-enables the
/// renderer.
/// </summary>
public class MDOptionSoundScript : ButtonEvent {
    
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
        GameObject.Find("MainScript").SendMessage("OptionScreen");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
