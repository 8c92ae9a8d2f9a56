using UnityEngine;


	//Builds the objects of a scene as the editor's scene files would
public static class scene {

	//A plain object, under a parent when given
	public static GameObject obj(string name, Transform parent = null, float x = 0, float z = 0)
	{
	GameObject o = new GameObject(name);
	o.transform.parent = parent;
	o.transform.localPosition = new Vector3(x, 0, z);
	return o;
	}
	
	//An object that is drawn (a blank placeholder for its art)
	public static GameObject shown(string name, Transform parent = null, float x = 0, float z = 0)
	{
	GameObject o = obj(name, parent, x, z);
	o.AddComponent<Renderer>();
	return o;
	}
	
	//A template for Instantiate, with a trigger of that radius if any
	public static GameObject prefab(string name, string tag, float radius, bool drawn = true)
	{
	GameObject o = drawn ? shown(name) : obj(name);
	o.prefab = true;
	o.tag = tag;
	if(radius > 0)
	{
		o.AddComponent<SphereCollider>().radius = radius;
	}
	return o;
	}
	
	//The named animation states of an object
	public static void anim(GameObject o, params string[] states)
	{
	Animation a = o.AddComponent<Animation>();
	foreach(string s in states)
	{
		a.AddClip(null, s);
	}
	}
	
	//A GUI control, hidden when asked
	public static T ctl<T>(string name, Transform parent, bool visible = true) where T : dfControl, new()
	{
	T c = obj(name, parent).AddComponent<T>();
	c.Width = 100;
	c.Height = 30;
	if(!visible)
	{
		c.Hide();
	}
	return c;
	}
	
	public static dfLabel label(string name, Transform parent, string text = "", bool visible = true)
	{
	dfLabel l = ctl<dfLabel>(name, parent, visible);
	l.Text = text;
	return l;
	}
	
	//A button with its click bindings
	public static dfButton button(string name, Transform parent, params MouseEventHandler[] clicks)
	{
	dfButton b = ctl<dfButton>(name, parent);
	foreach(MouseEventHandler click in clicks)
	{
		b.Click += click;
	}
	return b;
	}
}
