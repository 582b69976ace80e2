/*
 * Pressing sends DeliverOrder to MainScript, and Deliver shows the DingUI object for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class MDDeliverScript : ButtonEvent
{
	private GameObject child;

	/// <summary>
	/// GameObject.Find only finds active objects, so DingUI is cached here before being hidden.
	/// Base Awake is not called, so sp stays unset, which is why the overrides below leave the
	/// sprite alone.
	/// </summary>
	public override void Awake(){
		child = GameObject.Find("DingUI");
		child.active = false;
	}

	public virtual IEnumerator Deliver(){
		child.active = true;
		yield return new WaitForSeconds(1);
		child.active = false;
	}

	public override void OnMouseDown()
	{
		print("walalala");
		GameObject.Find("MainScript").SendMessage("DeliverOrder");
	}

	public override void OnMouseExit()
	{
		//do nothing
	}

	public override void OnMouseUpAsButton()
	{
		//do nothing
	}
}
