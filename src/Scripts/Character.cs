/*
 * Drives the player character: Start reads saved progress and gun upgrade stats from PlayerPrefs,
 * then each unpaused frame runs firing, movement and gun switching while state is not "death". A
 * findenemy call repeating every 0.1 s caches the nearest monster from the spawner. movement uses
 * that target to turn toward monsters within the current gun's range. Pickups go through itemup,
 * which starts booststarter to set a multiplier to 2, and boosttime then resets every multiplier
 * about eight seconds later; firing, movement and changegun read these multipliers. Monster
 * contacts cost health, and expup, coinup, winning and dying update counters, save progress and
 * drive the dfGUI pause, win and lose panels through Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Holds one of "idle", "running" or "death"; Update and the menu handlers skip gameplay while
    /// it is "death".
    /// </summary>
    [HideInInspector]
    public string state = "idle";
    public int gametype;
    RaycastHit hit;
    Vector3 direction;
	/// <summary>
	/// Static, so one value is shared by the whole class; set false in Start and true on a fatal
	/// hit or in dying.
	/// </summary>
	public static bool died;
	/// <summary>
	/// True during the three-second window after a non-fatal hit, while further monster contacts
	/// are ignored.
	/// </summary>
	private bool hurted;
	[HideInInspector]
	public static float curPower;
	[HideInInspector]
	public static float bulletSpeed;
	
	
	public List<int> selectedGuns;
    [HideInInspector]
    public string moneyname = "fsdfdfgdfgdfgfdh";
    [HideInInspector]
    public string levelname = "fsdfdfgdfgdfgfdh";
    /// <summary>
    /// Health is not loaded from PlayerPrefs, so each scene starts at 3 of 5, and healthShow starts
    /// at 0.6.
    /// </summary>
    private float maxHealth = 5.0f;
    private float health = 3.0f;

    public dfGUIManager manager;

    /// <summary>
    /// Fraction of health left (health / maxHealth), recomputed on every change.
    /// </summary>
    public float healthShow = 1.0f;

    /// <summary>
    /// Starts at 1011 and is replaced in Awake for two specific screen widths.
    /// </summary>
    public float rightplacement = 1011.0f;
    private int money = 200;
    private int level = 1;





    /// <summary>
    /// reloadend and reloadstart keep each reload sound to a single play per reload cycle.
    /// </summary>
    private bool reloadend = false;
    private bool reloadstart = false;
    /// <summary>
    /// Per-scene tallies shown on the win and lose panels; unlike money and experience, they are
    /// not saved.
    /// </summary>
    private int coinsCollected = 0;
    private int enemyKilled = 0;
    private int experienceGained = 0;

    public Transform rangeMark;

    public dfButton backbutton;
    public dfSprite menus;
    public dfSprite blooddead;
    public dfSprite blood;
    public dfSprite boost;
    public dfSprite win;
    public dfSprite lost;
    public dfLabel losttext;
    public dfLabel boosttext;
    public dfLabel reloadingtext;
    public dfSprite reloadfillparent;
    public dfSprite reloadfill;
    public dfLabel monsterslost;
    public dfLabel experiencelost;
    public dfLabel coinslost;
    public dfLabel monsterswin;
    public dfLabel experiencewin;
    public dfLabel coinswin;


    /// <summary>
    /// Unit direction from the move button centre to the touch or pointer position; zero means no
    /// movement input.
    /// </summary>
    private Vector2 touchposing;
    /// <summary>
    /// On desktop, firing sets this from the left mouse button every frame; otherwise it stays at
    /// whatever value is assigned from outside.
    /// </summary>
    public bool shootbutton;

    /// <summary>
    /// One-shot request: changegun clears it at the end of every frame, even when the switch was
    /// refused.
    /// </summary>
    public bool changebutton;


    /// <summary>
    /// firstGun is a 1-based index into GunProperties; secondGun is offset by five, so a secondGun
    /// of 6 selects element 1.
    /// </summary>
    public int firstGun = 1;
	public int secondGun = 2;


    public static Transform player;

    /// <summary>
    /// Static like player, so there is one value for the whole class.
    /// </summary>
    public static float dropChance = 1.0f;

    public int experience = 0;

    public int experienceMax = 100;
    [HideInInspector]
    public float experienceProgress;

    /// <summary>
    /// prev holds the previous experience threshold, which levelup adds to the current one to get
    /// the next threshold; prev2 is scratch space for that swap.
    /// </summary>
    private int prev = 100;
    private int prev2 = 100;
    public AudioClip click;
    public AudioClip losesound;
    public dfMouseEventArgs mevent;






    /// <summary>
    /// Used as radians per second in turning's RotateTowards call.
    /// </summary>
    public float turnSpeed = 10.0f;
    public float speed = 5.0f;
    private float curDistance;
    private float curDist;
    public GameObject shot;
    private bool reloading = false;
    private float v;
    private float h;


    /// <summary>
    /// Counts the post-hit invulnerability window in OnTriggerEnter.
    /// </summary>
    float dyingtimer = 0.0f;

    /// <summary>
    /// timer counts toward the next allowed shot; timer2 counts reload progress while the clip is
    /// empty.
    /// </summary>
    private float timer = 0.0f;

    private float timer2 = 0.0f;

    /// <summary>
    /// Seconds a boost has run; setting it to 8 forces a running boosttime loop to end.
    /// </summary>
    private float boosttimer = 0.0f;

    /// <summary>
    /// Smoothed movement speed that decides between the "running" and "idle" states.
    /// </summary>
    private float velocity = 0.0f;
    /// <summary>
    /// Kept between calls, so FindClosestEnemy returns the last winner; curDist holds that winner's
    /// distance.
    /// </summary>
    private Transform closest;
    private Transform curenemy;
    public static int sceneLevel = 1;
    private Vector3 moveDirection = Vector3.zero;
    public Spawner spawner;
    public AudioClip levelups;
    public AudioClip[] hurts;
    public AudioClip dies;
    public int selectedGun;
    private bool menu;
    public Transform mousepointer;
    public dfButton movebut;
    private Vector2 centerpos;

    /// <summary>
    /// Boost multipliers: 1 normally, 2 while the matching pickup's boost is active.
    /// </summary>
    private int boostreload = 1;
    private int boostfirerate = 1;
    private int boostpower = 1;
    private int boostaccuracy = 1;
    private int boostclipsize = 1;
    private int boostammo = 1;
    private int boostrange = 1;
    private int boostshots = 1;
    private int boostspeed = 1;
    public static int boostexperience = 1;
    public static int boostcoin = 1;



    public TileData[] GunProperties;
    /// <summary>
    /// Per-gun configuration; Start overwrites reload, firerate, power, accuracy, clipSize and
    /// range from PlayerPrefs, but bulletSpeed and shots keep their inspector values.
    /// </summary>
    [System.Serializable]
    public class TileData
    {
		public bool selected;
		public bool startingWith;
		/// <summary>
		/// shotPoint is the spawn position for bullets; pieces are the renderers shown only while
		/// this gun is selected.
		/// </summary>
		public Transform shotPoint;
        public AudioClip shootSound;
        public AudioClip reloadSound;
        public AudioClip reloadEndSound;
		public Transform[] pieces;


        public string gunName = "Gun";
        public float reload = 1.0f;
        public float firerate = 0.5f;
		public float power = 20.0f;
		/// <summary>
		/// Half-width in degrees of the random yaw spread, so a larger value scatters shots more.
		/// </summary>
		public float accuracy = 20.0f;
        public float clipSize = 5.0f;
        public float ammo = 5.0f;
        public float range = 5.0f;
        public float bulletSpeed = 30.0f;
        public int shots = 1;
        public ParticleSystem shootEffect;
    }

    private void Awake()
    {
        // Chooses rightplacement for two exact screen widths; at width 2048 it turns off
        // pixel-perfect mode instead.
        if (Screen.width == 1136)
        {
            rightplacement = 1184.0f;
        }
        else if (Screen.width == 960)
        {
            rightplacement = 1076.0f;
        }
        else if (Screen.width == 2048)
        {
            manager.PixelPerfectMode = false;
        }
              

		

    }


    // Use this for initialization
    void Start()
    {


        // Centre of the move button, which movement uses as the origin for touch directions.
        Vector3 buttoncenter = movebut.RelativePosition + new Vector3(movebut.Width / 2.0f, movebut.Height / 2.0f, 0);

        if (Screen.width == 2048)
        {
            // At width 2048 the GUI coordinates are doubled to reach screen pixels.
            buttoncenter = buttoncenter * 2.0f;
        }

        // The y value is flipped against Screen.height to match the coordinates of
        // mevent.Position.
        centerpos = new Vector2(buttoncenter.x, Screen.height - buttoncenter.y);





        // Any non-handheld device switches to keyboard and mouse control (gametype 1), which hides
        // and locks the cursor and hides the back button.
        if (SystemInfo.deviceType != DeviceType.Handheld)
        {
            gametype = 1;
        }



        if (gametype == 1)
        {
            cursoring(false);
            backbutton.Hide();
        }




        // Start leaves state at "death", so Update skips firing, movement and gun changes until
        // state is set to another value.
        state = "death";


        // Boost multipliers, including the static experience and coin ones, are reset in case a
        // boost was still active when the scene ended.
        boostreload = 1;
        boostfirerate = 1;
        boostpower = 1;
        boostaccuracy = 1;
        boostclipsize = 1;
        boostammo = 1;
        boostrange = 1;
        boostshots = 1;
        boostspeed = 1;
        boostexperience = 1;
        boostcoin = 1;

        died = false;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts at level 0 with no
		// money.
		sceneLevel = PlayerPrefs.GetInt("sceneLevel");
        level = PlayerPrefs.GetInt("level");
        money = PlayerPrefs.GetInt("money");
        experience = PlayerPrefs.GetInt("experience");
        firstGun = PlayerPrefs.GetInt("firstGun");
        secondGun = PlayerPrefs.GetInt("secondGun");
        moneyname = "Coin : " + money;
        levelname = "Level  " + level;

        healthShow = health / maxHealth;
        // The first run seeds the experience curve: the threshold and its predecessor both start
        // at 100.
        if (!PlayerPrefs.HasKey("prevexp"))
        {
            PlayerPrefs.SetInt("prevexp", 100);
            PlayerPrefs.SetInt("experienceMax", 100);

        }
        experienceMax = PlayerPrefs.GetInt("experienceMax");
        experienceProgress = (float)experience / (float)experienceMax;
        prev = PlayerPrefs.GetInt("prevexp");
        // prevexp2 is only written by levelup, so it reads 0 until the first level-up; levelup
        // overwrites prev2 before using it.
        prev2 = PlayerPrefs.GetInt("prevexp2");

        for (int i = 0; i < GunProperties.Length; i++)
        {
            // Each pass of the inner loop loads one of six saved stats for gun i.
            // PlayerPrefs.GetFloat returns 0 for a key that was never saved, so that stat becomes
            // 0.
            for (int i2 = 0; i2 < 6; i2++)
            {
                if (i2 == 0)
                {

                    GunProperties[i].reload = PlayerPrefs.GetFloat("time" + GunProperties[i].gunName + "reload");
                }
                else if (i2 == 1)
                {
                    GunProperties[i].firerate = PlayerPrefs.GetFloat("time" + GunProperties[i].gunName + "firerate");
                }
                else if (i2 == 2)
                {
                    GunProperties[i].power = PlayerPrefs.GetFloat("time" + GunProperties[i].gunName + "power");
                }
                else if (i2 == 3)
                {
                    GunProperties[i].accuracy = PlayerPrefs.GetFloat("time" + GunProperties[i].gunName + "accuracy");
                }
                else if (i2 == 4)
                {
                    GunProperties[i].clipSize = PlayerPrefs.GetFloat("time" + GunProperties[i].gunName + "clipSize");
                    // Each gun starts the scene with a full clip of its loaded size.
                    GunProperties[i].ammo = GunProperties[i].clipSize;
                }
                else if (i2 == 5)
                {
                    GunProperties[i].range = PlayerPrefs.GetFloat("time" + GunProperties[i].gunName + "range");
                }
            }
        }



		player = transform;
		GunProperties[firstGun-1].startingWith = true;
		GunProperties[firstGun-1].selected = true;
		// Marks the two carried guns; the loop below lists their indices in ascending order and
		// picks the starting gun as the active one.
		GunProperties[secondGun-5].selected = true;

		for(int i = 0; i <= GunProperties.Length-1; i++){
			
			if(GunProperties[i].startingWith){
				selectedGun = i;
			}
			if(GunProperties[i].selected){
				selectedGuns.Add(i);
			}
		}
		
		curPower = GunProperties[selectedGun].power;
		
		
		// Scene bonus to damage: for example, gun index 1 with power 20 in loaded level 1 fires at
		// 40. Only Start applies this bonus; changegun, booststarter and boosttime recompute
		// curPower without it.
		if(selectedGun == 1)
		{
			if(Application.loadedLevel == 1)
			{
				curPower = curPower*2;
			}
			if (Application.loadedLevel == 2)
			{
				curPower = curPower*1.5f;
			}
		}
		else if(selectedGun == 3)
		{
			if (Application.loadedLevel == 2)
			{
				curPower = curPower*1.5f;
			}
			if (Application.loadedLevel == 3)
			{
				curPower = curPower*1.5f;
			}
		}
		else if(selectedGun == 2)
		{
			if (Application.loadedLevel == 4)
			{
				curPower = curPower*2;
			}
			if (Application.loadedLevel == 3)
			{
				curPower = curPower*1.5f;
			}
		}


		bulletSpeed = GunProperties[selectedGun].bulletSpeed;
		// The range marker is scaled in x and y to the gun's range.
		rangeMark.localScale = new Vector3(GunProperties[selectedGun].range,GunProperties[selectedGun].range,1);
		reloadingtext.Text = "" + GunProperties[selectedGun].ammo + "  /  " + GunProperties[selectedGun].clipSize;

		// Only the active gun's pieces are made visible.
		for(int i = 0; i <= GunProperties[selectedGun].pieces.Length-1; i++){
			GunProperties[selectedGun].pieces[i].renderer.enabled = true;
		}
		
		animation["death"].speed = 0.8f;
		animation["run"].speed = 1.2f;
		animation["idle"].speed = 1.4f;
		animation["stand, attack single shot"].speed = 4.0f;
		animation["run, attack single shot"].speed = 2.5f;
		
		
		
		// Retargeting runs ten times a second after a one-second delay rather than every frame, so
		// curenemy and curDist can lag by up to 0.1 s.
		InvokeRepeating("findenemy", 1.0f, 0.1f);
		
		
		
		
	}
	
	/// <summary>
	/// Click handler for the dfGUI buttons; it acts on the name of the clicked control.
	/// </summary>
	public void buttons(dfControl control,dfMouseEventArgs args){
		
		string temp = args.Source.name;
		
		audio.PlayOneShot(click);
		if(temp == "Back"){
			
			// Back toggles the pause menu, but it will not open the menu once state is "death".
			if(menu){
				cursoring(false);
				menu = false;
				Time.timeScale = 1;
				menus.Hide();
			}
			else if (state != "death"){
				cursoring(true);
				menu = true;
				menus.Show();
				Time.timeScale = 0;
			}
		}
		else if(temp == "Continue"){
			cursoring(false);
			menu = false;
			menus.Hide();
			Time.timeScale = 1;
		}
		else if(temp == "Home") {
			cursoring(false);
			menus.Hide();

			win.Hide();
			lost.Hide();
			// timeScale is restored before loading, because Unity keeps it across scene loads and
			// the next scene would otherwise start frozen.
			Time.timeScale = 1;
			Application.LoadLevel(0);
		}
		else if(temp == "Retry") {
			cursoring(false);
			menus.Hide();

			win.Hide();
			lost.Hide();
			Time.timeScale = 1;
			// Retry reloads the current scene by name, and that scene runs Start again.
			Application.LoadLevel(Application.loadedLevelName);
		}
		
	}
	
	public void touchstop(){
		
		touchposing = Vector2.zero;
	}

	public void findenemy(){
		// An empty monster list clears the target, so movement stops aiming.
		if ( spawner.monsters.Count != 0)
		{
			
			curenemy = FindClosestEnemy();
		}
		else
		{
			
			curenemy = null;
		}
	}


    // Update is called once per frame
    void Update()
    { 

		// Gameplay runs only at full time scale, so the pause menu (timeScale 0) and the end
		// panels freeze the player. pause() stays outside the check so Escape can still close the
		// menu.
		if (state != "death" && Time.timeScale == 1)
        {
            firing();

            movement();

            changegun();
        }
        pause();

    }

    void pause()
    {
        // Escape toggles the pause menu, except after death.
        if (Input.GetKeyDown(KeyCode.Escape) && state != "death")
        {
            if (menu == true)
            {
                cursoring(false);
                menu = false;
                Time.timeScale = 1;
                menus.Hide();

            }
            else
            {
                cursoring(true);
                menu = true;
                menus.Show();
                Time.timeScale = 0;
            }
        }
    }



	void changegun(){


		if(gametype == 1){
			// On desktop, C or the right mouse button requests a switch; on touch devices,
			// changebutton is set from outside.
			if (Input.GetKeyDown (KeyCode.C) || Input.GetMouseButtonDown (1)) {
				changebutton = true;

			}
		}

		// Switching is blocked during a reload. Each gun keeps its own ammo in GunProperties, so a
		// half-used clip is unchanged when you switch back.
		if (!reloading && changebutton) {
			
			for(int i = 0; i <= GunProperties[selectedGun].pieces.Length-1; i++){
				GunProperties[selectedGun].pieces[i].renderer.enabled = false;
			}

			// Toggles between the two carried guns; this expects selectedGuns to hold two indices.
			if(selectedGun == selectedGuns[0]){
				selectedGun = selectedGuns[1];
			}
			else{
				selectedGun = selectedGuns[0];
			}

			for(int i = 0; i <= GunProperties[selectedGun].pieces.Length-1; i++){
				GunProperties[selectedGun].pieces[i].renderer.enabled = true;
			}

			// Damage, bullet speed, range marker and ammo text are rebuilt for the new gun under
			// the active boosts.
			curPower = GunProperties[selectedGun].power*boostpower;
			bulletSpeed = GunProperties[selectedGun].bulletSpeed;
			rangeMark.localScale = new Vector3(GunProperties[selectedGun].range*boostrange,GunProperties[selectedGun].range*boostrange,1);
			if(boostammo == 1){ 
				reloadingtext.Text = "" + GunProperties[selectedGun].ammo + "  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
			}else{
				reloadingtext.Text = "X  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
			}

		}
			changebutton = false;

	}
		void movement()
    {

        if (gametype == 1)
        {
            v = Input.GetAxis("Vertical");
            h = Input.GetAxis("Horizontal");
        }
        else
        {
            // Touch input comes from mevent, so its normalised offset from the button centre gives
            // full speed in any direction the finger points.
            if (mevent != null)
            {
                touchposing = (mevent.Position - centerpos).normalized;
            }
            else
            {
                touchposing = Vector2.zero;
            }


            v = touchposing.y;
            h = touchposing.x;



        }




        moveDirection = new Vector3(h, 0, v);

        if (moveDirection != Vector3.zero)
        {
            // Accelerates slowly and stops fast. From rest at speed 5, velocity goes 0.25, then
            // 0.49. From 5 it drops to 1.5, 0.45, 0.135 and 0.04, so the state turns idle on the
            // fourth frame.
            velocity = Mathf.Lerp(velocity, speed*boostspeed, 0.05f);
        }
        else
        {
            velocity = Mathf.Lerp(velocity, 0, 0.7f);
        }

		if (velocity > 0.1f) {
						state = "running";
				
						if (!animation.IsPlaying ("run")) {
								animation.CrossFade ("run", 0.02f);
						}

            if (moveDirection != Vector3.zero)
            {
                // A target inside the gun's range (scaled by boostrange) overrides the facing
                // direction, so the player runs one way while facing the monster.
                if (curenemy && curDist < GunProperties[selectedGun].range*boostrange)
                {
                    moveDirection = curenemy.position - transform.position;
                }
                turning();


            }

        

				
		} else {
            state = "idle";
            // Idle is not cross-faded in while the standing shot animation plays, so a shot is not
            // cut off.
            if (!animation.IsPlaying ("stand, attack single shot") && !animation.IsPlaying ("idle")) {
                animation.CrossFade ("idle");

			}

            if (curenemy && curDist < GunProperties[selectedGun].range*boostrange)
            {
                moveDirection = curenemy.position - transform.position;
                turning();
            }


        }
        // Position uses the raw input axes rather than the facing direction, so aiming at a target
        // does not change the path of travel.
        transform.position += new Vector3(h, 0, v) * Time.deltaTime * velocity;
           

    }


    /// <summary>
    /// true shows and unlocks the cursor for menus; false hides it and locks it for play.
    /// </summary>
    void cursoring(bool vals)
    {

        Screen.showCursor =vals;
        Screen.lockCursor = !vals;

    }

	void turning(){


		// Determine which direction to rotate towards
		if(moveDirection == Vector3.zero)
			return;

		// Turns at most turnSpeed * deltaTime radians toward the target in a frame, then the
		// result is flattened to yaw alone so the model stays upright.
		moveDirection = Vector3.RotateTowards(transform.forward, moveDirection, turnSpeed * Time.deltaTime, 180F);
		moveDirection = moveDirection.normalized;
		transform.rotation = Quaternion.LookRotation(moveDirection);
		
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}

    void mouseaim()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit2;

        // The ray is limited to 100 units and to layer 9 through the bit mask 1 << 9.
        if (Physics.Raycast(ray, out hit2, 100, 1 << 9))
        {
            mousepointer.transform.position = hit2.point;


            moveDirection = hit2.point - transform.position;
        }


    }


    void firing()
    {


        if (gametype == 1)
        {
            if (Input.GetMouseButton(0))
            {
                shootbutton = true;
            }
            else
            {
                shootbutton = false;
            }
        }

        // Cooldown: a shot is allowed when timer reaches firerate. With firerate 0.5 and
        // boostfirerate 2, timer grows twice as fast, so the gun fires every 0.25 s.
        timer = timer + Time.deltaTime*boostfirerate;

        // Reload progress runs whenever the clip is empty, whatever the reloading flag says;
        // boostreload 2 halves the wait.
        if (GunProperties[selectedGun].ammo <= 0)
        {

            timer2 = timer2 + Time.deltaTime*boostreload;
            reloadfill.FillAmount = timer2 / GunProperties[selectedGun].reload;
            // The reload-end sound starts 0.2 s before the reload finishes, and the reload sound
            // starts 0.2 s after it begins.
            if (!reloadend && (GunProperties[selectedGun].reload - timer2) < 0.2f)
            {
                audio.PlayOneShot(GunProperties[selectedGun].reloadEndSound);
                reloadend = true;
            }
            if (!reloadstart && timer2 > 0.2f)
            {
                audio.PlayOneShot(GunProperties[selectedGun].reloadSound);
                reloadstart = true;
            }


            if (timer2 >= GunProperties[selectedGun].reload)
            {

                // A reload refills to the boosted capacity, so under a clipsize boost a clip of 5
                // holds 10.
                GunProperties[selectedGun].ammo = GunProperties[selectedGun].clipSize*boostclipsize;
                if (boostammo == 1)
                {
                    reloadingtext.Text = "" + GunProperties[selectedGun].ammo + "  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
                }
                else
                {
                    reloadingtext.Text = "X  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
                }
                reloadfillparent.Hide();
                reloadend = false;
                reloadstart = false;
                reloading = false;
                timer2 = 0.0f;
            }
        }


        if (!reloading && shootbutton && timer >= GunProperties[selectedGun].firerate && GunProperties[selectedGun].ammo > 0)
        {
            // Under the ammo boost, shots use no ammo and the counter shows "X".
            if (boostammo == 1)
            {
                GunProperties[selectedGun].ammo--;

                reloadingtext.Text = "" + GunProperties[selectedGun].ammo + "  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
            }
            else
            {
                reloadingtext.Text = "X  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
            }
            // Clamps ammo to the current capacity, so ammo left over from an expired clipsize
            // boost is cut back on the next shot.
            if (GunProperties[selectedGun].ammo > GunProperties[selectedGun].clipSize*boostclipsize)
            {
                GunProperties[selectedGun].ammo = GunProperties[selectedGun].clipSize*boostclipsize;
            }

            // The shot that empties the clip shows the reload bar and blocks firing and gun
            // switching until firing refills the clip.
            if (GunProperties[selectedGun].ammo == 0)
            {
                reloadfillparent.Show();
                reloadingtext.Text = "reloading";
                reloading = true;

            }

            timer = 0.0f;
            GunProperties[selectedGun].shootEffect.Play();

            // Each shot spawns shots * boostshots bullets, each with its own random yaw within
            // ±accuracy * boostaccuracy degrees.
            for (int i = 0; i < GunProperties[selectedGun].shots*boostshots; i++)
            {



                Instantiate(shot, GunProperties[selectedGun].shotPoint.position, transform.rotation * Quaternion.Euler(new Vector3(0, Random.Range(-GunProperties[selectedGun].accuracy * boostaccuracy, GunProperties[selectedGun].accuracy * boostaccuracy), 0)));
            }

            audio.PlayOneShot(GunProperties[selectedGun].shootSound);

            // The standing attack animation plays only when idle; movement handles running.
            if (state == "idle")
            {
                animation.CrossFade("stand, attack single shot");
            }

        }


    }

    Transform FindClosestEnemy()
    {
        // A linear scan for the smallest distance. Any monster beats the starting Infinity, so a
        // non-empty list always gives a result, and curDist keeps that distance for the range
        // checks.
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;

        foreach (var monsteres in spawner.monsters)
        {
            curDistance = Vector3.Distance(monsteres.transform.position, position);
            if (curDistance < distance)
            {

                closest = monsteres;

                distance = curDistance;
            }

        }
        curDist = distance;


        return closest;

    }





    /// <summary>
    /// Each call counts as one kill and adds vals to the level progress and to the scene total.
    /// </summary>
    public void expup(int vals)
    {
        experience += vals;
        experienceGained += vals;
        enemyKilled++;

        // A level-up needs strictly more than experienceMax, and one call raises the level at most
        // once; any extra experience stays toward the next level.
        if (experience > experienceMax)
        {
            levelup();
        }
        else
        {
            PlayerPrefs.SetInt("experience", experience);
            experienceProgress = (float)experience / (float)experienceMax;
        }

    }


    /// <summary>
    /// Thresholds grow by adding the previous threshold. Starting from 100 and 100, the next
    /// thresholds are 200, 300, 500 and 800. Surplus experience carries over: 130 of 100 leaves 30.
    /// </summary>
    void levelup()
    {
        level++;
        prev2 = experienceMax;
        experience = experience - (experienceMax);
        experienceMax = experienceMax + prev;
        prev = prev2;
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("experience", experience);
        PlayerPrefs.SetInt("experienceMax", experienceMax);
        PlayerPrefs.SetInt("prevexp", prev);
        PlayerPrefs.SetInt("prevexp2", prev2);
        experienceProgress = (float)experience / (float)experienceMax;
        levelname = "Level  " + level;
        audio.PlayOneShot(levelups);
    }

    /// <summary>
    /// Money is saved at once, so coins picked up still count if the scene is left early.
    /// </summary>
    void coinup(int coinplus)
    {
        money = money+coinplus;
        moneyname = "Coin : " + money;
        PlayerPrefs.SetInt("money", money);
        coinsCollected += coinplus;


    }

    void itemup(string item)
    {
        // Setting boosttimer to 8 pushes any running boosttime loop past its limit, so that loop
        // ends and resets all boosts; only one boost stays active.
        boosttimer = 8.0f;
        boost.Hide();
        boosttext.Show();
        boosttext.Text = item;
        boosttext.Opacity = 1.0f;
        StartCoroutine("booststarter", item);

    }


    IEnumerator booststarter(string item)
    {
        // Waits one fixed-update step before applying the pickup.
        yield return new WaitForFixedUpdate();

        if (item == "health")
        {
            // Health restores one point, capped at maxHealth; at full health the pickup has no
            // effect.
            if (health < maxHealth)
            {
                health = health + 1;
                if (health > maxHealth)
                {
                    health = maxHealth;
                }
                healthShow = health / maxHealth;
            }

        }

        else if (item == "reload")
        {

            boostreload = 2;
        }
        else if (item == "firerate")
        {

            boostfirerate = 2;
        }
        else if (item == "power")
        {

            boostpower = 2;
        }
        else if (item == "accuracy")
        {

            boostaccuracy = 2;
        }
        else if (item == "clipsize")
        {

            boostclipsize = 2;
        }
        else if (item == "ammo")
        {

            boostammo = 2;
            reloadingtext.Text = "X  /  " + GunProperties[selectedGun].clipSize*boostclipsize;

        }
        else if (item == "range")
        {

            boostrange = 2;
        }
        else if (item == "shots")
        {

            boostshots = 2;
        }
        else if (item == "speed")
        {

            boostspeed = 2;
        }
        else if (item == "experience")
        {

            boostexperience = 2;
        }
        else if (item == "coin")
        {

            boostcoin = 2;
        }

		// Derived values are recomputed under the new multipliers.
		curPower = GunProperties[selectedGun].power*boostpower;
		rangeMark.localScale = new Vector3(GunProperties[selectedGun].range*boostrange,GunProperties[selectedGun].range*boostrange,1);

        if (boostammo == 1)
        {
            reloadingtext.Text = "" + GunProperties[selectedGun].ammo + "  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
        }
        else
        {
            reloadingtext.Text = "X  /  " + GunProperties[selectedGun].clipSize*boostclipsize;
        }
        // Health pickups start no timer, so a health pickup also ends any boost that was running.
        if (item != "health")
        {
            boosttimer = 0.0f;
            boost.Show();
            StartCoroutine("boosttime");
        }
    }


    IEnumerator boosttime()
    {
        boosttimer = 0.0f;

        // Sums deltaTime once per fixed-update step until it passes 8, then resets every
        // multiplier, including the static experience and coin ones.
        while (boosttimer <= 8.0f)
        {
            boosttimer += Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }

        boostreload = 1;
        boostfirerate = 1;
        boostpower = 1;
        boostaccuracy = 1;
        boostclipsize = 1;
        boostammo = 1;
        boostrange = 1;
        boostshots = 1;
        boostspeed = 1;
        boostexperience = 1;
        boostcoin = 1;
		// The base stats are restored without the scene bonus from Start.
		curPower = GunProperties[selectedGun].power;
		rangeMark.localScale = new Vector3(GunProperties[selectedGun].range,GunProperties[selectedGun].range,1);
        reloadingtext.Text = "" + GunProperties[selectedGun].ammo + "  /  " + GunProperties[selectedGun].clipSize;

    }


    /// <summary>
    /// Called two seconds after a fatal hit; hidelost follows two seconds later.
    /// </summary>
    public void dying()
    {
        audio.PlayOneShot(losesound);
        losttext.Show();
        boost.Hide();
        blooddead.Show();
        collider.enabled = false;
        state = "death";
        died = true;
        Invoke("hidelost", 2.0f);
    }

    public void hidelost()
    {
        losttext.Hide();

        monsterslost.Text = "Monsters  Killed         :  " + enemyKilled;
        experiencelost.Text = "Experience  Gained      :  " + experienceGained;
        coinslost.Text = "coins  collected         :  " + coinsCollected;
        cursoring(true);
        lost.Show();
        // Freezing time stops Update gameplay; only the panel buttons, which reset timeScale,
        // continue.
        Time.timeScale = 0;
    }

    public void winning()
    {
        // Bonus grows with sceneLevel: level 2 gives 300 experience and 60 coins. expup also
        // counts a kill, which the next line removes.
        expup(150*sceneLevel);
        enemyKilled--; //the win bonus is no kill
        coinup(30*sceneLevel);
        // Setting state to "death" stops input and makes Back and Escape ignore the menu while the
        // win panel shows.
        state = "death";


        monsterswin.Text = "Monsters  Killed         :  " + enemyKilled;
        experiencewin.Text = "Experience  Gained      :  " + experienceGained;
        coinswin.Text = "coins  collected         :  " + coinsCollected;
        cursoring(true);
        win.Show();
        Time.timeScale = 0;
    }



    /// <summary>
    /// A coroutine, so the invulnerability window after a hit can wait across frames.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider other)
    {

        if (!hurted)
        {
            if (other.tag == "Monster")
            {
                health = health - 1;
                healthShow = health / maxHealth;
                // From 3 health, the third separate hit is fatal; the 0.1 margin allows for float
                // rounding.
                if (health <= 0.1f)
                {
                    audio.PlayOneShot(dies);
                    // A hit ends any active boost, because boosttime sees boosttimer past its
                    // limit.
                    boosttimer = 8.0f;
                    boost.Hide();
                    blooddead.Show();
                    collider.enabled = false;
                    animation.CrossFade("death");
                    state = "death";
                    died = true;
                    Invoke("dying", 2.0f);
                }
                else
                {
                audio.PlayOneShot(hurts[Random.Range(0, hurts.Length)]);
                    boost.Hide();
                    blood.Show();
                    hurted = true;
                    boosttimer = 8.0f;
                    // A non-fatal hit gives three seconds of invulnerability and +3 speed; both
                    // are undone when the loop ends.
                    speed = speed + 3.0f;
                    dyingtimer = 0.0f;

                    while (dyingtimer < 3.0f)
                    {
                        dyingtimer += Time.deltaTime;
                        yield return new WaitForFixedUpdate();
                    }

                    cursoring(false);
                    hurted = false;
                    speed = speed - 3.0f;
                }
            }
        }
    }
}
