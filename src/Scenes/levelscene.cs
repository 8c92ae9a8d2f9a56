/*
 * Builds one level's objects at run time and wires them together by direct field assignment. A
 * Character and a Spawner share the player object and hold each other. The gun table is built from
 * menuscene.gunNames with per-index speeds and shot counts, and the bullet, drop and monster
 * templates are made once, to be copied later. GUI controls are then created under one UI root and
 * tied to Character and Spawner fields, some through property-name bindings.
 */
using UnityEngine;
using System.Collections.Generic;


	//Scenes 1 to 4: a level. The player, its guns and GUI, the camera, spawn points and the monster with its drops.
//The gun bonus of each level is in Character.
public static class levelscene {

	public static void build()
	{
	// Every control below is parented to this root, and its manager is handed to the Character.
	Transform ui = scene.obj("UI").transform;
	dfGUIManager manager = ui.gameObject.AddComponent<dfGUIManager>();
	
	//The player
	GameObject p = scene.shown("Player");
	p.tag = "Player";
	p.AddComponent<SphereCollider>();
	p.AddComponent<AudioSource>();
	// These names are the only states the Animation holds, so any state the player code indexes
	// must be in this list.
	scene.anim(p, "death", "run", "idle", "stand, attack single shot", "run, attack single shot");
	Character c = p.AddComponent<Character>();
	Spawner s = p.AddComponent<Spawner>();
	c.manager = manager;
	c.spawner = s;
	c.selectedGuns = new List<int>();
	c.click = new AudioClip("click");
	c.losesound = new AudioClip("lose");
	c.levelups = new AudioClip("level up");
	c.dies = new AudioClip("die");
	c.hurts = new[] { new AudioClip("hurt 1"), new AudioClip("hurt 2"), new AudioClip("hurt 3") };
	c.rangeMark = scene.shown("range mark", p.transform).transform;
	
	//The guns: the menu's guns, their pieces shown while chosen
	GameObject muzzle = scene.obj("muzzle", p.transform, 0, 0.6f);
	// One muzzle and one flash serve every gun: each entry's shotPoint and shootEffect point at
	// these same two objects.
	ParticleSystem flash = muzzle.AddComponent<ParticleSystem>();
	// These are read by gun index, so they need as many entries as menuscene.gunNames or the loop
	// throws. For example, index 1, the Shotgun, gets bulletSpeed 25 and 5 shots.
	float[] speeds = { 30, 25, 60, 35 };
	int[] shots = { 1, 5, 1, 1 };
	c.GunProperties = new Character.TileData[menuscene.gunNames.Length];
	for(int i = 0; i < c.GunProperties.Length; i++)
	{
		string gun = menuscene.gunNames[i];
		Transform piece = scene.shown(gun, p.transform, 0.3f, 0.5f).transform;
		// The piece starts hidden, placed at local x 0.3, z 0.5 on the player.
		piece.renderer.enabled = false;
		c.GunProperties[i] = new Character.TileData { gunName = gun, shotPoint = muzzle.transform, pieces = new[] { piece },
			shootEffect = flash, shootSound = new AudioClip(gun + " shot"), reloadSound = new AudioClip("reload"),
			reloadEndSound = new AudioClip("reloaded"), bulletSpeed = speeds[i], shots = shots[i] };
	}
	// Passing false and a radius of 0 gives a template with no renderer and no collider. The
	// bullet template below gets a 0.2 trigger and holds this bang.
	GameObject bang = scene.prefab("bang", "Untagged", 0, false);
	bang.AddComponent<ParticleSystem>();
	GameObject bullet = scene.prefab("bullet", "Untagged", 0.2f);
	bullet.AddComponent<bullet>().bang = bang;
	c.shot = bullet;
	
	//The monster and its drops
	GameObject shine = scene.prefab("coin shine", "Untagged", 0, false);
	shine.AddComponent<coinshine>();
	GameObject coin = scene.prefab("coin", "Untagged", 0.5f);
	coin.AddComponent<cointurn>().coinShine = shine;
	GameObject box = scene.prefab("item box", "Untagged", 0.5f);
	boxturn items = box.AddComponent<boxturn>();
	items.coinShine = shine;
	items.items = new[] { "health", "reload", "firerate", "power", "accuracy", "clipsize", "ammo", "range", "shots", "speed", "experience", "coin" };
	GameObject monster = scene.prefab("monster", "Monster", 0.5f);
	monster m = monster.AddComponent<monster>();
	// The order matters: monster uses index 0 to walk, 1 for the attack blend and its speed of 4,
	// and 2 on death.
	m.animnames = new[] { "walk", "attack", "death" };
	m.coin = coin;
	m.box = box;
	monster.AddComponent<NavMeshAgent>();
	// This must register attack, because monster's Start sets animation[animnames[1]].speed, and a
	// missing state would be null there.
	scene.anim(monster, "walk", "attack", "death");
	s.monster = new[] { monster };
	s.monsters = new List<Transform>();
	// Four spawn points, each 16 units from the origin, one on each side along x and z.
	s.points = new[] { scene.obj("point", null, -16, 0).transform, scene.obj("point", null, 16, 0).transform,
		scene.obj("point", null, 0, 16).transform, scene.obj("point", null, 0, -16).transform };
	s.player = c;
	
	GameObject view = scene.obj("Main Camera", null, 0, -11);
	view.tag = "MainCamera";
	view.AddComponent<Camera>();
	view.transform.rotation = Quaternion.LookRotation(new Vector3(0, -7, 11));
	view.AddComponent<cam>().player = p.transform;
	
	//The GUI
	dfPropertyBinding.Bind(c, "levelname", scene.label("Level", ui), "Text");
	dfPropertyBinding.Bind(c, "moneyname", scene.label("Coins", ui), "Text");
	dfPropertyBinding.Bind(c, "healthShow", scene.ctl<dfSprite>("Health", ui), "FillAmount");
	dfPropertyBinding.Bind(c, "experienceProgress", scene.ctl<dfSprite>("Experience", ui), "FillAmount");
	s.waveText = scene.label("Timer", ui);
	s.enemyText = scene.label("Enemies", ui);
	s.wavestarted = scene.label("Wave", ui, "", false);
	s.wavefinished = scene.label("Finished", ui, "All monsters killed", false);
	s.info = scene.ctl<dfSprite>("Tutorial", ui, false);
	s.info.Click += (control, args) => control.Hide(); //Closed by a click
	c.reloadingtext = scene.label("Ammo", ui);
	c.reloadfillparent = scene.ctl<dfSprite>("Reload", ui, false);
	c.reloadfill = scene.ctl<dfSprite>("Reload bar", c.reloadfillparent.transform);
	c.boost = scene.ctl<dfSprite>("Boost", ui, false);
	c.boosttext = scene.label("Item", ui, "", false);
	c.blood = scene.ctl<dfSprite>("Blood", ui, false);
	c.blooddead = scene.ctl<dfSprite>("Dead", ui, false);
	c.losttext = scene.label("Game over", ui, "GAME OVER", false);
	// 25 hidden 40 by 40 markers are made up front and handed to the Spawner.
	s.starplaces = new dfSprite[25];
	for(int i = 0; i < s.starplaces.Length; i++)
	{
		s.starplaces[i] = scene.ctl<dfSprite>("Marker", ui, false);
		s.starplaces[i].Size = new Vector2(40, 40);
	}
	
	//Pause, win and lost panels
	c.backbutton = s.menubutton = scene.button("Back", ui, c.buttons);
	// This must be set before the buttons below, which are parented to its transform. Continue,
	// Home and Retry all go to the one c.buttons handler.
	c.menus = s.menus = scene.ctl<dfSprite>("Pause", ui, false);
	scene.button("Continue", c.menus.transform, c.buttons);
	scene.button("Home", c.menus.transform, c.buttons);
	scene.button("Retry", c.menus.transform, c.buttons);
	c.win = scene.ctl<dfSprite>("Win", ui, false);
	c.monsterswin = scene.label("Monsters", c.win.transform);
	c.experiencewin = scene.label("Experience", c.win.transform);
	c.coinswin = scene.label("Coins", c.win.transform);
	scene.button("Home", c.win.transform, c.buttons);
	scene.button("Retry", c.win.transform, c.buttons);
	c.lost = scene.ctl<dfSprite>("Lost", ui, false);
	c.monsterslost = scene.label("Monsters", c.lost.transform);
	c.experiencelost = scene.label("Experience", c.lost.transform);
	c.coinslost = scene.label("Coins", c.lost.transform);
	scene.button("Home", c.lost.transform, c.buttons);
	scene.button("Retry", c.lost.transform, c.buttons);
	s.winsound = new AudioClip("win");
	s.ticks = new AudioClip("tick");
	s.tocks = new AudioClip("tock");
	s.exps = s.coins = s.items = new dfLabel[0];
	s.monsterhealths = new List<dfLabel>();
	s.monsterhealthsactive = new List<dfLabel>();
	
	//Touch controls: the joystick moves the player, the fire button shoots
	bool touch = SystemInfo.deviceType == DeviceType.Handheld;
	// Joystick and Fire are built on every device, so their fields are never null, but they start
	// visible only on a handheld.
	c.movebut = scene.ctl<dfButton>("Joystick", ui, touch);
	c.movebut.RelativePosition = new Vector3(40, 450, 0);
	c.movebut.Size = new Vector2(150, 150);
	buttonmove stick = c.movebut.gameObject.AddComponent<buttonmove>();
	c.movebut.MouseDown += stick.OnMouseDown;
	c.movebut.MouseMove += stick.OnMouseMove;
	c.movebut.MouseUp += stick.OnMouseUp;
	// A second MouseUp handler runs after the joystick's own and calls c.touchstop.
	c.movebut.MouseUp += (control, args) => c.touchstop();
	// The joystick's mevent and the fire button's isMouseDown reach Character through bindings,
	// not direct calls.
	dfPropertyBinding.Bind(stick, "mevent", c, "mevent");
	dfButton fire = scene.ctl<dfButton>("Fire", ui, touch);
	buttondown trigger = fire.gameObject.AddComponent<buttondown>();
	fire.MouseDown += trigger.OnMouseDown;
	fire.MouseUp += trigger.OnMouseUp;
	dfPropertyBinding.Bind(trigger, "isMouseDown", c, "shootbutton");
	}
}
