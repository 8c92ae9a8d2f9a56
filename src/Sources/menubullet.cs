using UnityEngine;

	//Player bullet script that hits enemies

public class menubullet : MonoBehaviour {
	public float speed = 30; //Player bullet speed
	public GameObject bang; //Bullet destroy effect
	public float power; //Bullet damage

	
	void Start () {
	//Set our speed
	speed = menucharacter.bulletSpeed;
	//Power based on gun power
	power = menucharacter.curPower;
	//Destroy self in 1 second
	Invoke("destroythis",1.0f);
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
		
		//Destroy the bullet
		
		Destroy(gameObject);
		
		}
	}
	
}
