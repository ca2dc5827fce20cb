using UnityEngine;

public class Shop_ListCell_IndividualImageManager : MonoBehaviour {

// Use this for initialization
void Start () {
	
}

// Update is called once per frame
void Update () {
	
}

}
