/*
 * Tests of the menu scene that start each case fresh with play.start, which wipes PlayerPrefs and
 * may seed a save through play.save. Each case then drives the menu with typed commands through
 * play.run and checks both the printed screen text and the stored PlayerPrefs values. Because
 * PlayerPrefs and Player are shared static state, every test begins with its own start call.
 */
using UnityEngine;
using Xunit;


	//Playing the menu (scene 0)
public class menu {

	[Fact]
	public void new_save_is_made_and_shown()
	{
	play.start();
	// With no setup, the menu writes the same defaults that play.save writes: level 1, first gun
	// 1, second gun 6 and experienceMax 50
	Assert.Equal(new[] { 1, 20, 1, 6, 50 }, new[] { PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("money"),
		PlayerPrefs.GetInt("firstGun"), PlayerPrefs.GetInt("secondGun"), PlayerPrefs.GetInt("experienceMax") });
	string screen = play.run("screen");
	Assert.Contains("label UI/Level: level  1", screen);
	Assert.Contains("label UI/Coins: coin : 20", screen);
	Assert.Contains("sprite UI/Experience 0.00", screen);
	}
	
	[Fact]
	public void guns_are_locked_below_their_level()
	{
	play.start();
	string screen = play.run("screen");
	Assert.Contains("label Guns/Shotgun locked: Locked / Before / Level  7", screen);
	Assert.Contains("label Guns/Sniper locked: Locked / Before / Level  14", screen);
	Assert.DoesNotContain("button Guns/2", screen);
	// start wipes the default save, so level 14 passes the sniper's unlock at 14 but not the
	// rifle's at 21
	play.start(() => play.save(14, 20));
	screen = play.run("screen");
	Assert.Contains("button Guns/2", screen);
	Assert.Contains("button Guns/3", screen);
	Assert.DoesNotContain("Sniper locked", screen);
	Assert.Contains("label Guns/Rifle locked: Locked / Before / Level  21", screen);
	}
	
	[Fact]
	public void only_todays_level_opens_and_saves_the_guns()
	{
	play.start();
	string screen = play.run("screen");
	// Three of the four level buttons say Not Today, so exactly one is open
	Assert.Equal(3, screen.Split("Not Today").Length - 1);
	int open = 1;
	// Disabled buttons are skipped, so if levels 1 and 2 are disabled, open ends at 3
	while(screen.Contains("button Levels/" + open + " (disabled)"))
	{
		open++;
	}
	// This always picks a different level in 1 to 4: open 3 gives 4, and open 4 gives 1
	int closed = open % 4 + 1;
	Assert.Contains("no shown, enabled control Levels/" + closed, play.run("click Levels/" + closed));
	// After a one-second wait the clicked level's scene loads, with the guns' stat values saved
	// under time keys
	play.run("click Levels/" + open, "wait 1");
	Assert.Equal(open, Application.loadedLevel);
	Assert.Equal(25, PlayerPrefs.GetFloat("timePistolpower"));
	Assert.Equal(14, PlayerPrefs.GetFloat("timeSniperrange"));
	Assert.InRange(PlayerPrefs.GetInt("sceneLevel"), 1, 3);
	}
	
	[Fact]
	public void upgrade_costs_coins_until_full()
	{
	play.start();
	// Button 0,2 is the pistol power upgrade: 20 coins minus 10 leaves 10, power goes from 25 to
	// 30 and the bar shows 1 of 5 steps
	string screen = play.run("click 0,2", "screen");
	Assert.Contains("label UI/Coins: coin : 10", screen);
	Assert.Contains("label Pistol/power cur: Cur : 30.00", screen);
	Assert.Contains("label Pistol/power next: Next : 35.00", screen);
	Assert.Contains("label Pistol/power cost: Cost : 20", screen);
	Assert.Contains("sprite Pistol/power 0.20", screen);
	Assert.Contains("sounds: success, click", screen);
	Assert.Equal(new[] { 1, 10 }, new[] { PlayerPrefs.GetInt("Pistolpower"), PlayerPrefs.GetInt("money") });
	Assert.Equal(30, PlayerPrefs.GetFloat("timePistolpower"));
	//Not enough coins: only the fail sound
	screen = play.run("click 0,2", "screen");
	Assert.Contains("sounds: fail, click", screen);
	Assert.Contains("label Pistol/power cur: Cur : 30.00", screen);
	Assert.Equal(10, PlayerPrefs.GetInt("money"));
	//The fifth step is the last
	play.start(() => { play.save(1, 500); PlayerPrefs.SetInt("Pistolpower", 4); });
	screen = play.run("click 0,2", "screen");
	Assert.Contains("label Pistol/power cost: Full", screen);
	Assert.Contains("label Pistol/power cur: Cur : 50.00", screen);
	Assert.DoesNotContain("button Pistol/0,2", screen);
	Assert.Equal(340, PlayerPrefs.GetInt("money"));
	}
	
	[Fact]
	public void chosen_guns_never_clash()
	{
	// Level 21 unlocks every gun
	play.start(() => play.save(21, 20));
	//The first gun takes the second's gun: the second moves on
	string screen = play.run("click Guns/2", "screen");
	Assert.Equal(new[] { 2, 7 }, new[] { PlayerPrefs.GetInt("firstGun"), PlayerPrefs.GetInt("secondGun") });
	Assert.Contains("button Guns/2 (disabled)", screen);
	Assert.Contains("button Guns/7 (disabled)", screen);
	Assert.Contains("button Guns/1\n", screen);
	Assert.Contains("object first Shotgun", screen);
	Assert.Contains("object second Sniper", screen);
	Assert.DoesNotContain("object first Pistol", screen);
	//The second gun takes the first's gun: the first moves on
	play.run("click Guns/6");
	Assert.Equal(new[] { 3, 6 }, new[] { PlayerPrefs.GetInt("firstGun"), PlayerPrefs.GetInt("secondGun") });
	//Only the rifle locked: the second gun moves on to the sniper
	play.start(() => play.save(14, 20));
	play.run("click Guns/2");
	Assert.Equal(new[] { 2, 7 }, new[] { PlayerPrefs.GetInt("firstGun"), PlayerPrefs.GetInt("secondGun") });
	//A new player's pistol in either row: the other gun moves off the pistol
	play.start();
	play.run("click Guns/5");
	Assert.Equal(new[] { 2, 5 }, new[] { PlayerPrefs.GetInt("firstGun"), PlayerPrefs.GetInt("secondGun") });
	play.run("click Guns/1");
	Assert.Equal(new[] { 1, 6 }, new[] { PlayerPrefs.GetInt("firstGun"), PlayerPrefs.GetInt("secondGun") });
	}
	
	[Fact]
	public void r_resets_the_save()
	{
	play.start(() => play.save(9, 999));
	// The short wait lets the reset take effect before the save is read
	play.run("press R", "wait 0.1");
	Assert.Equal(new[] { 1, 20 }, new[] { PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("money") });
	Assert.Contains("label UI/Coins: coin : 20", play.run("screen"));
	}
	
	[Fact]
	public void range_character_shoots_the_monsters()
	{
	play.start();
	// The spawner's monsters list holds the live monsters; a killed monster is removed from it
	menuspawn spawn = menucharacter.player.GetComponent<menuspawn>();
	Transform first = spawn.monsters[0];
	Assert.Contains("sniper shot", play.run("wait 5", "screen"));
	play.run("wait 5");
	Assert.DoesNotContain(first, spawn.monsters);
	Assert.Equal("death", first.GetComponent<menumonster>().state);
	// A scale below half shows the dying monster is shrinking
	Assert.True(first.localScale.x < 0.5f);
	}
}
