using UnityEngine;

/// <summary>
/// A button that asks MainScript for the game-over screen and plays a select sound.
/// </summary>
public class MDScoreButtonScript : ButtonEvent {
    
    //=====================
    
    public override void Execute(){
        GameObject.Find("MainScript").SendMessage("GameOverScreen");
        GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
    }
    //=====================

}
