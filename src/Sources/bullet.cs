using UnityEngine;


	//Player bullet script that hits enemies

public class bullet : MonoBehaviour {
	public float speed = 30; //Player bullet speed
	public GameObject bang; //Bullet destroy effect
	public float power; //Bullet damage
	public bool sniper; //Wether this is shot by a sniper bullet or not

	
	void Start () {
	//Set our speed
	speed = Character.bulletSpeed;
	//Check to see if this is a sniper bullet if its going over a certain speed.
	if(speed > 50)
	{
	sniper = true;
	}
	//Power based on gun power
	power = Character.curPower;
	//Destroy self in 1.5 seconds
	Invoke("destroythis",1.5f);
	}
	
	void Update () {
	
	//Move forward
	transform.position += transform.forward * Time.deltaTime * speed;
		
	}
	//At end of life
	void destroythis()
	{
	//Destroy this self
	Destroy(gameObject);
	}
	void OnTriggerEnter(Collider other)
	{
		//When we come in to contact with an enemy
		if(other.tag == "Monster")
		{
			//Instantiate a disappear effect and call shot to reduce enemy hp
		Instantiate(bang, transform.position, transform.rotation);
		other.gameObject.SendMessage("shot", power);
		//If this is not a sniper bullet type destroy
		if(!sniper)
		{
		Destroy(gameObject);
		}
		}
	}
	
}
