using UnityEngine;

	//This is for the movement script
public class buttondown : MonoBehaviour {
	public bool isMouseDown; //Are we currently mouse down
	
		public void OnMouseDown(dfControl control, dfMouseEventArgs mouseEvent)
{
//Mouse down set to true
isMouseDown = true;

}
	
public void OnMouseUp(dfControl control, dfMouseEventArgs mouseEvent)
{
//Mouse Up set to false
isMouseDown = false;

}
}
