/*
 * Builds the main menu at run time around one Menu component. It sets up player info bindings,
 * eight gun-choice buttons for two slots over four guns, a level picker, and an upgrade shop whose
 * rows come from three tables indexed by gun, then property. Behind it, a menucharacter that has
 * only a sniper and a menuspawn form a shooting range with their own bullet, monster and camera.
 */
using UnityEngine;
using System.Collections.Generic;


	//Scene 0: the main menu, with its shooting range in the background
public static class menuscene {

	/// <summary>
	/// Shared with levelscene, where its length sizes the gun table and each index lines up with
	/// that file's speed and shot arrays.
	/// </summary>
	public static readonly string[] gunNames = { "Pistol", "Shotgun", "Sniper", "Rifle" };
	/// <summary>
	/// The order of these names is the column order of starts and steps. For example, starts[0][2],
	/// 25, is the Pistol's power, and steps[0][2] is 5.
	/// </summary>
	static readonly string[] properties = { "reload", "firerate", "power", "accuracy", "clipSize", "range" };
	//Start value and step of each property of each gun
	static readonly float[][] starts = {
		new[] { 1.5f, 0.5f, 25, 5, 10, 8 }, new[] { 2, 0.9f, 15, 20, 6, 6 },
		new[] { 2.5f, 1.2f, 80, 1, 5, 14 }, new[] { 1.8f, 0.15f, 15, 8, 30, 10 } };
	static readonly float[][] steps = {
		new[] { -0.1f, -0.05f, 5, -0.5f, 2, 0.5f }, new[] { -0.15f, -0.08f, 3, -1, 1, 0.5f },
		new[] { -0.2f, -0.1f, 15, -0.1f, 1, 1 }, new[] { -0.1f, -0.01f, 3, -0.5f, 5, 0.5f } };
	//Prices of the 5 upgrades of a gun
	static readonly int[][] prices = { new[] { 10, 20, 40, 80, 160 }, new[] { 15, 30, 60, 120, 240 },
		new[] { 20, 40, 80, 160, 320 }, new[] { 25, 50, 100, 200, 400 } };

	public static void build()
	{
	GameObject m = new GameObject("Menu");
	m.AddComponent<AudioSource>();
	Menu menu = m.AddComponent<Menu>();
	menu.success = new AudioClip("success");
	menu.fail = new AudioClip("fail");
	menu.click = new AudioClip("click");
	// One handler, shared by every button below, plays the click; it is added next to each
	// button's own action.
	MouseEventHandler click = (control, args) => menu.playclick();
	Transform ui = scene.obj("UI").transform;
	ui.gameObject.AddComponent<dfGUIManager>();
	
	//Player info
	dfPropertyBinding.Bind(menu, "levelname", scene.label("Level", ui), "Text");
	dfPropertyBinding.Bind(menu, "moneyname", scene.label("Coins", ui), "Text");
	menu.expbar = scene.ctl<dfSprite>("Experience", ui);
	
	//Gun choice: the top row is the first gun, the bottom row the second, each with its gun in the background
	Transform choice = scene.ctl<dfSprite>("Guns", ui).transform;
	menu.guns = new GameObject[8];
	menu.gunButtons = new dfButton[8];
	for(int i = 0; i < 8; i++)
	{
		// Slots 0 to 3 are the first gun and 4 to 7 the second. x is 2*(i%4)-3, giving -3, -1, 1,
		// 3, and z is 4 or 2. For example, i = 5 gives second Shotgun at x -1, z 2, with a button
		// named 6.
		menu.guns[i] = scene.shown((i < 4 ? "first " : "second ") + gunNames[i % 4], null, 2 * (i % 4) - 3, i < 4 ? 4 : 2);
		menu.gunButtons[i] = scene.button("" + (i + 1), choice, menu.changegun, click);
	}
	menu.shotgunenable = scene.ctl<dfSprite>("Shotgun open", choice);
	menu.shotgunlocked = scene.label("Shotgun locked", choice, "", false);
	// Indices 1 and 5 are the Shotgun in both slots. The sniper and rifle pairs follow the same
	// rule: 2 and 6, then 3 and 7.
	menu.shotgunbuttons = new[] { menu.gunButtons[1], menu.gunButtons[5] };
	menu.sniperenable = scene.ctl<dfSprite>("Sniper open", choice);
	menu.sniperlocked = scene.label("Sniper locked", choice, "", false);
	menu.sniperbuttons = new[] { menu.gunButtons[2], menu.gunButtons[6] };
	menu.rifleenable = scene.ctl<dfSprite>("Rifle open", choice);
	menu.riflelocked = scene.label("Rifle locked", choice, "", false);
	menu.riflebuttons = new[] { menu.gunButtons[3], menu.gunButtons[7] };
	
	//Level picker
	menu.levelNames = new[] { "Farm", "Forest", "Desert", "City" };
	menu.levelTypes = new[] { "Shotgun power x2", "Shotgun and Rifle power x1.5", "Sniper and Rifle power x1.5", "Sniper power x2" };
	Transform levels = scene.ctl<dfSprite>("Levels", ui).transform;
	menu.Levels = new Menu.TileData3[menu.levelNames.Length];
	for(int j = 0; j < menu.Levels.Length; j++)
	{
		// Every level needs player level 1 here, and its play button is named by its number,
		// counting from 1.
		menu.Levels[j] = new Menu.TileData3 { levelReq = 1, leveldesc = scene.label("Level" + (j + 1), levels),
			playBut = scene.button("" + (j + 1), levels, menu.selectLevel, click) };
	}
	
	//Upgrade shop: a panel for each gun, a row for each property
	menu.Guns = new Menu.TileData[gunNames.Length];
	for(int i = 0; i < menu.Guns.Length; i++)
	{
		Transform panel = scene.ctl<dfSprite>(gunNames[i], ui).transform;
		menu.Guns[i] = new Menu.TileData { gunName = gunNames[i], GunProperties = new Menu.TileData.TileData2[properties.Length] };
		for(int j = 0; j < properties.Length; j++)
		{
			// price takes the gun's whole row of five, the same array for all six properties, so
			// every Shotgun row gets 15, 30, 60, 120, 240. The plus button is named gun,property,
			// so 1,2 is the Shotgun's power.
			menu.Guns[i].GunProperties[j] = new Menu.TileData.TileData2 { propertyName = properties[j], price = prices[i],
				time = starts[i][j], decrease = steps[i][j], amount = scene.ctl<dfSprite>(properties[j], panel),
				costLabel = scene.label(properties[j] + " cost", panel), curLabel = scene.label(properties[j] + " cur", panel),
				nextLabel = scene.label(properties[j] + " next", panel), plusBut = scene.button(i + "," + j, panel, menu.buttonfunction, click) };
		}
	}
	
	//The shooting range: the character with its sniper shoots the monsters that walk at it
	GameObject hero = scene.shown("menu character");
	hero.AddComponent<AudioSource>();
	scene.anim(hero, "death", "run", "idle", "stand, attack single shot", "run, attack single shot");
	menucharacter player = hero.AddComponent<menucharacter>();
	menuspawn spawn = hero.AddComponent<menuspawn>();
	GameObject muzzle = scene.obj("menu muzzle", hero.transform, 0, 0.6f);
	player.hurts = new AudioClip[0];
	player.selectedGuns = new List<int>();
	player.spawner = spawn;
	// Entries sit by gun index, so the Sniper is at 2 as in gunNames. The first two are empty with
	// no pieces, and only the Sniper has a shot point, sound and stats.
	player.GunProperties = new[] {
		new menucharacter.TileData { pieces = new Transform[0] }, new menucharacter.TileData { pieces = new Transform[0] },
		new menucharacter.TileData { gunName = "Sniper", shotPoint = muzzle.transform, shootSound = new AudioClip("sniper shot"),
			pieces = new[] { scene.shown("menu sniper", hero.transform, 0.3f, 0.5f).transform }, shootEffect = muzzle.AddComponent<ParticleSystem>(),
			firerate = 1, power = 50, accuracy = 2, range = 12, bulletSpeed = 40 } };
	// The sniper piece starts hidden, like the level's gun pieces.
	player.GunProperties[2].pieces[0].renderer.enabled = false;
	
	GameObject bang = scene.prefab("bang", "Untagged", 0, false);
	bang.AddComponent<ParticleSystem>();
	GameObject bullet = scene.prefab("menu bullet", "Untagged", 0.2f);
	bullet.AddComponent<menubullet>().bang = bang;
	player.shot = bullet;
	
	GameObject monster = scene.prefab("menu monster", "Monster", 0.5f);
	monster.AddComponent<menumonster>().animnames = new[] { "walk", "attack", "death" };
	monster.AddComponent<NavMeshAgent>();
	scene.anim(monster, "walk", "attack", "death");
	spawn.player = player;
	spawn.monster = new[] { monster };
	spawn.monsters = new List<Transform>();
	// Three spawn points, all at z 10 or more, ahead of the menu character at the origin.
	spawn.points = new[] { scene.obj("point", null, -15, 10).transform, scene.obj("point", null, 15, 10).transform, scene.obj("point", null, 0, 15).transform };
	
	GameObject view = scene.obj("menucam");
	view.tag = "MainCamera";
	view.AddComponent<Camera>();
	view.transform.rotation = Quaternion.LookRotation(new Vector3(0, -7, 11));
	view.AddComponent<menucam>().player = hero.transform;
	}
}
