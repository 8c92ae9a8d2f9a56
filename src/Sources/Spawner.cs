using UnityEngine;
using System.Collections;
using System.Collections.Generic;


	//Main script for the game/level behavior
	//Handles level enemy placement, level time, and info showing at start


public class Spawner : MonoBehaviour {
	
	
	public float timeLeft = 120f; //Default level time
	/// <summary>
	/// Driven once a second by the InvokeRepeating call in spawner, which starts after the
	/// countdown; cancelled only when the level is won. The label shows minutes and zero-padded
	/// seconds, so 125 reads "2:05".
	/// </summary>
	void timecount() //Called every second
	{
	//Subtracting 1 from the level timer
	if(timeLeft > 0)
	{
		// The timer only moves while positive, so this step never takes it below zero.
		timeLeft -= 1;
			
	}
	//Displaying the level timer in minutes and seconds
	waveText.Text = "Time:   " + Mathf.Floor(timeLeft/60) + ":" + Mathf.RoundToInt(timeLeft%60).ToString("00");
	//Checking for level fail
	if(timeLeft <= 0 && player.state != "death")
	{
		timeLeft = 0;
		// The state check stops dying() being called again on later ticks once the player's state
		// is "death".
		player.dying();
	} 
	//set the colored text if we are running low on time
	else if(timeLeft < 10)
	{
		// Reached only while the fail branch is not taken. The colour is never set back here.
		waveText.BottomColor = Color.red;
	}
	}
	
	
	public int maxMonsterNum = 5; //Default amount of monsters to spawn
	public int curMonsterNum; //Current monsters spawned
	public float TimeBetweenSpawn = 5f; //Delay between monster spawns
	private int killedmonsters; //Number of monsters killed
	private float waitingBetweenSpawns = 12; //Delay between level waves
	private float decreaseTime = 0.2f; //How fast enemies spawn after wave1
	private int maxWave = 5;
	public dfLabel waveText, enemyText; //The level timer and wave number
	/// <summary>
	/// Static, so it outlives this component; Start puts it back to 1 for each level.
	/// </summary>
	public static int waveNumber = 1;//Default level wave
	public GameObject[] monster; //Enemies to be spawned
	public dfButton menubutton; //The pause button
	public dfSprite menus; //The menus for wave end adn level end
	public Character player;//The player object
	public List<Transform> monsters; //The list to store our enemies
	public dfLabel wavefinished, wavestarted; //Start and end wave text
	public dfSprite info; //Info screen at start
	GameObject tempMonster; //A placeholder for spawning enemies
	public AudioClip winsound, ticks, tocks; //Level sounds
	public dfLabel[] exps, coins, items; //Win menu labels
	
	public List<dfLabel> monsterhealths, monsterhealthsactive; //Health labels for enemies
	public Vector3 screenleft; //The side screen positions based on resolutions
	public float screenwidth, screenheight; //Screen heights and widths
	public dfSprite[] starplaces; //Off screen sprite to show enemy locations
	public Transform[] points; //Enemy spawn points
	private float sizeshow; //Full size of the off screen sprite
	private Rect screenpos; //The screen rect
	/// <summary>
	/// screenleft is set only for widths 1136 and 960. Other widths keep the inspector value.
	/// </summary>
	void Awake(){
	//Setting our spawn points based on resolution
	screenheight = Screen.height;
	screenwidth = Screen.width;
		if(Screen.width == 1136)
		{
			screenleft = new Vector3(56, 0, 0);
			screenheight = Screen.height;
			screenwidth = Screen.width;
		}
		else if(Screen.width == 960)
		{
			screenleft = new Vector3(-32, 0, 0);
			screenheight = Screen.height;
			screenwidth = Screen.width;
		}
	}
	
	void Start () {
	
	//Check for tutorial info
	if(!PlayerPrefs.HasKey("tutorial"))
	{
	//If this is the first level set the indicator and show the info popup
	PlayerPrefs.SetInt("tutorial", 1);
	info.Show();
	}
	
	//Set our screen size local rect
	screenpos = new Rect(0,0,Screen.width,Screen.height);
	//Set our level wave number
	waveNumber = 1;
	//Set the local size of the off screen player sprite display
	sizeshow = starplaces[0].Width;
	//Set the level timer and enemy text
	waveText.Text = "Time:   " + Mathf.Floor(timeLeft/60) + ":" + Mathf.RoundToInt(timeLeft%60).ToString("00");
	// Kills over the total to spawn, e.g. "Enemy : 2/5".
	enemyText.Text ="Enemy : " + killedmonsters + "/" + maxMonsterNum;
	//Start spawning enemies
	StartCoroutine("spawner");
	}
	
	/// <summary>
	/// Marker i follows monsters[i], so starplaces needs an entry for every index the list can
	/// reach. The spawner pauses once the list holds 25.
	/// </summary>
	void Update () {
	//go through our list of monsters
	for(int i = 0; i < monsters.Count; i++)
	{
		Vector2 pos = Camera.main.WorldToScreenPoint (monsters[i].transform.position);
		if(!screenpos.Contains(pos))
		{
		
	    // Screen points count y up from the bottom; flipping makes y grow downward, so a negative
	    // value means the monster is past the top edge.
	    pos.y = screenpos.height - pos.y;
	
		if(Mathf.Sign(pos.y) == -1)
		{
		// With the later clamps, this puts the marker at the bottom centre of the screen.
		pos.x = screenpos.width/2f;
		pos.y = 10000;
		}
		//Trick the placement a bit so it seems off screen
		pos.y = Mathf.Clamp(pos.y,0, 10000);
		//now based on vector 2 position calculate distnce from
		float disss = 0;
		// Distance to the nearest top corner, or straight up to the top edge, divided by 100 and
		// capped at 30. Example: (-300, 400) gives 500, so 5, and the marker size is sizeshow - 5.
		if(pos.x < 0)
		{
		disss = Vector2.Distance(pos,new Vector2(0,0))/100f;
		}
		else if(pos.x > screenpos.width)
		{
		disss = Vector2.Distance(pos,new Vector2(screenpos.width,0))/100f;
		}
		else 
		{
		disss = Vector2.Distance(pos,new Vector2(pos.x,0))/100f;
		}
		disss = Mathf.Clamp(disss, 0, 30);
		
		// The size never drops below sizeshow - 30.
		float sizee = sizeshow - disss;
		
		//Size and place the off screen marker
		starplaces[i].Size = new Vector2(sizee,sizee);
		// The clamp keeps the whole marker inside the screen horizontally; vertically it is raised
		// by its own size above the clamped point.
		starplaces[i].RelativePosition = new Vector2(Mathf.Clamp(pos.x,0,screenpos.width - sizee),Mathf.Clamp(pos.y,0, screenpos.height) - sizee);
		
		
		
		starplaces[i].Show();
		}
		else
		starplaces[i].Hide();
	}
	}
	
	
	//Spawn monsters logic with timing between levels and timing between monster spawns.
	private IEnumerator spawner()
	{
	//Setting up the beginning of level timers and sounds
	wavestarted.Show();
	// Three one-second countdown steps, each with a tick, run before the timer or any spawn
	// starts.
	wavestarted.Text = "GEt ready";
	audio.PlayOneShot(ticks);
	yield return new WaitForSeconds(1);
	audio.PlayOneShot(ticks);
	
	wavestarted.Text = "2"; 
	yield return new WaitForSeconds(1);
	audio.PlayOneShot(ticks);
	
	wavestarted.Text = "1"; 
	yield return new WaitForSeconds(1);
	//Spawning monsters based on player settings and doing a wait between spawns for waveing
	InvokeRepeating("timecount", 1, 1);
	audio.PlayOneShot(tocks);
	wavestarted.Hide();
	player.state = "idle";
	// Ends after maxMonsterNum spawns or once the player's state is "death". Either way it falls
	// through to waiting for an empty list.
	while(curMonsterNum < maxMonsterNum && player.state != "death")
	{
	//Hold up spawning until we kill some monsters
	while(monsters.Count > 24)
	{
	// Spawning pauses while more than 24 monsters are tracked.
	yield return new WaitForFixedUpdate();
	}
	
	//Spawn our monster
	tempMonster = (GameObject)Instantiate(monster[Random.Range(0, monster.Length)], points[Random.Range(0,points.Length)].position, Quaternion.identity);
	//Save it to our list
	monsters.Add(tempMonster.transform);
	curMonsterNum ++ ;
	//wait before next spawn
	yield return new WaitForSeconds(TimeBetweenSpawn);
	
	}
	
	//Wait until all monsters have been killed
	while(monsters.Count > 0)
	{
	// The list only empties through removeit, so the win sequence waits on every kill.
	yield return new WaitForFixedUpdate();
	}
	//Stop the level timer, the level is won
	CancelInvoke("timecount");
	//Hide the pause button
	menubutton.Disable();
	//Hide the pause menu
	menus.Hide();
	//Wait before level end
	yield return new WaitForSeconds(1);
	//show the level end info
	wavefinished.Show();
	yield return new WaitForSeconds(2);
	wavefinished.Hide();
	
	//Setting the proper post wave text and sounds
	wavestarted.Text = "GREAT JOB!";
	audio.PlayOneShot(winsound);
	wavestarted.Show();
	
	yield return new WaitForSeconds(3);
	wavestarted.Hide();
	
	//Tell the player we have won.
	player.winning();
	}
	
	//Removes a monster from the monster list when its killed
	void removeit(monster vals)
	{
	
	//Setting our killed monsters and enemy placement text
	killedmonsters ++;
	// Hides the marker at the killed monster's index and any marker past the list end. Removing
	// then shifts later monsters down one index, and Update re-places their markers next frame.
	enemyText.Text ="Enemy : " + killedmonsters + "/" + maxMonsterNum;
	
	//Go through our enemy position display locations
	for(int i = 0; i < starplaces.Length; i++)
	{
		//Check if we have current monsters saved
		if(monsters.Count <= i)
		{
			//Hide these enemy position if we are currently showing them
			starplaces[i].Hide(); 
		}
		//Now if the locations match hide the enemy position display
		else if(monsters[i] == vals.transform)
		{
		starplaces[i].Hide();
		}
	}
	//Remove the monster from the list
	monsters.Remove(vals.transform);
	//Makes the character choose a new monster to shoot at
	player.findenemy();
	}
}
//No management of waves so monsters will just keep on spawning until curMonsterNum is reached.  
