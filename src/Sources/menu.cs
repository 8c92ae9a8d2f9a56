using UnityEngine;
using System.Collections;


	//Main menu script, attach to any object in the scene.
//Shows menu options for playing level selection or upgrading weapons

//There are various methods for modifying gun and level properties in the script 

public class Menu : MonoBehaviour {
	[System.Serializable]
	public  class TileData
	{
		public string gunName = "Gun"; //Name of the gun
		[System.Serializable]
		public class TileData2
		{
			public string propertyName = "Reload"; //Name of the property
			public dfSprite amount; //The property amount
			public dfLabel costLabel; //The property cost label
			public dfLabel curLabel; //The property current value
			public dfLabel nextLabel; //The property next increase
			public dfButton plusBut; //The plus button

			public int level; //The current level of the property
			public int[] price; //The price of the property

			public float time = 1;//The current value
			public float decrease = 0.1f; //The amount it decreases per level
		}
		public TileData2[] GunProperties; //The array of the properties
	}	
	
	[System.Serializable]
	public class TileData3
	{
		public string levelName; //The name of the level

		public int level;//The number of the level
		public int levelReq; //The level needed to unlock
		public string levelType; //The desc of level
		public dfLabel leveldesc; //The label displaying levelType
		public dfButton playBut; //The gameobject collider button 
	}

	
	/// <summary>
	/// These values are overwritten from PlayerPrefs in Start.
	/// </summary>
	public int money = 200, level = 1, experience = 380, experienceMax = 100, firstGun = 1, secondGun = 2; //Player values
	public int shotgunlevel = 7, riflelevel = 21, sniperlevel = 14; //Unlockable gun levels
	
	public AudioClip success, fail, click; //Audio clips

	public GameObject[] guns; //The guns located in the background
	public dfButton[] gunButtons; //The gun buttons

	public string moneyname = "fsdfdfgdfgdfgfdh"; //Current money text
	public string levelname = "fsdfdfgdfgdfgfdh"; //Current level text

	public string[] levelNames, levelTypes; //Names of levels and our desc of levels
	public Vector3 length1, length2, length3; 
	public int opened; //0,1,2, or 3 denoting how many guns are currently unlocked

	public dfSprite shotgunenable, rifleenable, sniperenable; //Unlocked signs
	public dfLabel shotgunlocked, riflelocked, sniperlocked; //Locked sign labels
	public dfButton[] shotgunbuttons, riflebuttons, sniperbuttons; //Buttons for these guns
	public dfSprite expbar; //Exp bar

	public TileData3[] Levels; //The levels
	public TileData[] Guns; //The guns

	private void Awake()
	{
		Application.targetFrameRate = 60;
		if(Screen.width == 1136)
		{
			// The offsets are set only for widths 1136 and 960. Other widths keep the inspector
			// values.
			length1 = new Vector3(170, 0, 0);
			length2 = new Vector3(-1230, 0, 0);
			length3 = new Vector3(1570, 0, 0);
		}
		else if(Screen.width == 960)
		{
			length1 = new Vector3(65, 0, 0);
			length2 = new Vector3(-1335, 0, 0);
			length3 = new Vector3(1465, 0, 0);
		}
	}


	/// <summary>
	/// A missing "level" key reads as 0, which marks a fresh save. "experience" is not seeded, so
	/// it reads 0.
	/// </summary>
	void Start () {
	Screen.showCursor = true;
	Screen.lockCursor = false;
	//See if we have a save
	if(PlayerPrefs.GetInt("level") == 0)
	{ 
		//New player configs are here
		PlayerPrefs.SetInt("level", 1);
		PlayerPrefs.SetInt("money", 20);
		PlayerPrefs.SetInt("firstGun", 1);
		PlayerPrefs.SetInt("secondGun", 6);
		PlayerPrefs.SetInt("experienceMax", 50);
	}
	
	level = PlayerPrefs.GetInt("level");
	money = PlayerPrefs.GetInt("money");
	experience = PlayerPrefs.GetInt("experience");
	experienceMax = PlayerPrefs.GetInt("experienceMax");
	firstGun = PlayerPrefs.GetInt("firstGun");
	secondGun = PlayerPrefs.GetInt("secondGun");
	
		
	checkguns(); //See Which Guns are selected and set the buttons relevantly
	// These three checks must stay in this order: sniper sets opened to 1, rifle adds one, shotgun
	// sets it to 3. Level 10 gives 2, level 5 gives 3, and at level 21 or above opened keeps its
	// prior value.
	if(level < sniperlevel) //See if the sniper is unlocked 
	{
		sniperenable.Hide();
		sniperlocked.Text = "Locked\n" + "Before\n" + "Level  " + sniperlevel;
		//Hide the sniper gun button
		sniperbuttons[0].Hide();
		sniperlocked.Show();
		opened = 1;
	}
	if(level < riflelevel) //See if the rifle is unlocked 
	{
		rifleenable.Hide();
		riflelocked.Text = "Locked\n" + "Before\n" + "Level  " + riflelevel;
		//Hide the rifle gun button
		riflebuttons[0].Hide();
		riflelocked.Show();
		opened ++;
	}
	if(level < shotgunlevel) //See if the shotgun is unlocked 
	{
		shotgunenable.Hide();
		shotgunlocked.Text = "Locked\n" + "Before\n" + "Level  " + shotgunlevel;
		//Hide the shotgun gun button
		shotgunbuttons[0].Hide();
		shotgunlocked.Show();
		opened = 3;
	}
	
	// Integer Random.Range excludes the max, so this picks 0 to 3. Only that level keeps its play
	// button enabled.
	int ii = Random.Range(0,4);//Randomly select the level to be open to be played
		for(int j = 0 ; j < Levels.Length; j++)
		{

			Levels[j].levelName = levelNames[j]; //Set our levelnames
			Levels[j].levelType = levelTypes[j]; //Set the level types
			// Gives level-2 to level+2, never below 1. Level 1 yields 1 to 3.
			Levels[j].level = Mathf.Clamp(Random.Range(level - 2, level + 3),1,1000); //Set the level in a range of 5.
			if(j == ii)
			{
				Levels[j].leveldesc.Text = "" + Levels[j].levelName + "\n\n" + levelTypes[j];
			}
			else
			{
				//Set the not today label for this day and disable the level
				Levels[j].leveldesc.Text = "" + Levels[j].levelName + "\n\nNot Today";
				Levels[j].playBut.enabled = false;
			}
		}
		//Set our level number and money
	levelname = "level  " + level;
	moneyname = "coin : " + money;
	
	//go through the gun list
	for(int i = 0; i < Guns.Length; i++)
	{
		//Go through the gun properties
		for(int j = 0; j < Guns[i].GunProperties.Length; j++)
		{
			//Load our properties and values
			Guns[i].GunProperties[j].level = PlayerPrefs.GetInt(Guns[i].gunName + Guns[i].GunProperties[j].propertyName);
			// time is rebuilt from its base plus decrease per saved level, e.g. 1 + 0.1 * 3 = 1.3.
			Guns[i].GunProperties[j].time += Guns[i].GunProperties[j].decrease * Guns[i].GunProperties[j].level;
			//Set the value bar to correct amount
			Guns[i].GunProperties[j].amount.FillAmount = Guns[i].GunProperties[j].level/5f;
			if(Guns[i].GunProperties[j].level == 5)
			{
				//Is maxed out so say full and dont run other labels.
				Guns[i].GunProperties[j].costLabel.Text = "Full";
				Guns[i].GunProperties[j].nextLabel.Text = "";
			}
			else
			{
				// price is indexed by the current level, so it needs entries for levels 0 to 4.
				Guns[i].GunProperties[j].costLabel.Text = "Cost : " + Guns[i].GunProperties[j].price[Guns[i].GunProperties[j].level];
				Guns[i].GunProperties[j].nextLabel.Text = "Next : " +(Guns[i].GunProperties[j].time + Guns[i].GunProperties[j].decrease).ToString("f2");
			}
			//Set the current value on the label
			Guns[i].GunProperties[j].curLabel.Text = "Cur : " + Guns[i].GunProperties[j].time.ToString("f2");
			
			if(Guns[i].GunProperties[j].level == 5)
			{
				//Hide the plus button on if we are maxed
				Guns[i].GunProperties[j].plusBut.Hide();
			}
		}
	}
	//Update the exp bar
	expbar.FillAmount = (float)experience/(float)experienceMax;
	}
	
	void Update () {
	
	if(Input.GetKeyDown(KeyCode.R))
	{
	//Resetting our game save
	PlayerPrefs.DeleteAll();
	// Wipes every saved key and reloads scene 0, so Start seeds new-player values again.
	Application.LoadLevel(0);
	}
	}
	
	/// <summary>
	/// The button name is a gun number from 1 to 8: 1 to 4 set firstGun, 5 to 8 set secondGun. The
	/// old pair is re-enabled first because checkguns disables the new pair.
	/// </summary>
	public void changegun(dfControl control, dfMouseEventArgs args) 
	{
	//set the position for which of the 8 guns we are selecting
	int ii = int.Parse(args.Source.name); 
	
	//Enable the buttons for the guns currently shown
	gunButtons[firstGun -1].Enable();
	gunButtons[secondGun -1].Enable();
	
	//See if its the top 4 guns of the 8 guns
	if(ii < 5)
	{
		//See if the top gun is the same as our first gun
		if(secondGun == (ii + 4))
		{
			//Make sure we are not out of bounds
			if(secondGun < (8 - opened) || secondGun == 5)
			{
				// Moves the other row's pick off the column just chosen. With opened 1, secondGun
				// 6 becomes 7.
				secondGun ++;
			}
			else 
			{
				secondGun --;
			}
		}
		//Set our currently active top gun number
		firstGun = ii;
	}
	else 
	{
		//Bottom row of 8 gun selection
		//See if the top gun is the same as our first gun
		if(firstGun == (ii - 4))
		{
			//Make sure we are not out of bounds
			if(firstGun < (4 - opened) || firstGun == 1)
			{
				firstGun ++;
			}
			else 
			{
				firstGun --;
			}
		}
		//Set our currently active bottom gun number
		secondGun = ii;
	
	}
	//Check which guns are currently activated and set them to match above filtering
	checkguns();
	//Save our players values
	PlayerPrefs.SetInt("firstGun", firstGun);
	PlayerPrefs.SetInt("secondGun", secondGun);
	}
	
	/// <summary>
	/// Gun number n maps to index n - 1, so both picks must lie within guns and gunButtons.
	/// </summary>
	private void checkguns()
	{
	//Go through each gun and activate the first two number of guns in the array. 0,1 for example
	for(int i = 0; i < guns.Length; i++)
	{
		if(firstGun - 1 == i)
		{
			guns[i].SetActive(true);
		}
		else if(secondGun -1 == i)
		{
			guns[i].SetActive(true);
		}
		else 
		{
			guns[i].SetActive(false);
		}
	}
	
	//Disable those buttons for top activated guns
	gunButtons[firstGun -1].Disable();
	gunButtons[secondGun -1].Disable();
	}
	
	
	
	public void selectLevel(dfControl control, dfMouseEventArgs args) 
	{
	//Set the proper level based on the gameobj index
	int vals = int.Parse(args.Source.name);
	
	//Go through each gun and property and save the current values
	for(int i = 0; i < Guns.Length; i++)
	{
		//Go through all the gun propertires
		for(int j = 0; j < Guns[i].GunProperties.Length; j++)
		{
			// Saved under "time" + gun name + property name before the scene changes.
			PlayerPrefs.SetFloat("time" + Guns[i].gunName + Guns[i].GunProperties[j].propertyName, Guns[i].GunProperties[j].time);
		}
	}
	//Save the level number of the chosen level
	PlayerPrefs.SetInt("sceneLevel", Levels[vals - 1].level);
	
	//Load the level after a short delay
	StartCoroutine("startit",vals);
	}
	
	private IEnumerator startit(int index)
	{
	//Wait for the sound to play then load the level
	yield return new WaitForSeconds(1.0f);
	Application.LoadLevel(index);
	}
	
	
	public void playclick()
	{
	//Play the click sound
	audio.PlayOneShot(click);
	}
	
	
	public void buttonfunction(dfControl control, dfMouseEventArgs args) 
	{
	//Buttons to add to the gun properties
	string[] nameofbutton = args.Source.name.Split(","[0]);
	int first = int.Parse(nameofbutton[0]);
	int second = int.Parse(nameofbutton[1]);
	
	
		//See if what we want to add is within the gun level limits ( meaning under 5) and if we have enough money
	if(Guns[first].GunProperties[second].level < 5 && Guns[first].GunProperties[second].price[Guns[first].GunProperties[second].level] <= money)
	{
	//Play the success sound
	audio.PlayOneShot(success);
	
	//Take away the money for upgrade
	money -= Guns[first].GunProperties[second].price[Guns[first].GunProperties[second].level];
	
	//Increase the properties
	Guns[first].GunProperties[second].time += Guns[first].GunProperties[second].decrease;
	// time is raised before level, so the Next label below shows one step further.
	Guns[first].GunProperties[second].level ++;
	if(Guns[first].GunProperties[second].level == 5)
	{
	
		//Hide the plus button
		control.Hide();
		//Is maxed out so say full and dont run other labels.
		Guns[first].GunProperties[second].costLabel.Text = "Full";
		Guns[first].GunProperties[second].nextLabel.Text = "";
	
	}
	else
	{
		//update this properties text labels
		Guns[first].GunProperties[second].nextLabel.Text = "Next : " +(Guns[first].GunProperties[second].time + Guns[first].GunProperties[second].decrease).ToString("f2");
		Guns[first].GunProperties[second].costLabel.Text = "Cost : " + Guns[first].GunProperties[second].price[Guns[first].GunProperties[second].level];
	}
	//Update the properties current level labels
	Guns[first].GunProperties[second].curLabel.Text = "Cur : " + Guns[first].GunProperties[second].time.ToString("f2");
	
	
	//update the property value bars
	Guns[first].GunProperties[second].amount.FillAmount = Guns[first].GunProperties[second].level/5f;
	
	//Save our players properties
	PlayerPrefs.SetInt(Guns[first].gunName + Guns[first].GunProperties[second].propertyName, Guns[first].GunProperties[second].level);
	PlayerPrefs.SetFloat("time" + Guns[first].gunName + Guns[first].GunProperties[second].propertyName, Guns[first].GunProperties[second].time);
	PlayerPrefs.SetInt("money", money);
	
	//Update our money label
	moneyname = "coin : " + money;
	}
	else
	{
	//We cant upgrade anymore or have enough cash so play the fail sounds
	audio.PlayOneShot(fail);
	}
	
	}
}
