/*
 * Holds an inspector-assigned array of food objects and has no behaviour.
 */
using UnityEngine;

public class MDFoodHolderScript : MonoBehaviour {

    //=====================
    public GameObject[] Food;
    //=====================	
}
