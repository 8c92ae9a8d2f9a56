using UnityEngine;


	//The coin pickup script
public class cointurn : MonoBehaviour {
	
	void Start () {
	//if it stays around 7 seconds then destroy
	Invoke("timeout", 7);
	}
	
	void Update () {
	
	//Rotate the object until its destroyed.
	
	transform.eulerAngles += new Vector3(0,1,0);
	
	}
	
	//Passed coin value from monster script
	void value(int vals)
	{
	val = vals;
	}
	
	//The item pickups physical properties
	void OnTriggerEnter(Collider other)
	{
	if(other.tag == "Player")
	{
	//take our value times the boost we deserve for certain levels
	val = val * Character.boostcoin;
	
	//Do the animation and call item upm to pass our value onto the player.
	//Destroy ourselves
	Instantiate(coinShine, transform.position, transform.rotation);
	other.gameObject.SendMessage("coinup", val);
	Destroy(gameObject);
	}
	}
	public int val; //The coin value
	public GameObject coinShine;
	void timeout()
	{
	//Destroy this item in 7 seconds
	Destroy(gameObject);
	}
}
