/*
 * Prepares audio and a loading screen before switching scenes. Start registers the loading-screen
 * prefab path, loads the title music and sets channel volumes, then starts the music looping on
 * bgm. It shows the loading screen and, one frame later, loads the MadSurgeonPad level.
 */
using UnityEngine;
using System.Collections;

public class MDDecoyScreenScript : MonoBehaviour {
    //=====================
    private AudioManager audioManager;
    //=====================
    
    public IEnumerator Start(){
        audioManager = AudioManager.GetInstance();
        
        AssetHolderClass.AddAssets("LoadingScreen", "MadSurgeon/Prefabs/LoadingScreen");
        
        audioManager.LoadAudio("BGMTitle", "MadSurgeon/Audio/MS_bgm_mainmenuMerryGo");
        
        // amb and sfx are added before their volumes are edited on the next lines.
        audioManager.AddChannel("amb");
        audioManager.AddChannel("sfx");
        
        audioManager.EditChannel("bgm", false, .5f);
        audioManager.EditChannel("amb", false, .25f);

        audioManager.PlayAudio("BGMTitle", "bgm", false, true, true);
        
        var loadingScreen = Instantiate(Resources.Load(AssetHolderClass.GetAsset("LoadingScreen")),
                                            new Vector3(0, 0, 10), Quaternion.identity);
        loadingScreen.name = "LoadingScreen";
        
        // wait a frame
        yield return null;
        
        Application.LoadLevel("MadSurgeonPad");
    }
}
