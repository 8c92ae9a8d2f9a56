using UnityEngine;


	//The coin animation script
public class coinshine : MonoBehaviour {
	//At start destroy this object after a second
	void Start () {
	Invoke("destroy", 1);
	}
	
	void destroy()
	{
	Destroy(gameObject);
	}
}
//At end of duration of life destroy gameobject.
