/*
 * Food item button: pressing shows the down sprite and sends MainScript the Food value to place,
 * the Price to add to the score, and a "Select" sound request. The empty Execute means the
 * finished click adds nothing beyond the base class's restore of the up sprite.
 */
using UnityEngine;
public class MDFoodScript : ButtonEvent
{
	public int Food;
	public int Price;

	public override void OnMouseDown(){
		index = sp.atlas.GetIndexByName(ButtonDown);
		sp.SetSprite(sp.atlas, index, false);

		GameObject.Find("MainScript").SendMessage("PlaceFood", Food);

		GameObject.Find("MainScript").SendMessage("SetScoreToAdd", Price);
		GameObject.Find("MainScript").SendMessage("PlayAudio", "Select");
	}

	public override void Execute(){
	}
}
