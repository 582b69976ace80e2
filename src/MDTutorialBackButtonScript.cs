using UnityEngine;

/// <summary>
/// A button that returns to the title screen and plays a deselect sound.
/// </summary>
public class MDTutorialBackButtonScript : ButtonEvent {
    
    //=====================
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("TitleScreen");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Deselect");
    }
    //=====================

}
