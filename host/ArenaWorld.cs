using System.Collections.Generic;
using UnityEngine;
using static Build;

/// <summary>
/// The rest of the arena: the troll prefab, the boss with its door and cut-scene, the laboratory
/// and its cut-scene, the entrance cut-scene, and the cameras' force field and the effects.
/// </summary>
static partial class Arena
{
	/// <summary>
	/// The troll: it falls in, chases, punches and smashes, and every intention it reaches has a
	/// behaviour. Its punches hand back to the chase at 0.9 of their clip.
	/// </summary>
	static GameObject Troll()
	{
		Troll troll = Enemy<Troll>("Troll", EnemyType.TROLL, 0.7f, 3f, 1.5f, 3f);
		GameObject trollObject = ((Component)troll).gameObject;
		troll.hitTroll = new[] { Sound("troll_hit") };
		EnemyHitBox fists = HitBox<EnemyHitBox>("Fists", trollObject, 1.5f, 2f, 1.2f);
		// The smashes are chosen 3.5 to 7 units from the hero, and reach that far.
		EnemyHitBox smash = HitBox<EnemyHitBox>("Smash", trollObject, 1f, 5.25f, 2.25f);

		GameObject behaviors = Obj("Behaviors", trollObject);
		List<EnemyBehavior> all = new List<EnemyBehavior>();
		all.Add(EnemyBehavior<TrollFallA>(troll, behaviors, "FallA", "fall_a", EnemyActions.FALL_A));
		TrollFallB fallB = EnemyBehavior<TrollFallB>(troll, behaviors, "FallB", "fall_b", EnemyActions.FALL_B);
		fallB.normalizedEndTime = 0.9f;
		fallB.gameObject.Audio("troll_land");
		all.Add(fallB);
		TrollChase chase = EnemyBehavior<TrollChase>(troll, behaviors, "Chase", "run", EnemyActions.CHASE);
		chase.speed = 2.5f;
		chase.distNearAttacks = 7f;
		chase.pathSolver = Solver();
		chase.gameObject.Audio("troll_steps");
		all.Add(chase);
		foreach (EnemyActions blow in new[] { EnemyActions.PUNCH_A, EnemyActions.PUNCH_C, EnemyActions.SMASH_A, EnemyActions.SMASH_B })
			all.Add(Blow<TrollPunch>(troll, behaviors, blow.ToString(), blow, blow == EnemyActions.SMASH_A || blow == EnemyActions.SMASH_B ? smash : fists, 0.1f));
		TrollHit hit = EnemyBehavior<TrollHit>(troll, behaviors, "Hit", "hit0", EnemyActions.HIT);
		hit.hit0 = hit.animationClip;
		hit.hit1 = Clip("hit1");
		hit.normalizedEndTime = 0.9f;
		all.Add(hit);
		TrollDie die = EnemyBehavior<TrollDie>(troll, behaviors, "Die", "die", EnemyActions.DEAD);
		die.normalizedEndTime = 0.9f;
		die.gameObject.Audio("troll_die");
		all.Add(die);
		troll.behaviors = all.ToArray();
		return Prefab(trollObject);
	}

	/// <summary>
	/// The boss's door in the gap of the south wall, its leaves solid, with the sensor (tagged
	/// porta_chefao) that the leaving boss's trigger opens it by.
	/// </summary>
	static Doors BossDoor()
	{
		GameObject doorObject = Obj("BossDoor", null, 8f, 0f, -15.5f);
		Doors door = Door<Doors>(doorObject, 1f, 2f, 1.5f);
		foreach (DoorData leaf in new[] { door.doorA, door.doorB })
		{
			leaf.transform.gameObject.layer = ObstacleLayer;
			leaf.transform.gameObject.Box(2f, 4f, 0.5f);
		}
		GameObject sensor = Obj("Sensor", doorObject);
		sensor.tag = "porta_chefao";
		sensor.Box(4f, 4f, 1f, true).center = new Vector3(0f, 2f, 0f);
		return door;
	}

	/// <summary>
	/// The boss, waiting behind its door in the corridor until its cut-scene: Agregor (disabled),
	/// its life bar, arms, fists, the trigger that opens the door on its way out, and its behaviours.
	/// </summary>
	static Agregor Boss(Camera p_camera, Doors p_door, NavGraph p_graph)
	{
		Agregor boss = Enemy<Agregor>("Agregor", EnemyType.AGREGOR, 0.8f, 3f, 10f, 2f);
		GameObject bossObject = ((Component)boss).gameObject;
		bossObject.transform.position = new Vector3(8f, 0f, -23f);
		bossObject.GetComponent<Rigidbody>().isKinematic = true;
		boss.enabled = false;
		boss.risadas = new[] { Sound("laugh") };
		GameObject bar = Obj("LifeBar", bossObject, 0f, 4f, 0f);
		AgreggorLife life = bar.Add<AgreggorLife>();
		life.lifeTextureTransform = Obj("Fill", bar).transform;
		life.lifeTextureTransform.localScale = new Vector3(0f, 0.1f, 0.1f);
		life.mainCamera = p_camera;
		boss.lifeBar = life;
		foreach (BodyPart part in new[] { BodyPart.BRACO_DIR, BodyPart.BRACO_ESQ })
		{
			GameObject arm = Obj("Arm" + part, bossObject, part == BodyPart.BRACO_DIR ? 1f : -1f, 2f, 0f);
			arm.tag = "Enemy";
			arm.Sphere(0.4f, true);
			EnemyFakeCollider fake = arm.Add<EnemyFakeCollider>();
			fake.basicEnemy = boss;
			fake.bodyPart = part;
		}
		EnemyHitBox fists = HitBox<EnemyHitBox>("Fists", bossObject, 1.5f, 1.4f, 1.1f);
		EnemyHitBox chargeBox = HitBox<EnemyHitBox>("ChargeBox", bossObject, 1.5f, 1.2f, 1.3f);
		GameObject portaTrigger = Obj("PortaTrigger", bossObject, 0f, 1f, 0f);
		portaTrigger.Sphere(2.5f, true);
		portaTrigger.Add<GoOutPortaTrigger>();
		portaTrigger.active = false;
		GameObject closeTrigger = Obj("PortaCloseTrigger", null, 8f, 1f, -21f);
		closeTrigger.Box(6f, 4f, 2f, true);
		closeTrigger.Add<GoOutPortaCloseTrigger>().doors = p_door;
		closeTrigger.active = false;

		GameObject behaviors = Obj("Behaviors", bossObject);
		List<EnemyBehavior> all = new List<EnemyBehavior>();
		BlockbusterChase chase = EnemyBehavior<BlockbusterChase>(boss, behaviors, "Chase", "walk", EnemyActions.CHASE);
		chase.speed = 3f;
		chase.timeToCharger = 1.5f;
		chase.distToCharger = 4.5f;
		chase.footstompRadius = 3f;
		chase.footstompPlayerTime = 0.5f;
		chase.distNearAttacks = 4f;
		chase.pathSolver = Solver();
		all.Add(chase);
		BlockbusterCharger charger = Blow<BlockbusterCharger>(boss, behaviors, "Charge", EnemyActions.CHARGER, chargeBox, 0.1f);
		charger.speed = 12f;
		charger.comboStopper = true;
		charger.startHitFrame = -1;
		charger.endHitFrame = 100000;
		all.Add(charger);
		all.Add(EnemyBehavior<BlockbusterChargerHit>(boss, behaviors, "ChargeHit", "charge_hit", EnemyActions.CHARGER_HIT));
		all.Add(EnemyBehavior<BlockbusterStun>(boss, behaviors, "Stun", "stun", EnemyActions.STUN));
		all.Add(EnemyBehavior<BlockbusterTaunt>(boss, behaviors, "Taunt", "taunt", EnemyActions.TAUNT));
		all.Add(EnemyBehavior<BlockbusterIdle>(boss, behaviors, "Idle", "idle", EnemyActions.IDLE));
		all.Add(Blow<BlockbusterFootStomp>(boss, behaviors, "Stomp", EnemyActions.FOOT_STOMP, fists, 0.1f));
		all.Add(Blow<BlockbusterJumpSmash>(boss, behaviors, "JumpSmash", EnemyActions.JUMP_SMASH, fists, 0.1f));
		all.Add(Blow<BlockbusterSlap>(boss, behaviors, "Slap", EnemyActions.SLAP, fists, 0.08f));
		all.Add(Blow<BlockbusterPunchSequence>(boss, behaviors, "Punches", EnemyActions.PUNCH_SEQUENCE, fists, 0.05f));
		BlockbusterHit hit = EnemyBehavior<BlockbusterHit>(boss, behaviors, "Hit", "hit_body", EnemyActions.HIT);
		hit.clips = new[] { Clip("hit_right"), Clip("hit_left"), hit.animationClip };
		hit.normalizedEndTime = 0.9f;
		all.Add(hit);
		BlockbusterGoOut goOut = EnemyBehavior<BlockbusterGoOut>(boss, behaviors, "GoOut", "walk", EnemyActions.GO_OUT);
		goOut.speed = 3f;
		goOut.pathSolver = Solver();
		goOut.endArea = p_graph.transform.Find("Corridor").GetComponent<NavArea>();
		goOut.triggerPorta = portaTrigger;
		goOut.triggerPortaClose = closeTrigger;
		all.Add(goOut);
		boss.behaviors = all.ToArray();
		AgregorMeleeAttack melee = Blow<AgregorMeleeAttack>(boss, behaviors, "Melee", EnemyActions.ATTACK, fists, 0.1f);
		melee.attackDistance = 2.5f;
		melee.approachAnimation = Clip("walk");
		boss.attacks = new EnemyBehavior[] { melee };
		return boss;
	}

	static Camera CutSceneCamera(string p_name, GameObject p_parent, float p_x, float p_y, float p_z, Vector3 p_lookAt)
	{
		GameObject cameraObject = Obj(p_name, p_parent, p_x, p_y, p_z);
		cameraObject.transform.rotation = Quaternion.LookRotation(p_lookAt - cameraObject.transform.position);
		Camera cam = cameraObject.Add<Camera>();
		cam.enabled = false;
		return cam;
	}

	/// <summary>
	/// The boss's entrance: its own camera on the door, smoke, and a stand-in of the boss that walks
	/// in before the real one is placed in the arena.
	/// </summary>
	static CutSceneChefao BossCutScene(Camera p_camera, Doors p_door, Agregor p_boss)
	{
		GameObject sceneObject = Obj("CutSceneChefao");
		sceneObject.Audio("boss_intro");
		CutSceneChefao cut = sceneObject.AddOff<CutSceneChefao>();
		// The cut-scene wakes its children when it starts, door camera and boss stand-in included.
		cut.cameraPorta = CutSceneCamera("BossDoorCamera", sceneObject, 8f, 3f, -6f, new Vector3(8f, 2f, -15.5f));
		cut.cameraPorta.enabled = true;
		cut.cameraPorta.gameObject.active = false;
		cut.cameraHero = p_camera;
		cut.doors = p_door;
		GameObject smoke = Obj("Smoke", sceneObject, 8f, 0f, -15f);
		smoke.Add<ParticleEmitter>();
		smoke.active = false;
		cut.fumaca = smoke;
		GameObject walker = Obj("BossWalker", sceneObject, 8f, 0f, -20f);
		cut.blockbusterAnimation = walker.Add<Animation>();
		cut.blockbusterRenderer = walker.Add<Renderer>();
		walker.active = false;
		cut.blockbusterParent = ((Component)p_boss).gameObject;
		cut.placePosition = Obj("BossPlace", null, 8f, 0f, -12f).transform;
		cut.secondRespawnPosition = Obj("BossRespawn", null, 8f, 0f, -19f).transform;
		return cut;
	}

	static Capsule Capsule(GameObject p_parent, float p_z, bool p_drain)
	{
		GameObject capsuleObject = Obj("Capsule", p_parent, 3f, 0f, p_z);
		Capsule capsule = capsuleObject.Add<Capsule>();
		capsule.esvaziaAgua = p_drain;
		capsule.capsuleTransform = Obj("Body", capsuleObject).transform;
		capsule.leftDoorTransform = Obj("LeftDoor", capsuleObject).transform;
		capsule.rightDoorTransform = Obj("RightDoor", capsuleObject).transform;
		// Show slides the lids to z values of the model's own space, where both rest closed at their
		// middle; the model's root takes them back to the capsule.
		GameObject model = Obj("Model", capsuleObject, 0f, 0f, 23.73313f);
		capsule.tampaA = Obj("LidA", model, 0f, 3f, -23.73313f).transform;
		capsule.tampaB = Obj("LidB", model, 0f, 3f, -23.73313f).transform;
		capsule.water = Obj("Water", capsuleObject).transform;
		capsule.particle = Obj("Bubbles", capsuleObject).Add<ParticleEmitter>();
		return capsule;
	}

	/// <summary>
	/// The laboratory beyond the east wall: its door, two capsules, the cut-scene's cameras and the
	/// genomorph, and the trigger by the wall that plays the cut-scene when the hero walks in.
	/// </summary>
	static CutSceneLaboratory Laboratory(Camera p_camera)
	{
		GameObject lab = Obj("CutSceneLaboratory", null, 18f, 0f, 0f);
		lab.Audio("lab_door");
		CutSceneLaboratory cut = lab.Add<CutSceneLaboratory>();
		Vector3 doorCenter = new Vector3(15.5f, 1f, 0f);
		cut.cameraHero = p_camera;
		cut.cameraFechadura = CutSceneCamera("LockCamera", lab, -6f, 2f, -2f, doorCenter);
		cut.cameraPorta = CutSceneCamera("DoorCamera", lab, -8f, 3f, 0f, doorCenter);
		cut.cameraCapsula0 = CutSceneCamera("CapsuleCamera", lab, 0f, 3f, -4f, new Vector3(21f, 1f, -3f));
		cut.cameraItem = CutSceneCamera("ItemCamera", lab, 0f, 2f, 3f, new Vector3(21f, 1f, 3f));
		cut.lookAtCameraCapsula0 = Obj("CapsuleLookAt", lab, 3f, 1f, -3f).transform;
		cut.centroPorta = Obj("DoorCenter", null, doorCenter.x, doorCenter.y, doorCenter.z).transform;
		GameObject genomorph = Obj("GenomorphAnimation", lab);
		genomorph.Add<Animation>();
		cut.genomorphAnimation = genomorph.transform;
		GameObject instance = Obj("Genomorph", lab);
		instance.active = false;
		cut.genomorphInstTransform = instance.transform;
		cut.posInstance = Obj("GenomorphPlace", null, 12f, 0f, 0f).transform;
		cut.capsules = new[] { Capsule(lab, -3f, true), Capsule(lab, 3f, false) };

		GameObject doorObject = Obj("LabDoor", null, 15.5f, 0f, 0f);
		DoorLaboratory door = Door<DoorLaboratory>(doorObject, 1f, 2f);
		door.parentTop = Obj("Top", doorObject, 0f, 3f, 0f).transform;
		door.parentBottom = Obj("Bottom", doorObject).transform;
		door.centerBars = Obj("Bars", doorObject, 0f, 1.5f, 0f).transform;
		door.faixaGlowTop = Obj("GlowTop", doorObject).Add<Renderer>();
		door.faixaGlowBottom = Obj("GlowBottom", doorObject).Add<Renderer>();
		foreach (Renderer strip in new[] { door.faixaGlowTop, door.faixaGlowBottom })
			strip.materials = new[] { strip.material, new Material(strip.material), new Material(strip.material) };
		door.centerGlow = Obj("GlowCenter", doorObject, 0f, 1.5f, 0f).Add<Renderer>();
		cut.portao = door;

		GameObject trigger = Obj("LabTrigger", null, 13f, 1f, -6f);
		trigger.Box(3f, 2f, 3f, true);
		trigger.Add<TriggerLaboratory>().cutSceneLaboratory = cut;
		return cut;
	}

	/// <summary>
	/// The entrance cut-scene, played on the Y key: its camera and the entrance door of the south
	/// wall.
	/// </summary>
	static void Entrance(Camera p_camera, GameObject p_hero)
	{
		GameObject sceneObject = Obj("CutSceneInicial");
		CutSceneInicial cut = sceneObject.Add<CutSceneInicial>();
		cut.cameraPortaInicial = CutSceneCamera("EntranceCamera", sceneObject, 0f, 3f, -10f, new Vector3(0f, 1f, -15.5f));
		cut.cameraHero = p_camera;
		cut.portaInicial = Door(Obj("EntranceDoor", null, 0f, 0f, -15.5f), 1f, 2f);
		cut.heroRenderer = p_hero.transform.Find("Model").GetComponent<Renderer>();
	}

	/// <summary>
	/// The camera's force field over the east third of the arena, which lifts and pulls back the
	/// camera while the hero is in it, and the scene's effects.
	/// </summary>
	static void Effects(ArenaCamera p_camera, GameObject p_effect)
	{
		GameObject tracker = Obj("HeroTracker");
		Follower follower = tracker.Add<Follower>();
		follower.followX = true;
		follower.followZ = true;
		GameObject fieldObject = Obj("CameraField", null, 10f, 1f, 0f);
		CubeField field = fieldObject.Add<CubeField>();
		field.transform = fieldObject.transform;
		field.dimensions = new Vector3(10f, 4f, 30f);
		field.fieldType = ForceFieldType.NORMAL;
		field.smooth = 2f;
		field.influenceDirection = new Vector3(0f, 4f, -3f);
		field.structures = new[] { new AtractableNode { trigger = tracker.transform, bodies = new[] { ((Component)p_camera).gameObject } } };

		Obj("Sign", null, 0f, 4f, 14f).Add<Billboard>();
		GameObject flare = Obj("Flare", null, 0f, 8f, 14f);
		flare.Add<Renderer>().material.SetColor("_MainColor", new Color(1f, 1f, 1f, 0f));
		flare.Add<Flare3D>().layerCollision = 1 << ObstacleLayer;
		GameObject sparks = Obj("Sparks");
		sparks.Add<ParticleEmitter>();
		sparks.Add<ParticleLife>().parente = flare;
		Obj("Cylinders", null, 20f, 0f, 0f).Add<RotateCylinders>();

		GameObject hole = Obj("Hole", null, 12f, 1f, -12f);
		hole.Box(4f, 2f, 4f, true);
		HoleLight holeLight = hole.Add<HoleLight>();
		holeLight.objectLight = Obj("HoleLamp", hole).Add<Light>();
		holeLight.objectLight.enabled = false;
		holeLight.clipDesintegration = Sound("desintegration");
		holeLight.clipDeath = new[] { Sound("death") };
	}
}
