using UnityEngine;
using System.Collections.Generic;


	//Player script that handles player movement, attacking with its guns and enemy targeting

public class menucharacter : MonoBehaviour {

	private RaycastHit hit; //Hitting the floor for movement
	private Vector3 direction; //The instant movement to move toward
	
	[HideInInspector]
	public static float bulletSpeed; //the current bullet sppeed
	[HideInInspector]
	public string state = "idle"; //If what state is our player in
	public AudioClip click;
	
	
	[HideInInspector]
	public List<int> selectedGuns; //The list of selecte guns
	public static Transform player; //The player transform
	
	[System.Serializable]
	public class TileData
	{
	public  string gunName = "Gun";//Name of the gun
		public bool selected; //Is it selected
		public bool startingWith; //Is it in our starting 2
		public Transform shotPoint; //The gun shoot point
		public AudioClip shootSound; //Our gun shoot sound
		public Transform[] pieces; //All of the meshes for this gun to be turned on or off
		public ParticleSystem shootEffect; //The gun shoot effect of it is particles
		
		public float reload = 1; //Reload speed of gun
		public float firerate = 0.5f; //Fire tate of gun in timebetween shots
		public float power = 20; //Damage of the gun
		public float accuracy = 20; //Bullet spread of gun
		public float clipSize = 5; //Ammo in clip before reload
		public float ammo = 5; //Uneeded remember this
		public float range = 5; //Distance before player targets enemy
		public int shots = 1; //How many bullets fired
		public float bulletSpeed = 30; //Gun bullet speed
	}
	
	private Vector3 moveDirection = Vector3.zero; //Target postion to move towards
	public GameObject shot; //The player bullet
	private float timer; //A timer
	[HideInInspector]
	public static float curPower = 0; //Current player firearm power
	public TileData[] GunProperties; //The guns that player has
	private float curDistance, curDist; //The current enemy distance from player
	private Transform closest,curenemy; //Te closest enemy in world space
	public menuspawn spawner; //Our enemy container
	public AudioClip levelups, dies; public AudioClip[] hurts; //Player sounds
	private int selectedGun; //The gun index thats selected
	
	
	void Start () {
	Screen.showCursor = true;
	//our player transform
	player = transform;
	//Which of the guns is selected
	 selectedGun = 2;
	 //Set our speed and power
	 curPower = GunProperties[selectedGun].power;
    bulletSpeed = GunProperties[selectedGun].bulletSpeed;
    //Activate the gun in the selected environment by setting our gun pieces to true
    //The guns transforms
    for(int i = 0; i < GunProperties[selectedGun].pieces.Length; i++)
    	{
    		GunProperties[selectedGun].pieces[i].renderer.enabled = true;
    		
    	}
    //set our animation speeds
     animation["death"].speed = 0.8f;
	animation["run"].speed = 1.2f;
	animation["idle"].speed = 1.4f;
	animation["stand, attack single shot"].speed = 4.0f;
	animation["run, attack single shot"].speed = 2.5f;
	
	//Setup our enemy finding repetition
	InvokeRepeating("findenemy", 1, 0.1f);
	}
	
	//Find the closet enemy
	public void findenemy()
	{
	//If we have a enemy in the array
	if(spawner.monsters.Count != 0 )
	{
	//Go and find the closest
	curenemy = FindClosestEnemy();
	}
	else //If this is the last enemy notify empty
	{
	curenemy = null;
	}
	}
	
	void Update () {
	//If the player has found an enemy move and shoot
	if(curenemy && curDist < GunProperties[2].range)
	{
	firing();
	movement();
	
	}
	
	
	}
	
	private void movement()
	{
	//Set the direction to the enemy
	moveDirection = curenemy.position - transform.position;
	//Rotate the player towards it
	moveDirection = Vector3.RotateTowards(transform.forward, moveDirection, 10 * Time.deltaTime, 180.0f);
	//Set point toward our current position
	moveDirection = moveDirection.normalized;
	//Rotate toward enemy in x and z
	transform.rotation = Quaternion.LookRotation(moveDirection);
	transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
	}
	
	
	
	
	
	
	private void firing()
	{
	
	//Player shot repeater
		//Setup our time between shots
		timer += Time.deltaTime;
		//If its time to shoot
		if(timer >= GunProperties[selectedGun].firerate)
		{
			timer = 0;
			//See how many shots our character can fire at once
			for(int i = 0; i < GunProperties[selectedGun].shots; i++)
			{
			 //Create the bullet object at postion and in direction of player with custom accuracy
			 Instantiate(shot,GunProperties[selectedGun].shotPoint.position, transform.rotation * Quaternion.Euler(new Vector3(0,Random.Range(-GunProperties[selectedGun].accuracy,GunProperties[selectedGun].accuracy),0)));
			}
		
			//Play the gun sound
			audio.PlayOneShot(GunProperties[selectedGun].shootSound);
			//If we are standing play that animtion. Other one can play others
			if(state == "idle")
			{
			animation.CrossFade("stand, attack single shot");
			
			
			}
		
		}
	
	
	}
	
	
	//Check for the closest enemy based on vector3
	Transform FindClosestEnemy () {
	        float distance = Mathf.Infinity;
	        Vector3 position = transform.position;
	        foreach (Transform go in spawner.monsters)
	        {
	            curDistance = Vector3.Distance(go.position, position);
	            if (curDistance < distance)
	            {
	                closest = go;
	                distance = curDistance;
	            }
	        }
	        curDist = distance;
	        return closest;
	    }
	
	
	
}
