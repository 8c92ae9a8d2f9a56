using UnityEngine;
using System.Collections;


	//Monster behavior and death logic
//Navigation to follow to player.
public class menumonster : MonoBehaviour {

	public string[] animnames;
	
	public float health = 100; //Monster hp
	public float speed = 5; //Monster speed
	public string state = "walking"; //Monster states
	
	public Transform target; //Object to follow/attack (player)
	private float tempscale = 1; //Temporary scaler
	public float scaler, timer; //Scaler and deathcount timers
	
	public NavMeshAgent navigation; //The navigation component of sclass nonster. NavAgent
	
	void Start () {
	//get this navigation component
	
	navigation = gameObject.GetComponent<NavMeshAgent>();
	
	//Setting the monsters size and speed from a factor.
	tempscale = Random.Range(-0.2f,0.2f);
	transform.localScale += new Vector3(tempscale,tempscale,tempscale);
	navigation.speed = speed * Random.Range(0.4f,0.8f);
	//setting our target
	target = menucharacter.player;
	//Set the monster to walk toward the character
	transform.LookAt(target);
	//Set the monsters walking animation
	animation.Play(animnames[0]);
	//Set the monsters attackign animatinos speed
	animation[animnames[1]].speed = 4.0f;
	
	}
	
	void Update () {
	
	//Check if are alive and walking
	if(state != "death")
	{
	  if(state == "walking")
	 {
	//Walk toward the target each frame
	//We Just created a shooting range were can shoot but not damage
	navigation.destination = target.position;
	}
	
	
	
	}
	}
	
	//If we are being read by the player
	void shot(float vals)
	{
	//Set health owhen the character tells monster to
	if(state == "death")
	{
	return;
	}
	health -= vals;
	
	//Setting our death animations and colliders off when we reach 0 hp
	if(health <= 0)
	{
	  state = "death";
	  navigation.Stop();
	  animation.Play(animnames[2]);
	  target.SendMessage("removeit", this);
	  collider.enabled = false;
	  StartCoroutine("destroy", 3.0f);
	}
	else
	//Blending our moving tot he attack animtion we are shot.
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
