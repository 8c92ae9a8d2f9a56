// Stand-in for Daikon Forge GUI (dfGUI): the controls, mouse events and property binding the game uses.
using System.Reflection;
using UnityEngine;

public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);

public class dfMouseEventArgs
{
	public dfControl Source;
	// in screen points
	public Vector2 Position;
	public dfMouseEventArgs(dfControl source, Vector2 position) { Source = source; Position = position; }
}

public class dfControl : MonoBehaviour
{
	bool shown = true, on = true;
	public Vector3 RelativePosition;
	public float Width, Height, Opacity = 1;
	public Vector2 Size { get { return new Vector2(Width, Height); } set { Width = value.x; Height = value.y; } }
	public event MouseEventHandler Click, MouseDown, MouseMove, MouseUp;

	public void Show() { shown = true; }
	public void Hide() { shown = false; }
	// shown only while every control above it is shown too
	public bool IsVisible
	{
		get
		{
			dfControl above = transform.parent ? transform.parent.GetComponent<dfControl>() : null;
			return shown && (above == null || above.IsVisible);
		}
	}
	public void Enable() { on = true; }
	public void Disable() { on = false; }
	public bool IsEnabled { get { return on; } }

	// the player loop's input on this control
	internal void Raise(string mouseEvent, Vector2 position)
	{
		MouseEventHandler handler = mouseEvent == "Click" ? Click : mouseEvent == "MouseDown" ? MouseDown : mouseEvent == "MouseMove" ? MouseMove : MouseUp;
		if (handler != null)
			foreach (MouseEventHandler h in handler.GetInvocationList())
				Player.Guard(this, () => h(this, new dfMouseEventArgs(this, position)));
	}
}

public class dfButton : dfControl { }

public class dfSprite : dfControl
{
	public float FillAmount = 1;
}

public class dfLabel : dfControl
{
	public string Text = "";
	public Color BottomColor = Color.white;
}

public class dfGUIManager : MonoBehaviour
{
	public bool PixelPerfectMode = true;
}

// copies a member of one component to a member of another every frame
public class dfPropertyBinding : MonoBehaviour
{
	Component source, target;
	MemberInfo from, to;

	public static dfPropertyBinding Bind(Component sourceComponent, string sourceProperty, Component targetComponent, string targetProperty)
	{
		dfPropertyBinding b = targetComponent.gameObject.AddComponent<dfPropertyBinding>();
		b.source = sourceComponent;
		b.from = sourceComponent.GetType().GetMember(sourceProperty)[0];
		b.target = targetComponent;
		b.to = targetComponent.GetType().GetMember(targetProperty)[0];
		return b;
	}

	void LateUpdate()
	{
		object value = from is FieldInfo ? ((FieldInfo)from).GetValue(source) : ((PropertyInfo)from).GetValue(source);
		if (to is FieldInfo)
			((FieldInfo)to).SetValue(target, value);
		else
			((PropertyInfo)to).SetValue(target, value);
	}
}
