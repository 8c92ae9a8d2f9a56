using System;
using System.Collections.Generic;
using UnityEngine;


	//The start: registers the scenes of the build, 0 the menu and 1 to 4 the levels, and hands over to the player loop
public static class Program {

	public static void scenes()
	{
	Application.levels = new[] {
		new KeyValuePair<string, Action>("Menu", menuscene.build),
		new KeyValuePair<string, Action>("Level1", levelscene.build), new KeyValuePair<string, Action>("Level2", levelscene.build),
		new KeyValuePair<string, Action>("Level3", levelscene.build), new KeyValuePair<string, Action>("Level4", levelscene.build) };
	}
	
	static void Main(string[] args)
	{
	scenes();
	Player.Run(Console.In);
	}
}
