using UnityEngine;
using System.Collections;


	//Monster behavior and death logic for the levels
//Navigation to follow to player, rewards and drops when killed.
public class monster : MonoBehaviour {

	public string[] animnames;
	
	public float health = 100; //Monster hp
	public float speed = 5; //Monster speed
	public string state = "walking"; //Monster states
	public int experience = 10; //Experience given to the player
	public int coinvalue = 5; //Value of the dropped coin
	public GameObject coin, box; //The coin and item box drops
	
	public Transform target; //Object to follow/attack (player)
	private float tempscale = 1; //Temporary scaler
	public float scaler, timer; //Scaler and deathcount timers
	
	public NavMeshAgent navigation; //The navigation component of the monster
	
	void Start () {
	//get this navigation component
	navigation = gameObject.GetComponent<NavMeshAgent>();
	
	//Setting the monsters size and speed from a factor.
	tempscale = Random.Range(-0.2f,0.2f);
	transform.localScale += new Vector3(tempscale,tempscale,tempscale);
	navigation.speed = speed * Random.Range(0.4f,0.8f);
	//setting our target
	target = Character.player;
	//Set the monster to walk toward the character
	transform.LookAt(target);
	//Set the monsters walking animation
	animation.Play(animnames[0]);
	//Set the monsters attackign animatinos speed
	animation[animnames[1]].speed = 4.0f;
	}
	
	void Update () {
	//Walk toward the target each frame while we and the player are alive
	if(state == "walking" && !Character.died)
	{
	navigation.destination = target.position;
	}
	}
	
	//If we are being shot by the player
	void shot(float vals)
	{
	if(state == "death")
	{
	return;
	}
	health -= vals;
	
	//Setting our death animations, rewards and drops when we reach 0 hp
	if(health <= 0)
	{
	  state = "death";
	  navigation.Stop();
	  animation.Play(animnames[2]);
	  target.SendMessage("removeit", this);
	  target.SendMessage("expup", experience * Character.boostexperience);
	  GameObject tempcoin = (GameObject)Instantiate(coin, transform.position, Quaternion.identity);
	  tempcoin.SendMessage("value", coinvalue);
	  if(Random.Range(0f, 1f) < Character.dropChance)
	  {
	  Instantiate(box, transform.position, Quaternion.identity);
	  }
	  collider.enabled = false;
	  StartCoroutine("destroy", 3.0f);
	}
	else
	//Blending our moving to the attack animation when we are shot.
	animation.Blend(animnames[1], 1.0f ,0.3f);
	}
	
	//The coroutine to scale the monster and destroy after 3 seconds of death
	IEnumerator destroy(float vals)
	{
	scaler = transform.localScale.x/vals;
	timer = 0;
	
		while(timer < vals)
		{
		//Scale while the timer runs out
		timer += Time.deltaTime;
		transform.localScale -= new Vector3(1,1,1) * scaler * Time.deltaTime;
		yield return new WaitForFixedUpdate();
		}
	//Destroy this object
	Destroy(gameObject);
	}
}
