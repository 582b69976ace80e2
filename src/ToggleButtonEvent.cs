/*
 * A button with two sprite sets. Its Toggled flag flips on every completed click. Press and exit
 * show the down or up sprite for the current state. Release shows the up sprite for the new state
 * and then calls Execute, which is empty here.
 */
using UnityEngine;

public class ToggleButtonEvent : ButtonEvent{

	public string ToggledButtonDown;
	public string ToggledButtonUp;
	public bool Toggled = false;
	public override void Start () {
	}
	
	public override void AwakeCode() {
		Toggled = false;
	}
	
	public override void OnMouseExit () {
		if(Toggled){
			index = sp.atlas.GetIndexByName(ToggledButtonUp);
			sp.SetSprite(sp.atlas, index, false);
		}
		else{
			index = sp.atlas.GetIndexByName(ButtonUp);
			sp.SetSprite(sp.atlas, index, false);
		}
	}
	
	public override void OnMouseDown () {
		if(Toggled){
			index = sp.atlas.GetIndexByName(ToggledButtonDown);
			sp.SetSprite(sp.atlas, index, false);
		}
		else{
			index = sp.atlas.GetIndexByName(ButtonDown);
			sp.SetSprite(sp.atlas, index, false);
		}
	}
	
	/// <summary>
	/// The sprite is chosen for the state after the flip. For example, a button that is not toggled
	/// shows ToggledButtonUp and then becomes toggled.
	/// </summary>
	public override void OnMouseUpAsButton () {
		if(Toggled){
			index = sp.atlas.GetIndexByName(ButtonUp);
			sp.SetSprite(sp.atlas, index, false);
		}
		else{
			index = sp.atlas.GetIndexByName(ToggledButtonUp);
			sp.SetSprite(sp.atlas, index, false);
		}
		Toggled = !Toggled;
		Execute();
	}
	
	public override void Execute () {
	}
	
	/// <summary>
	/// Sets the state from code and updates the up sprite to match, without calling Execute.
	/// </summary>
	public bool ToggledBoolean
	{
		get
		{
			return Toggled;
		}
		set
		{
			Toggled = value;
			if(!Toggled){
				index = sp.atlas.GetIndexByName(ButtonUp);
				sp.SetSprite(sp.atlas, index, false);
			}else
			{
				index = sp.atlas.GetIndexByName(ToggledButtonUp);
				sp.SetSprite(sp.atlas, index, false);
			}
		}
	}
}
