/*
 * Base for clickable sprite buttons: pressing shows the sprite named ButtonDown, and releasing
 * over the button or leaving it shows ButtonUp. A full click then calls Execute, which subclasses
 * override. Awake caches the exSprite before running the AwakeCode hook. The BoxCollider is
 * required because Unity sends the OnMouse callbacks only to objects with a collider.
 */
using System.Collections;
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class ButtonEvent : MonoBehaviour
{
	public string ButtonDown;
	public string ButtonUp;
	protected exSprite sp;
	protected int index;
	public ButtonEvent() { index= -1; }

	public virtual void Awake()
	{
		sp = GetComponent< exSprite>();
		AwakeCode();
	}

	/// <summary>
	/// Leaving restores the up image, so a press dragged off the button does not stay shown as
	/// down.
	/// </summary>
	public virtual void OnMouseExit()
	{
		index = sp.atlas.GetIndexByName(ButtonUp);
		sp.SetSprite(sp.atlas, index, false);
	}

	public virtual void OnMouseDown()
	{
		index = sp.atlas.GetIndexByName(ButtonDown);
		sp.SetSprite(sp.atlas, index, false);
	}

	/// <summary>
	/// Sent only when the release happens over the same collider that was pressed.
	/// </summary>
	public virtual void OnMouseUpAsButton()
	{
		index = sp.atlas.GetIndexByName(ButtonUp);
		sp.SetSprite(sp.atlas, index, false);

		Execute();
	}

	public virtual void Execute()
	{
		/* do nothing */
	}

	public virtual void AwakeCode()
	{
		/* do nothing */
	}

	public virtual void Start()
	{
		/* do nothing */
	}

	public virtual void OnMouseUp()
	{
		/* do nothing */
	}

	public virtual void Execute2()
	{
		/* do nothing */
	}

	public virtual IEnumerator Throw()
	{
		yield break;
	}

	public virtual void FailBin()
	{
		/* do nothing */
	}

	public virtual void SuccessBin()
	{
		/* do nothing */
	}

	public virtual void Main()
	{
	}
}
