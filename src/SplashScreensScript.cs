using System.Collections;
using UnityEngine;

enum FadeStatus{
	Paused,
	FadeIn,
	FadeWaiting,
	FadeOut
};
public enum SplashType{
	LoadNextLevelThenFadeOut,
	FadeOutThenLoadNextLevel
};
public enum LogoPositioning{
	Centered,
	Stretched
};
public class SplashScreensScript : MonoBehaviour {
	//your custom GUI depth, be aware that since you are 
	//never supposed to delete the SplashCamera gameObject, 
	//GUI.depth will always stay 0, and you need to set your own depth
	public int guiDepth = 0; 
	public string levelToLoad = ""; //the name of the level that has to be loaded
	public Texture2D splashLogo; //your splash screen texture
	public float fadeSpeed = 0.3f; //the speed of the fade in-out a higher value == more time, a smaller one == less time
	public float waitTime = 0.5f; //how much time to wait before starting fading out the logo
	
	public bool waitForInput; //if true, makes the splash wait until the player presses a button or a key to start fading out
	
	public bool startAutomatically = true; //If true, it will start automatically, otherwise, you must call the Splash GameObject's
													//StartSplash() function to trigger the splash start.
				
	public float timeFadingInFinished;
	private float alpha; //the alpha value of the splash logo
	/// <summary>
	/// Overwritten in Start from startAutomatically.
	/// </summary>
	private FadeStatus status = FadeStatus.FadeIn; //the status of the fading, at the beginning set it to FadeIn
	private Camera oldCam; //used to store the previous camera
	private GameObject oldCamGO; //used to store the previous camera gameObject
	public LogoPositioning logoPositioning;
	private Rect splashLogoPos; //the position of the logo
	public SplashType splashType;
	private bool loadingNextLevel;
	private Texture2D currentLogo;
	
	public void Start () {
		currentLogo = splashLogo;
		if(startAutomatically){
			status = FadeStatus.FadeIn;
		}else{
			status = FadeStatus.Paused;
		}
		//save the old camera, it will be used to fade out in the first splash loaded setup
		oldCam = Camera.main;
		oldCamGO = Camera.main.gameObject;
		
		//determines where to put the splash logo
		if(logoPositioning == LogoPositioning.Centered){ //centered logo
			//position the logo on the center of the screen
			splashLogoPos.x = Screen.width * 0.5f - splashLogo.width * 0.5f;
			splashLogoPos.y = Screen.height * 0.5f - splashLogo.height * 0.5f;
			splashLogoPos.width = splashLogo.width;
			splashLogoPos.height = splashLogo.height;
		}else{ //stretched logo
			splashLogoPos.x = 0;
			splashLogoPos.y = 0;
			splashLogoPos.width = Screen.width;
			splashLogoPos.height = Screen.height;
		}
		
		if(splashType == SplashType.LoadNextLevelThenFadeOut){
			//keep this SplashScreen script Gameobject, because we want to use it later,
			//and Destroy it later
			DontDestroyOnLoad (this);
			
			//.. and the Camera too, because it will be used to 
			//fade out the first loaded splash screen
			DontDestroyOnLoad (Camera.main);
		}
		
		// Only warns; the load calls below check the same values again and skip loading when they
		// are invalid.
		if(Application.levelCount <=1 || levelToLoad == string.Empty)
			Debug.LogWarning("Invalid levelToLoad value.");
	}
	
	public void Update () {
		switch (status) {
		    case FadeStatus.FadeIn:
		    	// Alpha may pass 1 for one frame; OnGUI clamps it for drawing and catches the
		    	// overflow to change state.
		    	alpha +=  fadeSpeed * Time.deltaTime; //increase the alpha value to create the fade effect
		    	break;
		    
		    case FadeStatus.FadeWaiting: //player does not see the logo? wait for the player to see it
		    	// Without waitForInput the logo stays for waitTime seconds after fade-in; with it,
		    	// until any key is held.
		    	if(!waitForInput && Time.time >= timeFadingInFinished + waitTime || waitForInput && Input.anyKey ){
		    	status = FadeStatus.FadeOut; //the logo is seen, fade out
		    }
		    	break;
		    case FadeStatus.FadeOut:
				// Alpha falls below zero with no lower clamp; OnGUI then ends the splash.
				alpha += -fadeSpeed * Time.deltaTime;
				break;
		}
	}
	

	
	public void OnGUI () {
		
		GUI.depth = guiDepth;
		//if there is a splash screen, draw it - otherwise, discard this part
		if(currentLogo != null){
			// Alpha affects every later GUI draw in this OnGUI call.
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01(alpha)); //apply the alpha, making it clamped between 0 and 1
				
			GUI.DrawTexture(splashLogoPos,currentLogo); //draw the splash logo
			
			// State changes happen here, so with no logo assigned the splash never leaves FadeIn.
			if(alpha > 1.0f){ //if the logo is fully visible, start waiting..
				status = FadeStatus.FadeWaiting;
				timeFadingInFinished = Time.time;
				alpha = 1.0f;
				if(splashType == SplashType.LoadNextLevelThenFadeOut){ //..and load the next level if applicable
					// The kept camera renders below the new scene's camera until it is destroyed.
					oldCam.depth = -1000; //move the old camera behind the new one, then load the new scene.
					loadingNextLevel = true;
					if(Application.levelCount >=1 && levelToLoad != string.Empty)
						Application.LoadLevel(levelToLoad);
				}
			}
			// The splash removes itself once alpha is negative, so the load or destroy is issued
			// once.
			if(alpha < 0){ //the logo is not visible anymore
				if(splashType == SplashType.FadeOutThenLoadNextLevel ){ //if it has to be loaded the next level after the fade out do it..
					if(Application.levelCount >=1 && levelToLoad != string.Empty)
					Application.LoadLevel(levelToLoad);
				}else{ //..otherwise just destroy the old camera
					Destroy(oldCamGO);
				}
				Destroy(gameObject);
			}
		}
	}
	
	public IEnumerator WaitInterval(float durationSeconds){
		yield return new WaitForSeconds(durationSeconds);
	}
	
	/// <summary>
	/// Called after LoadLevel; only the LoadNextLevelThenFadeOut path sets loadingNextLevel.
	/// </summary>
	public void OnLevelWasLoaded(int lvlIdx){
	
	//if we have loaded another level..
		//..use the new camera for the new loaded level, and..
		if(loadingNextLevel){
			Destroy(oldCam); //..destroy the old camera
		}
	}
	public void OnDrawGizmos () { //draw a translucent cube showing that a new camera will be spawned in this position
		Gizmos.color = new Color(1,0,0,0.5f);
		Gizmos.DrawCube(transform.position, new Vector3(1,1,1));
	}
	
	/// <summary>
	/// Needed when startAutomatically is false, as the splash stays Paused until then.
	/// </summary>
	public void StartSplash(){ //start the Splash process, useful when the startAutomatically variable is false
		status = FadeStatus.FadeIn;
	}
}
