/*
 * A menu button whose Execute asks MainScript for a yes/no prompt, passing this object. Execute2
 * returns to the title screen and plays a select sound. While held it shows the ButtonDown frame
 * with its renderer off, and release restores ButtonUp and turns it back on.
 */
using UnityEngine;

public class MDMainMenuScript : ButtonEvent {
    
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
        GameObject.Find("MainScript").SendMessage("PromptYesNo", this.gameObject);
    }
    
    public override void Execute2(){
        GameObject.Find("MainScript").SendMessage("TitleScreen");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================
    
}
