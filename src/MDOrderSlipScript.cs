/*
 * Builds a random food order when the slip starts. It picks how many items to order from the main
 * script's Min and Max. For each item it spawns an order sprite as a child of the slip and records
 * that food's code in orderList. It then lays the sprites out by their count. The slip's collider
 * stays on only while the game state is Play.
 */
using System.Collections.Generic;
using UnityEngine;

public class MDOrderSlipScript : MonoBehaviour {
	private bool selected = false;
	private GameObject child;
	private List<int> orderList;
	private List<GameObject> orderGOList;
	
	public void Start () {
		orderList = new List<int>();
		orderGOList = new List<GameObject>();
		
		MDMainScript script = GameObject.Find("MainScript").GetComponent<MDMainScript>();
		if(script.GameState != Status.Play)
		transform.collider.enabled = false;
			
		// Max + 1 is passed because Random.Range with int arguments excludes its upper bound; with
		// Min 1 and Max 4 the order holds 1 to 4 items.
		GenerateOrder((int)script.Min, (int)(script.Max + 1));
	}
	
	public void Deselect() {
		selected = false;	
		// This script never assigns child, so it is hidden only where one was set.
		if(child)
			child.active = false;
	}
	
	public bool GetSelected() {
		return selected;
	}
	public List<int> GetOrderList() {
		return orderList;
	}
	
	private void GenerateOrder(int min, int max) {
		int i;
		int howMany = Random.Range(min, max);
				
		for(i = 0; i < howMany; i++) {		
			int r = Random.Range(0,6); //6 is the number of food the player has to choose from	
			GameObject[] food = GameObject.Find("PlayScreen").GetComponent<MDFoodHolderScript>().Food;
			// The sprite's resource name is "Order" plus the food code. The same code is added to
			// orderList right after, so orderList[i] and orderGOList[i] always describe the same
			// item.
			GameObject go = (GameObject)Instantiate(Resources.Load(AssetHolderClass.GetAsset("Order" + food[r].GetComponent<MDFoodScript>().Food))); //Generate your food
			orderList.Add(food[r].GetComponent<MDFoodScript>().Food);
			go.transform.parent = transform;
			// These spacing positions are provisional; ArrangeOnOrder overwrites them for counts 1
			// to 4, and only larger orders keep this 100-unit row.
			go.transform.localPosition = new Vector3(-100 + (i * 100), 0, -1);
			orderGOList.Add(go);
		}
		
		ArrangeOnOrder();
	}
	/// <summary>
	/// Uses a fixed layout for each count from 1 to 4. Three items form one on top and two below,
	/// and four form a two-by-two grid. The lower row gets z -2 instead of -1. Any other count
	/// leaves the positions unchanged.
	/// </summary>
	public void ArrangeOnOrder () {
		if(orderGOList.Count == 1) 
			orderGOList[0].transform.localPosition = new Vector3(0, -39.05219f, -1); 
		else if(orderGOList.Count == 2) {
			orderGOList[0].transform.localPosition = new Vector3(-50, -39.05219f, -1); 
			orderGOList[1].transform.localPosition = new Vector3(50, -39.05219f, -1); 
		}
		else if(orderGOList.Count == 3) {
			orderGOList[0].transform.localPosition = new Vector3(0, -11.08038f, -1); 
			orderGOList[1].transform.localPosition = new Vector3(-50, -60.54041f, -2);	
			orderGOList[2].transform.localPosition = new Vector3(50, -60.54041f, -2);
		}
		else if(orderGOList.Count == 4) {
			orderGOList[0].transform.localPosition = new Vector3(50, -10, -1); 
			orderGOList[1].transform.localPosition = new Vector3(-50, -10, -1); 
			orderGOList[2].transform.localPosition = new Vector3(50, -70, -2); 
			orderGOList[3].transform.localPosition = new Vector3(-50, -70, -2); 
		}
	}
}
