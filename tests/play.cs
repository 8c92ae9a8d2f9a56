using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

	//Plays the game as Program starts it: typed commands in, the screen out
public static class play {

	//Starts at the menu on a save made by setup, or on none
	public static void start(Action setup = null, bool handheld = false)
	{
	SystemInfo.deviceType = handheld ? DeviceType.Handheld : DeviceType.Desktop;
	Program.scenes();
	// Saves are cleared before setup runs, so a test sees only what its setup writes and nothing
	// left by an earlier test.
	PlayerPrefs.DeleteAll();
	if(setup != null)
	{
		setup();
	}
	// A fresh writer keeps this start's output apart from the last test's, so the error check sees
	// only this start.
	Player.output = new StringWriter();
	Player.Start();
	Assert.DoesNotContain("error in", Player.output.ToString());
	}
	
	//A player's save at that level with those coins
	public static void save(int level, int money)
	{
	PlayerPrefs.SetInt("level", level);
	PlayerPrefs.SetInt("money", money);
	PlayerPrefs.SetInt("firstGun", 1);
	PlayerPrefs.SetInt("secondGun", 6);
	PlayerPrefs.SetInt("experienceMax", 50);
	}
	
	//What the commands print
	public static string run(params string[] commands)
	{
	StringWriter w = new StringWriter();
	Player.output = w;
	foreach(string c in commands)
	{
		Player.Command(c);
	}
	//A script's error fails the test
	Assert.DoesNotContain("error in", w.ToString());
	return w.ToString();
	}
	
	//Picks today's level from the menu, with a pistol strong enough to kill all monsters when asked
	public static Character level(bool strong = false, Action setup = null, bool handheld = false)
	{
	start(setup, handheld);
	run("click Levels/1", "click Levels/2", "click Levels/3", "click Levels/4");
	if(strong)
	{
		// These are set after the level click, which saves the gun values, and before the wait
		// that loads the level, so the level reads the strong ones.
		PlayerPrefs.SetFloat("timePistolpower", 1000);
		PlayerPrefs.SetFloat("timePistolrange", 15);
		PlayerPrefs.SetFloat("timePistolclipSize", 50);
	}
	run("wait 1.1");
	return GameObject.FindWithTag("Player").GetComponent<Character>();
	}
}
