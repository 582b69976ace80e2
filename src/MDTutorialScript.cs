using UnityEngine;

/// <summary>
/// A button that opens the tutorial screen and plays a select sound.
/// </summary>
public class MDTutorialScript : ButtonEvent {
    
    //=====================
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("TutorialScreen");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
