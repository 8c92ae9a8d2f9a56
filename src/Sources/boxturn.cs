using UnityEngine;


	//Script to attach to boxes that go off the level items

public class boxturn : MonoBehaviour {

	
	void Start () {
	//if it stays around 7 seconds then destroy
	Invoke("timeout", 7);
	}
	
	void Update () {
	
	//Rotate the object until its destroyed.
	
	transform.eulerAngles += new Vector3(0,1,0);
	
	}
	
	//The item pickups physical properties
	void OnTriggerEnter(Collider other)
	{
	if(other.tag == "Player")
	{
	//Choose a random item to send for the item
	item = items[Random.Range(0,items.Length)];
	
	//Instantiate a animation effect at the pickup and destroy this one  after sending the item value o nthe player
	Instantiate(coinShine, transform.position, transform.rotation);
	other.gameObject.SendMessage("itemup", item);
	
	Destroy(gameObject);
	}
	}
	public GameObject coinShine; //Item pickup effect
	public string[] items; //Item list to choose from
	public string item; //Chosen item
	void timeout()
	{
	//Destroy this item in 7 seconds
	Destroy(gameObject);
	}
}
