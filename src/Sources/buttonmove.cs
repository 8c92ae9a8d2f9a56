using UnityEngine;


	//This is the movement script player uses movement from
public class buttonmove : MonoBehaviour {

	public bool pressed; //Are we pressing
	public dfMouseEventArgs mevent; //The mouse event we just passed
		
		public void OnMouseDown(dfControl control, dfMouseEventArgs mouseEvent)
{
//Mouse down set pressed
pressed = true;

}

public void OnMouseMove(dfControl control, dfMouseEventArgs mouseEvent)
{
//Mouse move and set our args
if(pressed)
{
mevent = mouseEvent;
}

}
	
public void OnMouseUp(dfControl control, dfMouseEventArgs mouseEvent)
{
//Mouse up and nullify ever
pressed = false;
mevent = null;

}
}
