using UnityEngine;
using Xunit;


	//Playing a level (scenes 1 to 4)
public class level {

	/// <summary>
	/// Far enough from the player that a monster put there touches nothing.
	/// </summary>
	static Vector3 far = new Vector3(60, 0, 0);
	
	[Fact]
	public void level_counts_down_with_the_upgraded_guns()
	{
	play.start();
	play.run("click 0,4");
	// Only today's level is enabled, so clicking all four opens it whatever the day; clicks on the
	// others print a message but load nothing.
	play.run("click Levels/1", "click Levels/2", "click Levels/3", "click Levels/4", "wait 1.1");
	string screen = play.run("screen");
	Assert.Contains("label UI/Wave: GEt ready", screen);
	Assert.Contains("sprite UI/Tutorial", screen);
	Assert.Contains("label UI/Ammo: 12  /  12", screen);
	// The wave label counts down once a second before the level starts.
	Assert.Contains("label UI/Wave: 2", play.run("wait 1", "screen"));
	Assert.Contains("label UI/Wave: 1", play.run("wait 1", "screen"));
	screen = play.run("wait 2", "screen");
	Assert.Contains("label UI/Timer: Time:   1:59", screen);
	Assert.Contains("object monster(Clone)", screen);
	//The tutorial shows only once
	play.run("press Escape", "click Retry", "wait 0.1");
	Assert.DoesNotContain("Tutorial", play.run("screen"));
	}
	
	[Fact]
	public void keys_move_the_player_and_the_camera_follows()
	{
	Character c = play.level();
	play.run("wait 3", "hold D", "hold W", "wait 1", "release D", "release W", "wait 1");
	Assert.True(c.transform.position.x > 2 && c.transform.position.z > 2);
	// The camera trails the player and stays no more than 12 units behind it in z.
	Assert.True(Camera.main.transform.position.x > 2 && Camera.main.transform.position.z > c.transform.position.z - 12);
	}
	
	[Fact]
	public void touch_joystick_moves_and_fire_button_shoots()
	{
	Character c = play.level(false, null, true);
	play.run("wait 3", "touch Joystick 215 115", "wait 1", "untouch Joystick");
	// A touch on the joystick's right side moves along x only.
	Assert.True(c.transform.position.x > 2 && System.Math.Abs(c.transform.position.z) < 0.1f);
	Assert.Contains("button UI/Back", play.run("screen"));
	//The clip's timer ran while moving: the first shot goes at once
	Assert.Contains("label UI/Ammo: 7  /  10", play.run("touch Fire 900 100", "wait 1.1", "untouch Fire", "wait 1", "screen"));
	}
	
	[Fact]
	public void shooting_empties_the_clip_and_reloads()
	{
	play.level();
	play.run("wait 3", "hold Mouse0");
	Assert.Contains("label UI/Ammo: 8  /  10", play.run("wait 1.1", "screen"));
	string screen = play.run("wait 4", "release Mouse0", "screen");
	Assert.Contains("label UI/Ammo: reloading", screen);
	Assert.Contains("sprite UI/Reload", screen);
	// Split gives one more piece than there are matches, so this counts 8 shots.
	Assert.Equal(8, screen.Split("Pistol shot").Length - 1);
	screen = play.run("wait 1.6", "screen");
	Assert.Contains("reloaded", screen);
	Assert.Contains("label UI/Ammo: 10  /  10", screen);
	Assert.DoesNotContain("sprite UI/Reload", screen);
	}
	
	[Fact]
	public void c_switches_to_the_second_gun()
	{
	play.level();
	string screen = play.run("wait 3", "press C", "screen");
	Assert.Contains("object Shotgun", screen);
	Assert.DoesNotContain("object Pistol", screen);
	Assert.Contains("label UI/Ammo: 6  /  6", screen);
	Assert.Contains("object Pistol", play.run("press C", "screen"));
	}
	
	[Fact]
	public void killed_monster_rewards_and_drops()
	{
	Character c = play.level(true);
	play.run("wait 3", "hold Mouse0", "wait 8");
	Assert.Contains("label UI/Enemies: Enemy : ", play.run("screen"));
	Assert.True(c.experience >= 10);
	Assert.Equal(c.experience, PlayerPrefs.GetInt("experience"));
	// Each kill is worth 10 experience here, so the kills are experience / 10 and the live
	// monsters are the spawned ones less the kills.
	Assert.Equal(c.spawner.curMonsterNum - c.experience / 10, c.spawner.monsters.Count);
	Assert.True(GameObject.Find("coin(Clone)") && GameObject.Find("item box(Clone)"));
	}
	
	[Fact]
	public void coin_adds_its_value_doubled_under_the_boost()
	{
	Character c = play.level(true);
	play.run("wait 3", "hold Mouse0", "wait 8", "release Mouse0");
	// The coin boost goes on before the pickup, so the coin counts double.
	c.SendMessage("itemup", "coin");
	play.run("wait 0.1");
	c.transform.position = GameObject.Find("coin(Clone)").transform.position;
	play.run("wait 0.1");
	Assert.Equal(30, PlayerPrefs.GetInt("money"));
	Assert.Contains("label UI/Coins: Coin : 30", play.run("screen"));
	}
	
	[Fact]
	public void item_box_shows_its_item()
	{
	Character c = play.level(true);
	play.run("wait 3", "hold Mouse0", "wait 8", "release Mouse0");
	c.transform.position = GameObject.Find("item box(Clone)").transform.position;
	string screen = play.run("wait 0.1", "screen");
	Assert.Matches("label UI/Item: (health|reload|firerate|power|accuracy|clipsize|ammo|range|shots|speed|experience|coin)\n", screen);
	}
	
	[Fact]
	public void boost_wears_off_after_8_seconds()
	{
	Character c = play.level();
	play.run("wait 3");
	c.SendMessage("itemup", "power");
	play.run("wait 0.1");
	Assert.Equal(50, Character.curPower);
	Assert.Contains("sprite UI/Boost", play.run("screen"));
	play.run("wait 8");
	Assert.Equal(25, Character.curPower);
	//Health is no boost: one more point at once
	float health = c.healthShow;
	c.SendMessage("itemup", "health");
	play.run("wait 0.1");
	// One health point shows as 0.2; the precision argument absorbs float rounding in the sum.
	Assert.Equal(health + 0.2f, c.healthShow, 3);
	}
	
	[Fact]
	public void experience_past_the_maximum_levels_up()
	{
	Character c = play.level(true, () => { play.save(1, 20); PlayerPrefs.SetInt("experience", 95); });
	play.run("wait 3", "hold Mouse0", "wait 8");
	Assert.Equal(new[] { 2, 200 }, new[] { PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("experienceMax") });
	Assert.Equal(c.experience, PlayerPrefs.GetInt("experience"));
	string screen = play.run("screen");
	Assert.Contains("label UI/Level: Level  2", screen);
	}
	
	[Fact]
	public void each_maximum_adds_the_one_before()
	{
	Character c = play.level();
	play.run("wait 3");
	foreach(int max in new[] { 200, 300, 500, 800 })
	{
		// This pushes experience one past the maximum, so after the level up 1 is left over. Each
		// new maximum is the sum of the two before: 200 + 300 = 500, 300 + 500 = 800.
		c.expup(c.experienceMax - c.experience + 1);
		Assert.Equal(new[] { 1, max }, new[] { c.experience, PlayerPrefs.GetInt("experienceMax") });
	}
	Assert.Equal(5, PlayerPrefs.GetInt("level"));
	Assert.Contains("level up", play.run("screen"));
	}
	
	[Fact]
	public void monsters_hurt_until_the_player_dies()
	{
	Character c = play.level();
	string screen = play.run("wait 14", "screen");
	Assert.Contains("sprite UI/Blood", screen);
	Assert.Contains("hurt", screen);
	screen = play.run("wait 30", "screen");
	Assert.True(Character.died);
	Assert.Contains("sprite UI/Lost", screen);
	Assert.Contains("label Lost/Monsters: Monsters  Killed         :  0", screen);
	Assert.Contains("label Lost/Coins: coins  collected         :  0", screen);
	Assert.Contains("sounds: die", screen.Replace("hurt 1, ", "").Replace("hurt 2, ", "").Replace("hurt 3, ", ""));
	Assert.Equal(0, Time.timeScale);
	}
	
	[Fact]
	public void touches_within_3_seconds_hurt_once()
	{
	Character c = play.level();
	play.run("wait 8.5");
	// By 8.5 seconds two monsters have spawned.
	Transform first = c.spawner.monsters[0], second = c.spawner.monsters[1];
	first.position = second.position = c.transform.position;
	play.run("wait 0.1");
	// Two monsters touching at the same moment take only one hurt.
	Assert.Equal(0.4f, c.healthShow);
	first.position = second.position = far;
	play.run("wait 1");
	first.position = c.transform.position;
	play.run("wait 0.1");
	// One second after the last hurt is still inside the 3 second window.
	Assert.Equal(0.4f, c.healthShow);
	first.position = far;
	play.run("wait 2");
	first.position = c.transform.position;
	play.run("wait 0.1");
	// More than 3 seconds have passed, so this touch hurts again.
	Assert.Equal(0.2f, c.healthShow, 3);
	}
	
	[Fact]
	public void timer_runs_red_then_out()
	{
	Character c = play.level();
	c.spawner.timeLeft = 12;
	string screen = play.run("wait 6.1", "screen");
	// The bracketed colour is the label's tint, red once little time is left.
	Assert.Contains("label UI/Timer: Time:   0:09  [RGBA(1, 0, 0, 1)]", screen);
	screen = play.run("wait 9", "screen");
	Assert.Contains("label UI/Timer: Time:   0:00", screen);
	Assert.Equal("death", c.state);
	Assert.Contains("sprite UI/Lost", play.run("wait 2", "screen"));
	}
	
	[Fact]
	public void killing_all_monsters_wins()
	{
	Character c = play.level(true);
	play.run("wait 3", "hold Mouse0");
	string seen = play.run("wait 20");
	for(int i = 0; i < 15; i++)
	{
		seen += play.run("wait 1", "screen");
		//Time runs out in the win sequence: the level is still won
		if(!c.spawner.menubutton.IsEnabled)
		{
			// Setting the timer near zero once the menu button is off checks that the timer
			// running out cannot turn the win into a loss.
			c.spawner.timeLeft = 1;
		}
	}
	Assert.DoesNotContain("GAME OVER", seen);
	Assert.Contains("label UI/Wave: GREAT JOB!", seen);
	Assert.Contains("win", seen);
	Assert.Contains("sprite UI/Win", seen);
	Assert.Contains("label Win/Monsters: Monsters  Killed         :  5", seen);
	Assert.Contains("label Win/Experience: Experience  Gained      :  " + (50 + 150 * Character.sceneLevel), seen);
	Assert.Equal(0, Time.timeScale);
	Assert.True(PlayerPrefs.GetInt("money") >= 20 + 30 * Character.sceneLevel);
	}
	
	[Fact]
	public void pause_continue_retry_and_home()
	{
	Character c = play.level();
	play.run("wait 3");
	Assert.Contains("sprite UI/Pause", play.run("press Escape", "screen"));
	Assert.Equal(0, Time.timeScale);
	Assert.DoesNotContain("sprite UI/Pause", play.run("press Escape", "screen"));
	Assert.Equal(1, Time.timeScale);
	play.run("press Escape", "click Continue");
	Assert.Equal(1, Time.timeScale);
	int scene = Application.loadedLevel;
	play.run("press Escape", "click Retry", "wait 0.1");
	Assert.Equal(scene, Application.loadedLevel);
	// A destroyed Unity object compares as false, so the retry has replaced the old player.
	Assert.False(c);
	Assert.Contains("label UI/Wave: GEt ready", play.run("screen"));
	play.run("wait 3", "press Escape", "click Home", "wait 0.1");
	Assert.Equal(0, Application.loadedLevel);
	}
	
	[Fact]
	public void monsters_off_screen_get_a_marker()
	{
	Character c = play.level();
	play.run("wait 3.1");
	dfSprite marker = c.spawner.starplaces[0];
	Assert.True(marker.IsVisible);
	Assert.InRange(marker.RelativePosition.x, 0, Screen.width);
	Assert.InRange(marker.RelativePosition.y, -40, Screen.height);
	// Three units from the player puts the monster on screen, where no marker is needed.
	c.spawner.monsters[0].position = c.transform.position + new Vector3(3, 0, 0);
	play.run("wait 0.1");
	Assert.False(marker.IsVisible);
	}
}
