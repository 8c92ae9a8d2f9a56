using UnityEngine;


	//Camera movement script that follows a player at a slight angle
//Attach to main camera

public class cam : MonoBehaviour {

	public Transform player; //Parent object to follow
	public float follow = 0.1f; //Follow speed
	
	/// <summary>
	/// Lerp from the target toward the current position with t = 0.1 moves 90% of the way each
	/// frame. Height is fixed at 7 and z stays 11 behind the target.
	/// </summary>
	void LateUpdate () {
	//Follow target in x and z. y is constant
	transform.position = new Vector3(Mathf.Lerp(player.position.x, transform.position.x, follow),7, Mathf.Lerp(player.position.z - 11, transform.position.z, follow));	
	}
}
