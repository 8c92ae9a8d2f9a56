using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	//Simple shooting range wave


public class menuspawn : MonoBehaviour {

	public float TimeBetweenSpawn = 5f; //Time between monster spawns
	private GameObject tempMonster;  //A temp variabl holder
	public menucharacter player;
	public Transform[] points; //Locations monster can spawn
	public GameObject[] monster; //The list of monsters to spawn
	public List<Transform> monsters; //The list we use to hold monsters

	void Start () {
	//Start spawning immediatley
	StartCoroutine("spawner");
	}
	
	private IEnumerator spawner()
	{
	//Spawning monsters based on player settings and doing a wait between spawns for waveing
	while(true)
	{
	//Spawn our monster at a random postion and save its transform to our list
	tempMonster = (GameObject)Instantiate(monster[Random.Range(0, monster.Length)], points[Random.Range(0,points.Length)].position, Quaternion.identity);
	monsters.Add(tempMonster.transform);
	//Wait for next spawn
	yield return new WaitForSeconds(TimeBetweenSpawn);
	
	//always spaning.
	}
	
	}
	
	//Killing a monster and look for a new enemy
	void removeit(menumonster vals)
	{
	//Remove the monster from the list
	monsters.Remove(vals.transform);
	//Find a new target
	player.findenemy();
	}
}
