/*
 * Settings fixes the physics step and names the layers. Load then builds the scene so that each
 * piece exists before it is handed on: the floor's graph goes to Environment and the boss, the
 * camera to ActionEngine and the cut-scenes, and the one hit effect to both heroes and the robot.
 * The robot prefab feeds both the spawn points and the placed potion. Small builders give each
 * kind of object fixed defaults, which callers then override. ThrowClip moves the thrower's dummy
 * by hand every frame.
 */
using System.Collections.Generic;
using com.branevia.math;
using UnityEngine;
using static Build;

/// <summary>
/// Scene 0, the arena, built in code as the engine would load it: the managers, the GUI and its
/// art, the floor and its navigation areas, the cameras, both heroes, the levels and spawn points,
/// the enemy prefabs and the 3D buttons, with the inspector values their scripts read.
/// </summary>
static partial class Arena
{
	/// <summary>
	/// These are layer indices. Masks are built as 1 &lt;&lt; layer, so NavLayer gives 256 and
	/// ObstacleLayer gives 1024, and Settings names each index.
	/// </summary>
	public const int NavLayer = 8;
	public const int StageLayer = 9;
	public const int ObstacleLayer = 10;

	/// <summary>
	/// GUIManager.textures receives these in this order, so a name's index here is its texture's
	/// index there, and reordering the list changes which texture sits at each index.
	/// </summary>
	public static readonly string[] Textures =
	{
		"alpha", "aqualad_face", "aqualad_face_small", "aqualad_sc", "background_menu_YJ", "barra_fundo", "barra_preenchimento",
		"blackdot", "botao_back_none", "botao_back_over", "botao_combos_none", "botao_combos_over", "botao_controls_none",
		"botao_controls_over", "botao_next0_none", "botao_next0_over", "botao_nextHist_none", "botao_nextHist_over",
		"botao_playInit_none", "botao_playInit_over", "botao_play_none", "botao_play_over", "botao_playagain_none",
		"botao_playagain_over", "botao_seta_none", "botao_seta_over", "c", "character_selec", "circulo_maior", "circulo_menor",
		"close1_none", "close1_over", "combo_unlocked", "coming_soon", "conteudo", "disable_combos_botoes", "fundo_box",
		"fundo_combos_botoes", "fundo_combos_listras", "fundo_face", "fundo_hits", "fundo_lifebar", "glow_capsules",
		"glow_hologram", "help_none", "help_over", "hexagonos_grupo1", "hexagonos_grupo2", "hexagonos_grupo3", "instructions_img",
		"instructions_title", "janela_dinamica_background", "janela_dinamica_background_tras", "janela_dinamica_bt_instructions",
		"janela_dinamica_bt_instructions_over", "janela_dinamica_bt_moves_list", "janela_dinamica_bt_moves_list_over",
		"janela_dinamica_button_down_normal", "janela_dinamica_button_down_over", "janela_dinamica_button_fechar_normal",
		"janela_dinamica_button_fechar_over", "janela_dinamica_button_up_normal", "janela_dinamica_button_up_over",
		"janela_dinamica_circle", "janela_dinamica_circle_brilho_luz", "janela_dinamica_circle_glow", "janela_dinamica_janela_direita",
		"janela_dinamica_janela_esquerda", "janela_dinamica_slider", "leveluo_texto", "levelup_seta", "lifebar", "lista_combos",
		"lista_combos_inativo", "mascara_aqualad", "mascara_superboy", "maximize_none", "maximize_over", "mission_complete",
		"newcombo_texto", "newcombo_texto_4", "painel_fundo", "slider_bullet", "slider_bullet_none", "slider_linha",
		"slider_linha_collider", "slider_seta_down_none", "slider_seta_down_over", "slider_seta_up_none", "slider_seta_up_over",
		"sound_off_none", "sound_off_over", "sound_on_none", "sound_on_over", "specialbar", "specialready", "star_color", "star_none",
		"story_players", "superboy_face", "superboy_face_small", "superboy_sc", "superlative_all_right", "superlative_awesome",
		"superlative_good", "superlative_nice", "superlative_perfect", "tela_inicial", "tela_story_background",
		"text_aggregor_was_defeated", "text_but_he_will_come_back", "text_defeat_agreggor", "text_get_ready", "window_fundo",
		"window_fundo_fim_jogo", "x", "z",
		"combo01", "combo02", "combo03", "combo04", "combo05", "combo06", "combo07", "combo08", "combo09", "combo10", "combo11",
		"combo12", "combo13"
	};

	/// <summary>
	/// Each name becomes one Font, in this order, in GUIManager.fonts.
	/// </summary>
	public static readonly string[] Fonts =
	{
		"AlwynBold_11", "AlwynBold_14", "AlwynBold_16", "AlwynBold_17", "AlwynBold_21", "AlwynBold_26", "AlwynBold_29",
		"AlwynBold_30", "AlwynBold_36", "AlwynMOb_12", "AlwynMOb_22", "AlwynRegular_20", "DieppeBold Oblique_13",
		"DieppeBold Oblique_20"
	};

	/// <summary>
	/// The expressions the screens ask DictionaryHelper for, each a plain word.
	/// </summary>
	static readonly string[,] Expressions =
	{
		{ "level", "level" }, { "controls", "controls" }, { "identity", "identity" }, { "age", "age" }, { "notes", "notes" },
		{ "superboyDesc", "strong" }, { "aqualadDesc", "swift" }, { "available", "available" }, { "availAt", "level" },
		{ "strike", "strike" }, { "stomp", "stomp" }, { "steel", "steel" }, { "punch", "punch" }, { "shockwave", "shockwave" },
		{ "livingWeapon", "weapon" }, { "tsunami", "tsunami" }, { "blowfish", "blowfish" }, { "eelShock", "shock" },
		{ "slam", "slam" }, { "torture", "torture" }, { "mace", "mace" }
	};

	/// <summary>
	/// The project's settings: its layers, and a fixed step of one frame, so that rigid bodies move
	/// on every frame (the boss's charge stops when a frame finds it unmoved).
	/// </summary>
	public static void Settings()
	{
		// Sixty fixed steps a second, one for each frame at 60 frames a second.
		Time.fixedDeltaTime = 1f / 60f;
		Engine.layerNames[NavLayer] = "nav";
		Engine.layerNames[StageLayer] = "stage_colider";
		Engine.layerNames[ObstacleLayer] = "obstacle";
	}

	public static void Load()
	{
		Obj("FrameworkManager").Add<FrameworkManager>();

		DictionaryHelper dictionary = Obj("DictionaryHelper").Add<DictionaryHelper>();
		// There is one Expression per row of Expressions: column 0 is the identifier and column 1
		// the expression, and GetLength(0) counts the 21 rows.
		dictionary.expressions = new DictionaryHelper.Expression[Expressions.GetLength(0)];
		for (int i = 0; i < Expressions.GetLength(0); i++)
			dictionary.expressions[i] = new DictionaryHelper.Expression { identifier = Expressions[i, 0], expression = Expressions[i, 1] };

		GameObject gui = Obj("GUI");
		GUIManager guiManager = gui.Add<GUIManager>();
		guiManager.textures = new Texture2D[Textures.Length];
		for (int i = 0; i < Textures.Length; i++)
			guiManager.textures[i] = Texture(Textures[i]);
		guiManager.fonts = new Font[Fonts.Length];
		for (int i = 0; i < Fonts.Length; i++)
			guiManager.fonts[i] = new Font(Fonts[i]);
		guiManager.updateGui = true;
		GUIUpdate guiUpdate = gui.Add<GUIUpdate>();
		// There is one MenuAudioGroup per MenuAudios value, in enum order. Each clip's name is
		// "menu_" followed by the value's name, so CLICK loads "menu_CLICK".
		MenuAudios[] menuAudios = (MenuAudios[])System.Enum.GetValues(typeof(MenuAudios));
		guiUpdate.audios = new MenuAudioGroup[menuAudios.Length];
		for (int i = 0; i < menuAudios.Length; i++)
			guiUpdate.audios[i] = new MenuAudioGroup { type = menuAudios[i], clip = Sound("menu_" + menuAudios[i]) };

		// The floor is built first, because its graph is given to Environment here and to the boss
		// further down.
		NavGraph graph = Floor();
		Environment environment = Obj("Environment").Add<Environment>();
		// The mask holds layer 8 alone (1 << 8 = 256), so only objects on the nav layer match it.
		environment.navAreaCheckMask = 1 << NavLayer;
		environment.currentStageGraph = graph;

		// The camera is placed at (0, 12, -17) and pitched downward by the 40-degree turn about x.
		GameObject cameraObject = Obj("gamePlayCamera", null, 0f, 12f, -17f);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.rotation = Quaternion.Euler(new Vector3(40f, 0f, 0f));
		cameraObject.Add<Camera>().orthographicSize = 25f;
		ArenaCamera arenaCamera = cameraObject.Add<ArenaCamera>();
		arenaCamera.follow = true;
		arenaCamera.space = Space.World;
		arenaCamera.smooth = 3f;
		arenaCamera.offSet = new Vector3(0f, 12f, -12f);
		arenaCamera.lookAt = true;
		arenaCamera.lookSmooth = 5f;
		// The glow starts switched off, and this one component is passed to both heroes' specials.
		GlowEffect glow = cameraObject.Add<GlowEffect>();
		glow.enabled = false;

		GameObject track = Obj("gamePlayTrack");
		AudioSource music = track.Audio("music_gameplay");
		music.loop = true;
		// The gameplay track loops and starts silent, at volume 0.
		music.volume = 0f;
		track.Add<SoundNode>();

		GameObject engineObject = Obj("ActionEngine");
		ActionEngine actionEngine = engineObject.Add<ActionEngine>();
		PowerUpManager powerUps = engineObject.Add<PowerUpManager>();
		powerUps.audioPowerUp = engineObject.Audio("powerup");
		// INTRO is the state that shows the menu, so the game opens on it.
		actionEngine.gameState = GameStates.INTRO;
		actionEngine.gamePlayCamera = arenaCamera;
		actionEngine.gamePlayTrack = track.GetComponent<SoundNode>();
		actionEngine.environment = environment;
		actionEngine.comboManager = Obj("ComboManager").Add<ComboManager>();
		actionEngine.trilhaMenu = Sound("music_menu");
		actionEngine.trilhaGamePlay = Sound("music_gameplay");
		actionEngine.trilhaGameOver = Sound("music_gameover");
		actionEngine.trilhaChefao = Sound("music_boss");
		actionEngine.renderFaixaAqualad = Obj("FaixaAqualad").Add<Renderer>();

		// One hit effect serves the heroes' attacks, their fireballs, the robot's potion and the
		// other effects, so it is made before any of them; its point light is timed at 0.3 s.
		GameObject hitEffect = Effect("HitEffect", 0.5f);
		AutoDestroy flash = hitEffect.GetComponent<AutoDestroy>();
		flash.pointLight = hitEffect.Add<Light>();
		flash.timeLight = 0.3f;
		// heroes[0] is Superboy and heroes[1] is Aqualad, matching HeroChoosed's 0 and 1. The bool
		// picks Aqualad's fire attack, special and hand position.
		actionEngine.heroes = new[] { Hero("HeroSuperBoy", false, glow, hitEffect), Hero("HeroAqualad", true, glow, hitEffect) };

		GameObject robot = Robot(hitEffect);
		// This array is indexed by EnemyType: ROBOT1, then TROLL, then AGREGOR, whose slot is null
		// because the boss is built separately by Boss. All three spawn points share this one
		// array.
		GameObject[] prefabs = { robot, Troll(), null };
		LevelManager levelManager = Obj("LevelManager").Add<LevelManager>();
		// The points stand at (-10, 10), (10, 10) and (-10, -10), and each one faces the centre.
		levelManager.spawnPoints = new[] { SpawnPoint(-10f, 10f, prefabs), SpawnPoint(10f, 10f, prefabs), SpawnPoint(-10f, -10f, prefabs) };
		Doors bossDoor = BossDoor();
		Agregor boss = Boss(arenaCamera.GetComponent<Camera>(), bossDoor, graph);
		actionEngine.blockbuster = boss;
		actionEngine.bossArrivePositions = new[] { Obj("BossArrive0", null, -5f, 0f, 5f).transform, Obj("BossArrive1", null, 5f, 0f, 5f).transform };
		// Level1 and Level2 are both given this same value: two robots.
		EnemiesToSpawn robots = new EnemiesToSpawn { type = EnemyType.ROBOT1, number = 2 };
		levelManager.levels = new[]
		{
			Level(levelManager, "Level1", 3, robots),
			Level(levelManager, "Level2", 3, robots),
			Level(levelManager, "Level3", 3, new EnemiesToSpawn { type = EnemyType.TROLL, number = 1 }, new EnemiesToSpawn { type = EnemyType.ROBOT1, number = 1 }),
			Level(levelManager, "Level4", 1000, new EnemiesToSpawn { type = EnemyType.ROBOT1, number = 3 })
		};
		// Indexes 1 and 3 are Level2 and Level4, so the laboratory cut-scene belongs to the second
		// level and the boss's to the fourth. Reordering the levels moves these cut-scenes with
		// them.
		levelManager.levels[1].cutSceneLaboratory = Laboratory(arenaCamera.GetComponent<Camera>());
		levelManager.levels[3].cutSceneChefao = BossCutScene(arenaCamera.GetComponent<Camera>(), bossDoor, boss);
		Entrance(arenaCamera.GetComponent<Camera>(), actionEngine.heroes[0]);

		// The placed potion reuses the robot's life-potion prefab, read through
		// Robot1.lifePowerUp, so Robot must run before this line. The potion sits at (-12, 0, -12)
		// with timeToCreate set to 10.
		PowerUp potion = new PowerUp { powerUpPrefab = robot.GetComponent<Robot1>().lifePowerUp.GetComponent<LifePowerUp>(), location = Obj("PotionPlace", null, -12f, 0f, -12f).transform, timeToCreate = 10f };
		powerUps.powerUps = new[] { potion };

		Effects(arenaCamera, hitEffect);
		Buttons3D();
	}

	/// <summary>
	/// A 30 by 30 floor of nine navigation areas, each 10 by 10 and joined to its neighbours, walled
	/// in by obstacles.
	/// </summary>
	static NavGraph Floor()
	{
		GameObject graphObject = Obj("NavGraph");
		NavGraph graph = graphObject.Add<NavGraph>();
		// Area i, j sits at x = -10 + 10i and z = -10 + 10j. With i and j running from 0 to 2, the
		// centres fall at -10, 0 and 10, and the 10-wide boxes cover -15 to 15 on both axes.
		NavArea[,] areas = new NavArea[3, 3];
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < 3; j++)
			{
				GameObject area = Obj("Area" + i + j, graphObject, -10f + 10f * i, 0f, -10f + 10f * j);
				area.layer = NavLayer;
				// Each box is 1 unit high and centred half a unit down, so its top lies at y = 0.
				area.Box(10f, 1f, 10f).center = new Vector3(0f, -0.5f, 0f);
				areas[i, j] = area.Add<NavArea>();
			}
		// This second pass runs once all nine areas exist. Each area links to its neighbours along
		// x and z, with no diagonals, so a corner such as [0, 0] gets two links ([1, 0] and [0,
		// 1]), an edge area gets three and the centre gets four.
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < 3; j++)
			{
				List<NavArea> connections = new List<NavArea>();
				if (i > 0) connections.Add(areas[i - 1, j]);
				if (i < 2) connections.Add(areas[i + 1, j]);
				if (j > 0) connections.Add(areas[i, j - 1]);
				if (j < 2) connections.Add(areas[i, j + 1]);
				areas[i, j].connections = connections;
			}
		// The corridor spans x 5 to 11 and z -26 to -15, just south of area [2, 0], which covers x
		// 5 to 15 and z -15 to -5.
		GameObject corridor = Obj("Corridor", graphObject, 8f, 0f, -20.5f);
		corridor.layer = NavLayer;
		corridor.Box(6f, 1f, 11f).center = new Vector3(0f, -0.5f, 0f);
		NavArea corridorArea = corridor.Add<NavArea>();
		corridorArea.connections = new List<NavArea> { areas[2, 0] };
		// Area [2, 0]'s list was already built in the loop above, so the link back to the corridor
		// is added here to make the pair two-way.
		areas[2, 0].connections.Add(corridorArea);
		// The south wall leaves a gap for the boss's door, into a walled corridor that the boss's
		// cut-scene walks it out of along +z.
		float[,] walls = { { -15.5f, 0f, 1f, 32f }, { 15.5f, 0f, 1f, 32f }, { 0f, 15.5f, 32f, 1f }, { -5f, -15.5f, 22f, 1f }, { 13f, -15.5f, 6f, 1f },
			{ 4.5f, -21f, 1f, 10f }, { 11.5f, -21f, 1f, 10f }, { 8f, -26.5f, 8f, 1f } };
		// Each row holds x, z, the width along x and the depth along z. The south wall comes in
		// two pieces, covering x -16 to 6 and x 10 to 16, which leaves a gap from 6 to 10. The
		// corridor walls at x 4.5 and 11.5 enclose x 5 to 11, the corridor area's width.
		for (int i = 0; i < walls.GetLength(0); i++)
		{
			// Each wall is centred at y = 2 with a height of 4, so it spans y 0 to 4.
			GameObject wall = Obj("Wall" + i, null, walls[i, 0], 2f, walls[i, 1]);
			wall.layer = ObstacleLayer;
			wall.Box(walls[i, 2], 4f, walls[i, 3]);
		}
		return graph;
	}

	/// <summary>
	/// A spawn point with its door, which opens while something stands in it.
	/// </summary>
	static EnemySpawnPoint SpawnPoint(float p_x, float p_z, GameObject[] p_prefabs)
	{
		GameObject point = Obj("EnemySpawnPoint", null, p_x, 0f, p_z);
		// LookRotation toward (-x, 0, -z) turns the point to face the origin; for example, (-10,
		// 10) looks along (10, 0, -10).
		point.transform.rotation = Quaternion.LookRotation(new Vector3(-p_x, 0f, -p_z));
		EnemySpawnPoint spawn = point.Add<EnemySpawnPoint>();
		spawn.prefabs = p_prefabs;
		spawn.spawnRate = 3f;
		// The door's name comes from the signs of x and z: (-10, -10) gives SpawnDoorWestSouth and
		// (10, 10) gives SpawnDoorEastNorth.
		GameObject gate = Obj("SpawnDoor" + (p_x < 0f ? "West" : "East") + (p_z < 0f ? "South" : "North"), null, p_x, 0f, p_z);
		// The box is 3 units on each side and lifted by 1.5, so it spans y 0 to 3.
		gate.Box(3f, 3f, 3f, true).center = new Vector3(0f, 1.5f, 0f);
		// The leaves close at x ±1 and open to ±2.
		gate.Add<DoorsEnemys>().door = Door(gate, 1f, 1f);
		return spawn;
	}

	/// <summary>
	/// A door of two leaves that slide apart by p_open along x.
	/// </summary>
	static T Door<T>(GameObject p_object, float p_close, float p_open, float p_duration = 1f) where T : Doors
	{
		T door = p_object.Add<T>();
		door.duration = p_duration;
		// Leaf A closes at -p_close and opens to -p_close - p_open, and leaf B mirrors it on +x;
		// both sit 2 units up. With 1 and 1, leaf A moves from -1 to -2 and leaf B from 1 to 2.
		door.doorA = new DoorData { transform = Obj("LeafA", p_object, -p_close, 2f, 0f).transform, closePosition = new Vector3(-p_close, 2f, 0f), openPosition = new Vector3(-p_close - p_open, 2f, 0f) };
		door.doorB = new DoorData { transform = Obj("LeafB", p_object, p_close, 2f, 0f).transform, closePosition = new Vector3(p_close, 2f, 0f), openPosition = new Vector3(p_close + p_open, 2f, 0f) };
		return door;
	}

	/// <summary>
	/// Spawn gates use this plain Doors form, which takes the default duration of 1 s.
	/// </summary>
	static Doors Door(GameObject p_object, float p_close, float p_open) { return Door<Doors>(p_object, p_close, p_open); }

	static Level Level(LevelManager p_manager, string p_name, int p_kills, params EnemiesToSpawn[] p_enemies)
	{
		Level level = Obj(p_name, p_manager.gameObject).Add<Level>();
		level.enemiesToKill = p_kills;
		level.enemiesToSpawn = p_enemies;
		return level;
	}

	static T Behavior<T>(GameObject p_parent, string p_name, string p_clip) where T : CharacterBehavior
	{
		// Each behaviour gets its own child object, named p_name, and its clip is found by p_clip.
		T behavior = Obj(p_name, p_parent).AddOff<T>();
		behavior.animationClip = Clip(p_clip);
		return behavior;
	}

	static HeroAttack Attack<T>(GameObject p_parent, string p_clip, Animation p_animation, HeroHitBox p_box, GameObject p_effect) where T : HeroAttack
	{
		// The child is named after the clip, so each attack's object and its clip share a name,
		// such as "punch".
		HeroAttack attack = Behavior<T>(p_parent, p_clip, p_clip);
		attack.referenceAnimation = p_animation;
		// These are the defaults for every hero attack: a hit window from frame 12 to 36, power
		// 0.35, and a camera shake of 0.3 repeated four times. Callers override them, as the
		// special does below.
		attack.startHitFrame = 12;
		attack.endHitFrame = 36;
		attack.power = 0.35f;
		attack.hitBoxes = new[] { p_box };
		attack.hitEffect = p_effect;
		attack.shakeCamera = true;
		attack.shakeAmount = 0.3f;
		attack.shakeTimes = 4;
		attack.positionShake = 0.05f;
		return attack;
	}

	static AttackNode Node(Buttons p_button, HeroAttack p_attack)
	{
		// Every node built here is BUFFERED from the HIT state, so a chained move waits for the
		// end of the current hit window before it starts.
		return new AttackNode { button = p_button, attack = p_attack, type = CancelationType.BUFFERED, state = HeroAttackState.HIT };
	}

	/// <summary>
	/// A hero: the character controller and Hero, its model, the state machine's behaviours under
	/// "Behaviors", and its attacks, combos, hit boxes, fire attack and special.
	/// </summary>
	static GameObject Hero(string p_name, bool p_aqualad, GlowEffect p_glow, GameObject p_effect)
	{
		// Both heroes start at (0, 0, -5).
		GameObject heroObject = Obj(p_name, null, 0f, 0f, -5f);
		heroObject.tag = "Player";
		CharacterController controller = heroObject.Add<CharacterController>();
		// A centre 1 unit up and a height of 2 place the capsule from y 0 to 2. The radius of 0.4
		// and height of 2 are repeated on Hero.
		controller.center = new Vector3(0f, 1f, 0f);
		controller.radius = 0.4f;
		controller.height = 2f;
		heroObject.Audio("attack");
		Hero hero = heroObject.Add<Hero>();
		hero.gravity = -20f;
		hero.jumpPower = 2f;
		hero.height = 2f;
		hero.radius = 0.4f;
		hero._energy = 1f;
		hero.scorePerLevel = new[] { 50, 150, 300 };
		hero.attackSounds = new[] { Sound("attack") };

		GameObject model = Obj("Model", heroObject);
		Animation animation = model.Add<Animation>();
		model.Add<Renderer>();
		hero.model = model;
		hero.targetCamera = Obj("CameraTarget", heroObject, 0f, 1f, 0f).transform;
		hero.accelerationReferences = Obj("AccelerationReferences", heroObject);
		Obj("Hero", heroObject).Sphere(0.5f, true, 1f);
		// The shadow's mask is the nav layer, 1 << 8.
		Obj("Shadow", heroObject).Add<BlobShadow>().layer = 1 << NavLayer;
		// Aqualad's fireball flies from the hand, so it is held clear of his own colliders.
		GameObject hand = Obj("Hand", heroObject, 0.4f, 1.2f, p_aqualad ? 1.2f : 0.6f);

		// Each state behaviour receives its HeroAction. The evade runs at speed 12, twice the
		// run's 6.
		GameObject behaviors = Obj("Behaviors", heroObject);
		Behavior<HeroIdle>(behaviors, "Idle", "idle").action = HeroAction.IDLE;
		HeroRun run = Behavior<HeroRun>(behaviors, "Run", "run");
		run.action = HeroAction.RUN;
		run.speed = 6f;
		run.gameObject.Audio("steps");
		HeroEvade evade = Behavior<HeroEvade>(behaviors, "Evade", "evade");
		evade.action = HeroAction.EVADE;
		evade.speed = 12f;
		evade.referenceAnimation = animation;
		evade.gameObject.Audio("evade");
		Behavior<HeroHit>(behaviors, "Hit", "hit").action = HeroAction.HIT;
		HeroHitCharger hitCharger = Behavior<HeroHitCharger>(behaviors, "HitCharger", "hit_charger");
		hitCharger.action = HeroAction.HIT_CHARGER;
		hitCharger.timeToDisableFumaca = 1f;
		hitCharger.fumacaPe = new[] { Obj("SmokeLeft", heroObject), Obj("SmokeRight", heroObject) };
		// Both smoke emitters start with emit switched off.
		foreach (GameObject smoke in hitCharger.fumacaPe)
			smoke.Add<ParticleEmitter>().emit = false;
		Behavior<HeroDead>(behaviors, "Dead", "dead").action = HeroAction.DEAD;

		// The fist's sphere sits 1 unit up and 0.9 ahead, with a radius of 0.9. The special's
		// blast is centred 1 unit up on the hero itself, with a radius of 4.
		HeroHitBox fist = HitBox<HeroHitBox>("Fist", heroObject, 1f, 0.9f, 0.9f);
		fist.trail = fist.gameObject.Add<Trail>();
		HeroHitBox blast = HitBox<HeroHitBox>("SpecialBlast", heroObject, 1f, 0f, 4f);

		GameObject attacks = Obj("Attacks", heroObject);
		HeroAttack punch = Attack<HeroAttack>(attacks, "punch", animation, fist, p_effect);
		HeroAttack punch2 = Attack<HeroAttack>(attacks, "punch2", animation, fist, p_effect);
		// Pressing ATTACK_1 during punch chains into punch2, which has no exit moves of its own.
		punch.exitMoves = new[] { Node(Buttons.ATTACK_1, punch2) };
		// The effect appears at frame 15, inside the 12 to 36 hit window, 1 unit up and 1 ahead,
		// as a child of the hero.
		punch.visualEffects = new[] { new VisualEffect { frame = 15, effect = p_effect, offSet = new Vector3(0f, 1f, 1f), child = true } };

		// Attack returns HeroAttack, so the result is cast back to the subtype; the fire attacks
		// below do the same.
		HeroWeaponAttack weapon = (HeroWeaponAttack)Attack<HeroWeaponAttack>(attacks, "weapon", animation, fist, p_effect);
		GameObject weaponModel = Obj("Weapon", heroObject, 0f, 1f, 0.8f);
		// The weapon's renderer starts disabled. frameToShowWeapon (6) and timeToHideWeapon (0.4
		// s) control when it shows and hides.
		weaponModel.Add<Renderer>().enabled = false;
		weapon.animationWeapon = weaponModel.Add<Animation>();
		weapon.weapon = weaponModel;
		weapon.frameToShowWeapon = 6;
		weapon.timeToHideWeapon = 0.4f;

		HeroAttack fire;
		if (p_aqualad)
		{
			HeroFireAttackAqualad aqualadFire = (HeroFireAttackAqualad)Attack<HeroFireAttackAqualad>(attacks, "fire", animation, fist, p_effect);
			// The fist passed to Attack is replaced by an empty array, so the fire attack has no
			// melee hit box; each projectile is a hit box of its own.
			aqualadFire.hitBoxes = new HeroHitBox[0];
			aqualadFire.autoAimRange = 10f;
			aqualadFire.maxAngle = 90f;
			aqualadFire.fireAttacks = new[] { new FireAttackAqualad { projectile = FireBall<FireBallAqualad>(p_effect), frame = 20, startPoint = hand.transform } };
			fire = aqualadFire;
		}
		else
		{
			HeroFireAttack superboyFire = (HeroFireAttack)Attack<HeroFireAttack>(attacks, "fire", animation, fist, p_effect);
			superboyFire.hitBoxes = new HeroHitBox[0];
			superboyFire.autoAimRange = 10f;
			superboyFire.maxAngle = 90f;
			superboyFire.gameObject.Audio("fire");
			// The clip runs at its own pace, like the thrower's, and lasts past frame 78, where the
			// fireball ends; it is thrown once its 0.3 s grace is over.
			superboyFire.animationSpeed = 1f;
			superboyFire.animationClip.length = 1.5f;
			// The clip is added to the hero model's Animation under the name "fire".
			animation.AddClip(superboyFire.animationClip, "fire");
			GameObject thrower = Obj("ThrowAnimation", heroObject);
			thrower.Add<Animation>();
			superboyFire.throwAnimationObject = thrower.transform;
			// The dummy is made a child of the thrower because ThrowClip reads its parent's
			// Animation.
			ThrowClip dummy = Obj("Dummy", thrower).Add<ThrowClip>();
			dummy.hand = hand.transform.localPosition;
			dummy.throwTime = 0.5f;
			superboyFire.throwDummyObject = dummy.transform;
			// The fireball appears at frame 10 and is thrown at frame 30.
			superboyFire.fireAttacks = new[] { new FireAttack { projectile = FireBall<FireBall>(p_effect), showFrame = 10, throwFrame = 30, startPoint = hand.transform } };
			fire = superboyFire;
		}

		// The special overrides Attack's defaults with full power of 1 and a hit window from frame
		// 20 to 50.
		HeroAttack special = Attack<HeroAttack>(attacks, "special", animation, blast, p_effect);
		special.power = 1f;
		special.startHitFrame = 20;
		special.endHitFrame = 50;
		if (p_aqualad)
		{
			HeroSpecialAqualad aqualadSpecial = special.gameObject.Add<HeroSpecialAqualad>();
			aqualadSpecial.glowEffect = p_glow;
			aqualadSpecial.audioSource = special.gameObject.Audio("special");
			GameObject waves = Obj("Waves", heroObject);
			waves.Add<Animation>();
			// The waves object starts inactive.
			waves.active = false;
			aqualadSpecial.parentEspecial = waves;
		}
		else
		{
			HeroSpecial superboySpecial = special.gameObject.Add<HeroSpecial>();
			superboySpecial.glowEffect = p_glow;
			superboySpecial.audioSource = special.gameObject.Audio("special");
			superboySpecial.handTransform = hand.transform;
			superboySpecial.rastro = Obj("Rastro", heroObject).Add<Renderer>();
			GameObject crater = Obj("BuracoEspecial");
			crater.Add<Projector>();
			crater.Add<BuracoEspecial>();
			// The crater object is handed to the special as a prefab.
			superboySpecial.buracoSpecial = Prefab(crater);
		}

		// There is one node per button: ATTACK_1 for punch, ATTACK_2 for weapon and FIRE_ATTACK
		// for the hero's fire attack. The special answers ATTACK_1 from its own list.
		hero.attacks = new[] { Node(Buttons.ATTACK_1, punch), Node(Buttons.ATTACK_2, weapon), Node(Buttons.FIRE_ATTACK, fire) };
		hero.specialAttacks = new[] { Node(Buttons.ATTACK_1, special) };
		return heroObject;
	}

	/// <summary>
	/// A projectile that ends in an effect when it hits; Aqualad's flies on a rigid body, Superboy's
	/// is carried by the throw.
	/// </summary>
	static GameObject FireBall<T>(GameObject p_effect) where T : HeroHitBox
	{
		// The prefab is named after its type, "FireBall" or "FireBallAqualad".
		GameObject ball = Obj(typeof(T).Name);
		ball.Sphere(0.5f, true);
		// Only Aqualad's ball gets a rigid body, and its gravity is off, so the body's motion has
		// no downward pull.
		if (typeof(T) == typeof(FireBallAqualad))
			ball.Add<Rigidbody>().useGravity = false;
		T hitBox = ball.Add<T>();
		hitBox.initializeActive = true;
		hitBox.destructable = true;
		hitBox.destructionEffect = p_effect;
		// C# can't cast a type parameter straight to a class derived from its constraint, so the
		// cast goes through HeroHitBox first. Both kinds get a deathTime of 2.
		if (hitBox is FireBall)
			((FireBall)(HeroHitBox)hitBox).deathTime = 2f;
		else
			((FireBallAqualad)(HeroHitBox)hitBox).deathTime = 2f;
		return Prefab(ball);
	}

	/// <summary>
	/// An enemy on a rigid body, tagged Enemy, with its capsule, its sound and its model.
	/// </summary>
	static T Enemy<T>(string p_name, EnemyType p_type, float p_radius, float p_height, float p_energy, float p_keep) where T : BasicEnemy
	{
		GameObject enemyObject = Obj(p_name);
		enemyObject.tag = "Enemy";
		// Rotation is frozen so that physics can't tip the enemy over.
		enemyObject.Add<Rigidbody>().freezeRotation = true;
		enemyObject.Capsule(p_radius, p_height);
		// The sound is named by the lower-cased object name, so Robot1 loads "robot1".
		enemyObject.Audio(p_name.ToLower());
		T enemy = enemyObject.Add<T>();
		enemy.type = p_type;
		enemy.energy = p_energy;
		enemy.distanceToKeep = p_keep;
		GameObject model = Obj("Model", enemyObject);
		model.Add<Animation>();
		model.Add<Renderer>();
		enemy.model = model;
		return enemy;
	}

	static T EnemyBehavior<T>(BasicEnemy p_enemy, GameObject p_parent, string p_name, string p_clip, EnemyActions p_action) where T : EnemyBehavior
	{
		T behavior = Behavior<T>(p_parent, p_name, p_clip);
		behavior.action = p_action;
		// entity links the behaviour back to its enemy.
		behavior.entity = p_enemy;
		return behavior;
	}

	/// <summary>
	/// An attack whose hit box is live from frame 10 to 35 of its clip and that hands back at 0.9.
	/// </summary>
	static T Blow<T>(BasicEnemy p_enemy, GameObject p_parent, string p_name, EnemyActions p_action, EnemyHitBox p_box, float p_power) where T : EnemyAttack
	{
		// The clip name is the lower-cased attack name, so "Slash" plays "slash".
		T attack = EnemyBehavior<T>(p_enemy, p_parent, p_name, p_name.ToLower(), p_action);
		attack.normalizedEndTime = 0.9f;
		attack.startHitFrame = 10;
		attack.endHitFrame = 35;
		attack.power = p_power;
		attack.hitBoxes = new[] { p_box };
		return attack;
	}

	/// <summary>
	/// A hit box on a trigger sphere of p_radius, at height p_y and p_z ahead of its parent.
	/// </summary>
	static T HitBox<T>(string p_name, GameObject p_parent, float p_y, float p_z, float p_radius) where T : Component
	{
		GameObject box = Obj(p_name, p_parent, 0f, p_y, p_z);
		box.Sphere(p_radius, true);
		return box.Add<T>();
	}

	static PathSolver Solver()
	{
		// The solver casts two probes, one ahead-left and one ahead-right, each paired with
		// viewDistance by index and 2 units long. They test only the obstacle layer, 1 << 10 =
		// 1024.
		return new PathSolver
		{
			directionsToSee = new[] { new Vector3(-0.5f, 0f, 1f), new Vector3(0.5f, 0f, 1f) },
			viewDistance = new[] { 2f, 2f },
			obstacleLayer = 1 << ObstacleLayer
		};
	}

	/// <summary>
	/// The robot: Robot1 on a rigid body, its model, a claw and an arm collider, and the behaviours
	/// it swaps between: chase, surround, three attacks (one throws grenades), hit and death.
	/// </summary>
	static GameObject Robot(GameObject p_effect)
	{
		Robot1 robot = Enemy<Robot1>("Robot1", EnemyType.ROBOT1, 0.4f, 2f, 1f, 1.6f);
		GameObject robotObject = ((Component)robot).gameObject;
		robot.powerUpChance = 0.5f;
		GameObject model = robot.model;
		robot.meshRenderer = model.GetComponent<Renderer>();

		GameObject arm = Obj("Arm", robotObject, 0.6f, 1.2f, 0f);
		arm.tag = "Enemy";
		arm.Sphere(0.25f, true);
		// The arm is tagged Enemy like the body and points back to this robot as its left arm
		// (BRACO_ESQ).
		EnemyFakeCollider fake = arm.Add<EnemyFakeCollider>();
		fake.basicEnemy = robot;
		fake.bodyPart = BodyPart.BRACO_ESQ;

		EnemyHitBox claw = HitBox<EnemyHitBox>("Claw", robotObject, 1f, 1f, 0.6f);

		GameObject behaviors = Obj("Behaviors", robotObject);
		Chase chase = EnemyBehavior<Chase>(robot, behaviors, "Chase", "run", EnemyActions.CHASE);
		chase.chaseRate = 2f;
		chase.speed = 3f;
		chase.pathSolver = Solver();
		Surround surround = EnemyBehavior<Surround>(robot, behaviors, "Surround", "walk", EnemyActions.SURROUND);
		surround.walkForward = Clip("walk");
		surround.walkBackwards = Clip("walk_back");
		surround.walkRight = Clip("walk_right");
		surround.speed = 2f;
		surround.obstacleLayer = 1 << ObstacleLayer;
		EnemyHitted hit = EnemyBehavior<EnemyHitted>(robot, behaviors, "Hit", "hit", EnemyActions.HIT);
		hit.normalizedEndTime = 0.9f;
		EnemyDie die = EnemyBehavior<EnemyDie>(robot, behaviors, "Die", "die", EnemyActions.DEAD);
		die.mainBone = model.transform;
		// The ragdoll is built as a separate object and turned into the prefab that the death
		// behaviour holds.
		GameObject ragdoll = Obj("Ragdoll");
		ragdoll.Add<Rigidbody>();
		ragdoll.Capsule(0.4f, 2f);
		ragdoll.Add<Ragdoll>().deathEffect = Effect("DeathEffect");
		die.ragdoll = Prefab(ragdoll);
		// State behaviours and attacks are kept in separate lists, and all three attacks share the
		// ATTACK action.
		robot.behaviors = new EnemyBehavior[] { chase, surround, hit, die };

		// Slash and Lunge both hit with the claw at power 0.1, and every robot attack waits 2.5 s
		// between uses.
		EnemyAttack slash = Blow<EnemyAttack>(robot, behaviors, "Slash", EnemyActions.ATTACK, claw, 0.1f);
		slash.attackDelay = 2.5f;
		EnemyMovingAttack lunge = Blow<EnemyMovingAttack>(robot, behaviors, "Lunge", EnemyActions.ATTACK, claw, 0.1f);
		lunge.attackDelay = 2.5f;
		lunge.fwdSpeed = 2f;
		lunge.frameStart = 5;
		lunge.frameChange = 20;
		// The throw is built without Blow, so it has no claw and no hit frames. Its grenade is
		// released at frame 30 from a point 2.5 units up and 1.2 ahead.
		ProjectileAttack throwing = EnemyBehavior<ProjectileAttack>(robot, behaviors, "Throw", "throw", EnemyActions.ATTACK);
		throwing.power = 0.1f;
		throwing.attackDelay = 2.5f;
		throwing.grenade = new FireAttack { projectile = Grenade(), throwFrame = 30, startPoint = Obj("GrenadeStart", robotObject, 0f, 2.5f, 1.2f).transform };
		robot.attacks = new EnemyBehavior[] { slash, lunge, throwing };

		robot.lifePowerUp = Potion(p_effect);
		return Prefab(robotObject);
	}

	static GameObject Grenade()
	{
		GameObject grenadeObject = Obj("Grenade");
		grenadeObject.Add<Rigidbody>();
		grenadeObject.Sphere(0.2f, false);
		Grenade grenade = grenadeObject.Add<Grenade>();
		// Each grenade travels for 1.2 s. Its blast hit box is centred on the grenade with a
		// radius of 1.5, much wider than its 0.2 body.
		grenade.travelTime = 1.2f;
		grenade.particleExplosion = Effect("Explosion");
		grenade.transfBlobShadow = Obj("BlobShadow", grenadeObject).transform;
		grenade.hitBox = HitBox<EnemyHitBox>("Blast", grenadeObject, 0f, 0f, 1.5f);
		return Prefab(grenadeObject);
	}

	/// <summary>
	/// The life potion: a spinning pick-up that heals whatever tagged Player touches it.
	/// </summary>
	static GameObject Potion(GameObject p_effect)
	{
		GameObject potion = Obj("LifePotion");
		potion.Sphere(0.6f, true, 0.5f);
		LifePowerUp life = potion.Add<LifePowerUp>();
		life.valueEffect = 0.3f;
		life.targetTag = "Player";
		life.pickUpEffect = p_effect;
		potion.Add<ItemLife>();
		return Prefab(potion);
	}

	/// <summary>
	/// The 3D buttons, seen through gui3D_Camera: an orthographic view a pixel to a unit, the buttons
	/// 40 pixels wide along the bottom left corner of the screen.
	/// </summary>
	static void Buttons3D()
	{
		GameObject guiCamera = Obj("gui3D_Camera", null, 0f, 500f, -10f);
		Camera cam = guiCamera.Add<Camera>();
		cam.depth = 1f;
		// An orthographic size is half the view's height, so 250 shows 500 units from top to
		// bottom. A depth of 1 draws this camera after any camera of lower depth.
		cam.orthographicSize = 250f;
		// Insets of 30, 75, 120 and 165 place the 40-wide buttons 45 apart, which leaves 5 between
		// neighbours; each sits 30 from the top.
		ButtonInterrogation interrogation = Button3D<ButtonInterrogation>("ButtonInterrogation", 30f);
		interrogation.textureNewLevelNormal = Texture("button_new_level");
		interrogation.textureNewLevelOver = Texture("button_new_level_over");
		Button3D<ButtonSound>("ButtonSound", 75f).textureButtonOff = Texture("button_sound_off");
		Button3D<ButtonExit>("ButtonExit", 120f);
		Button3D<ButtonFullScreen>("ButtonFullScreen", 165f);

		GameObject title = Obj("Title3D", null, 0f, 500f, 0f);
		title.Add<TextMesh>();
		GUI3DText text = title.Add<GUI3DText>();
		text.textInitial = "ARENA";
		text.alignHorizontal = GUI3DAlignmentHorizontal.MIDDLE;
		text.alignVertical = GUI3DAlignmentVertical.BOTTOM;
		text.initialPixelInset = new Vector3(450f, 480f, 0f);
		GameObject logo = Obj("Logo3D", null, 0f, 500f, 0f);
		logo.Add<Renderer>().material.SetTexture("_MainTex", Texture("logo"));
		GUI3DSprite sprite = logo.Add<GUI3DSprite>();
		sprite.alignVertical = GUI3DAlignmentVertical.BOTTOM;
		sprite.initialPixelInset = new Vector3(40f, 470f, 0f);
	}

	static T Button3D<T>(string p_name, float p_x) where T : GUI3DButton
	{
		GameObject button = Obj(p_name, null, 0f, 500f, 0f);
		button.transform.rotation = Quaternion.Euler(new Vector3(90f, 0f, 0f));
		// A unit box scaled by 40 and 40 makes a button 40 units across, which is 40 pixels at
		// this camera's scale.
		button.transform.localScale = new Vector3(40f, 1f, 40f);
		button.Box(1f, 0.2f, 1f);
		Material material = button.Add<Renderer>().material;
		// The textures are named after the button, so "ButtonSound" loads ButtonSound_normal,
		// ButtonSound_over and ButtonSound_aux.
		material.SetTexture("_MainTex", Texture(p_name + "_normal"));
		material.SetTexture("_OverTex", Texture(p_name + "_over"));
		material.SetTexture("_AuxTex", Texture(p_name + "_aux"));
		T script = button.Add<T>();
		script.alignHorizontal = GUI3DAlignmentHorizontal.LEFT;
		script.alignVertical = GUI3DAlignmentVertical.TOP;
		// Every button is placed from the left and top edges, 30 down, with only the x inset
		// changing between buttons.
		script.initialPixelInset = new Vector3(p_x, 30f, 0f);
		return script;
	}
}

/// <summary>
/// The thrower's fire clip, which the placeholder clip can't play: the dummy, a child of the thrower,
/// rests at the hand and, from the throw on, flies out along the thrower's forward at the fireball's
/// 15 units a second.
/// </summary>
public class ThrowClip : MonoBehaviour
{
	/// <summary>
	/// This is the hand's local position, where the dummy rests until the throw.
	/// </summary>
	public Vector3 hand;
	public float throwTime;

	/// <summary>
	/// LateUpdate runs after the frame's animation is applied, so the position set here overrides
	/// whatever the clip set.
	/// </summary>
	void LateUpdate()
	{
		// At a clip time of 0.7 with throwTime 0.5, the dummy sits 0.2 × 15 = 3 units ahead of the
		// hand. Before 0.5, Max holds the offset at 0.
		transform.localPosition = hand + Vector3.forward * 15f * Mathf.Max(transform.parent.animation["fire"].time - throwTime, 0f);
	}
}
