/*
 * Runs the player character as a small action state machine. Each HeroAction maps to one
 * HeroBehavior component under the "Behaviors" child, and ChangeAction or the attack input code
 * swaps which one is enabled. Start builds the action and button lookups and the level threshold
 * table; all input handling depends on them. During play, Update reads attack, special and evade
 * input according to the current action, then raises the level from the score manager's score.
 * Damage lowers energy and switches to a hit action, and the energy and special bar setters push
 * changes to the HUD when one exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Hero : CCBasePlayer {
	
	// Level-related variables.
	public bool specialFree;
	[HideInInspector]
	public int level;
	[HideInInspector]
	public int currentLevelAtack;
	[HideInInspector]
	public int currentComboNumber;
	public int[] scorePerLevel;
	[HideInInspector]
	public HeroAttack currentAttack;
	
	public Transform targetCamera;
	// Setters and getters to update HUD data.
	public float _energy;
	public float energy {
		get {
			return _energy;
		}
		set {
			_energy = value;
			_energy = Mathf.Clamp(_energy,0,1);
			if(ActionEngine.instance.hudGUI != null){
				ActionEngine.instance.hudGUI.SetLife((1 - energy));
			}
		}
	}
	
	private float _specialBar;
	/// <summary>
	/// Unlike energy, this value is not clamped, and the HUD receives the raw value;
	/// SpecialAttackInput compares it against 0.99.
	/// </summary>
	[HideInInspector]
	public float specialBar {
		get {
			return _specialBar;
		}
		set {
			_specialBar = value;
			if(ActionEngine.instance != null && ActionEngine.instance.hudGUI != null){
				ActionEngine.instance.hudGUI.SetSpecial(value);
			}
		}
	}
	
	[HideInInspector]
	public float damageRate;
	public HeroAction currentAction;
	public GameObject model;
	public GameObject accelerationReferences;
	[HideInInspector]
	public new Animation animation;
	[HideInInspector]
	public HeroBehavior[] behaviors;
	/// <summary>
	/// Filled in Start from the child behaviors; ChangeAction indexes it for every non-attack
	/// action, so each such action needs a matching child or the lookup throws.
	/// </summary>
	[HideInInspector]
	public Dictionary<HeroAction, HeroBehavior> _behaviors;
	public AudioClip[] attackSounds;
	
	public AttackNode[] attacks;
	public AttackNode[] specialAttacks;
	/// <summary>
	/// Keyed by the node's button; Dictionary.Add in Start throws if two nodes share a button.
	/// </summary>
	public Dictionary<Buttons, AttackNode> _attacks;
	public Dictionary<Buttons, AttackNode> _specialAttacks;
	
	[HideInInspector]
	public HeroBehavior currentBehavior;
    [HideInInspector]
	public Vector3 evadeDirection;
	
	private KeyCombo upCombo;
	private KeyCombo downCombo;
	private KeyCombo leftCombo;
	private KeyCombo rightCombo;
	
	
	private bool _canAttack;
	
	private int[] levelPoints;
	protected virtual void Start(){
		base.Start();
		// Detaches the acceleration reference object from the hero so it no longer moves with the
		// hero's transform.
		accelerationReferences.transform.parent = null;
		animation = model.animation;
		level = 0;
		_canAttack = true;
		leftCombo = new KeyCombo(KeyCode.LeftArrow, 2, 0.2f);
		rightCombo = new KeyCombo(KeyCode.RightArrow, 2, 0.2f);
		upCombo = new KeyCombo(KeyCode.UpArrow, 2, 0.2f);
		downCombo = new KeyCombo(KeyCode.DownArrow, 2, 0.2f);
		
		// Start requires a child named "Behaviors"; each of its children is expected to carry a
		// HeroBehavior.
		Transform behaviorParent = transform.Find("Behaviors");
		this.behaviors = new HeroBehavior[behaviorParent.childCount];
		for(int i = 0; i < behaviorParent.childCount; i ++){
			this.behaviors[i] = behaviorParent.GetChild(i).GetComponent<HeroBehavior>();
		}
		this._behaviors = new Dictionary<HeroAction, HeroBehavior>(behaviors.Length);
		for(int i = 0; i < behaviors.Length; i ++){
			// Two behaviors with the same action make Add throw.
			this._behaviors.Add(behaviors[i].action, behaviors[i]);
		}
		
		this._attacks = new Dictionary<Buttons, AttackNode>(attacks.Length);
		for(int i = 0; i < attacks.Length; i ++){
			this._attacks.Add(attacks[i].button, attacks[i]);
		}
		this._specialAttacks = new Dictionary<Buttons, AttackNode>(specialAttacks.Length);
		for(int i = 0; i < specialAttacks.Length; i ++){
			this._specialAttacks.Add(specialAttacks[i].button, specialAttacks[i]);
		}
		
		// While paused, _canAttack blocks UpdateAction, so no input can start a new action.
		ActionEngine.instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE, delegate(com.branevia.events.BaseEvent ev){
			_canAttack = false;
		});
		ActionEngine.instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE, delegate(com.branevia.events.BaseEvent ev){
			_canAttack = true;
		});
		
		// Populate the level points.
		levelPoints = new int[100];
		// Copies the configured thresholds, then extends the table linearly by 400 per level. For
		// example, scorePerLevel {100, 300, 600} gives 100, 300, 600, 1000, 1400 and so on; an
		// empty scorePerLevel would index -1 and throw.
		for(int i = 0; i < levelPoints.Length; i ++){
			if(i < scorePerLevel.Length){
				levelPoints[i] = scorePerLevel[i];
			}
			else{
				levelPoints[i] = scorePerLevel[scorePerLevel.Length - 1] + 400 * (i - scorePerLevel.Length + 1);
			}
		}
		
		// Runs last because it needs _behaviors to exist.
		ChangeAction(HeroAction.IDLE);
	}
	
	protected virtual void Update () {
		// The death check runs before the game-state gate, so the hero switches to DEAD even when
		// not in game.
		if(energy <= 0 && currentAction != HeroAction.DEAD){
			ChangeAction(HeroAction.DEAD);
		}
		
		// Outside IN_GAME this also skips base.Update and level progress.
		if(ActionEngine.instance.gameState != GameStates.IN_GAME ){
			return;
		}
		if(_canAttack){
			UpdateAction();
		}
		base.Update();
		
		UpdateLevel();
	}
	/// <summary>
	/// The hero gains at most one level per frame; levelPoints[level] is the score needed for the
	/// next one, so level 0 needs levelPoints[0]. Nothing changes after 100 levels.
	/// </summary>
	private void UpdateLevel(){
		if(level >= levelPoints.Length){
			return;
		}
		if(ActionEngine.instance.scoreManager.score >= levelPoints[level]){
			level ++;
			ActionEngine.instance.hudGUI.SetLevel(level);
			ActionEngine.instance.hudGUI.ComboUnlocked(level);
			
			// The hero-specific stat is chosen by the GameObject's name.
			if(name == "HeroSuperBoy") {
				AchievementManager.SendStat(202, level);
			}
			else if(name == "HeroAqualad") {
				AchievementManager.SendStat(203, level);
			}
			
			// Reaching level 10 sends one extra per-hero stat.
			if(level == 10) {
				if(name == "HeroSuperBoy") {
					AchievementManager.SendStat(101, 1);
				}
				else if(name == "HeroAqualad") {
					AchievementManager.SendStat(100, 1);
				}
			}
			
			AchievementManager.SendStat(205, level);
		}
		
	}
	/// <summary>
	/// IDLE and RUN accept attack, evade and special input. ATTACK accepts only evade, outside the
	/// HIT window and only when the attack has no HeroSpecial. This branch assumes currentBehavior
	/// is a HeroAttack.
	/// </summary>
	private void UpdateAction () {
		switch(currentAction){
			case HeroAction.IDLE :
			case HeroAction.RUN :
				AttackInputControl();
				EvadeInputControl();
				SpecialAttackInput();
				break;
			case HeroAction.JUMP:
				break;
			case HeroAction.HIT:
				break;
			case HeroAction.ATTACK:
			if((currentBehavior as HeroAttack).currentState == HeroAttackState.PRE_HIT || (currentBehavior as HeroAttack).currentState == HeroAttackState.POST_HIT){
				if(currentBehavior.GetComponent<HeroSpecial>() == null ){
					EvadeInputControl();
				}
			}
			break;
			case HeroAction.EVADE:
				break;
		}
	}
	/// <summary>
	/// ChangeAction leaves the behavior alone for ATTACK, so each branch swaps it here. Every
	/// branch starts a new combo chain with both counters at 0.
	/// </summary>
	private void AttackInputControl(){
		if(Input.GetButtonDown("attack_1")){
			currentLevelAtack = 0;
			currentComboNumber = 0;
			ChangeAction(HeroAction.ATTACK);
			this.currentBehavior.enabled = false;
			this.currentBehavior = _attacks[Buttons.ATTACK_1].attack;
			this.currentBehavior.enabled = true;
		}
		else if(Input.GetButtonDown("attack_2")){
			currentLevelAtack = 0;
			currentComboNumber = 0;
			ChangeAction(HeroAction.ATTACK);
			this.currentBehavior.enabled = false;
			this.currentBehavior = _attacks[Buttons.ATTACK_2].attack;
			this.currentBehavior.enabled = true;
		}
		else if(Input.GetButtonDown("fire_attack")){
			currentLevelAtack = 0;
			currentComboNumber = 0;
			ChangeAction(HeroAction.ATTACK);
			this.currentBehavior.enabled = false;
			this.currentBehavior = _attacks[Buttons.FIRE_ATTACK].attack;
			this.currentBehavior.enabled = true;
		}
	}
	
	private void SpecialAttackInput(){
		// The threshold drops from 0.99 to 0 when specialFree is set. For example, a bar of 0.5
		// fires only when specialFree is true.
		if(specialBar >= 0.99f - ((specialFree==true)?(0.99f):(0f)) && Input.GetKeyDown(KeyCode.Space)){
			ChangeAction(HeroAction.SPECIAL);
			this.currentBehavior.enabled = false;
			this.currentBehavior = _specialAttacks[Buttons.ATTACK_1].attack;
			this.currentBehavior.enabled = true;
			// The bar empties on use.
			specialBar = 0f;
		}
	}
	
	/// <summary>
	/// Checks the four combos in order, and only the first one that reports a hit triggers an
	/// evade. The chosen world axis is stored for HeroEvade, and the left combo gives +X.
	/// </summary>
	private void EvadeInputControl(){
		if(leftCombo.Update()){
			evadeDirection = new Vector3(1, 0, 0);
			ChangeAction(HeroAction.EVADE);
		}
		else if(rightCombo.Update()){
			evadeDirection = new Vector3(-1, 0, 0);
			ChangeAction(HeroAction.EVADE);
		}
		else if(upCombo.Update()){
			evadeDirection = new Vector3(0, 0, -1);
			ChangeAction(HeroAction.EVADE);
		}
		else if(downCombo.Update()){
			evadeDirection = new Vector3(0, 0, 1);
			ChangeAction(HeroAction.EVADE);
		}
	}
	
	/// <summary>
	/// For ATTACK and SPECIAL, only currentAction changes, and the caller must swap the behavior.
	/// Any other action disables the previous behavior and enables the one mapped to it.
	/// </summary>
	public void ChangeAction(HeroAction p_action){
		currentAction = p_action;
		
		switch(currentAction){
			case HeroAction.ATTACK:
			case HeroAction.SPECIAL:
				break;
			default:
				if(currentBehavior != null){
					currentBehavior.enabled = false;
				}
				currentBehavior = _behaviors[currentAction];
				currentBehavior.enabled = true;
				break;
		}
		
		
	}
	
	public void PlayAttackSound() {
		// Random.Range with ints excludes the upper bound, so every clip can be picked; the volume
		// is fixed at 0.7.
		audio.PlayOneShot(attackSounds[Random.Range(0, attackSounds.Length)], 0.7f);
	}
	
	private void JumpControl(){
		if(Input.GetButtonDown(Buttons.JUMP.ToString().ToLower())){
			
		}
	}
	
	/// <summary>
	/// Only IDLE, RUN, JUMP and ATTACK take damage; EVADE, HIT, SPECIAL and DEAD ignore it. A hit
	/// type other than REGULAR or CHARGER lowers energy without changing the action.
	/// </summary>
	public void Damage(float p_damage, EnemyHitType p_hitType){
		 switch(currentAction){
			case HeroAction.IDLE:
			case HeroAction.RUN:
			case HeroAction.JUMP:
			case HeroAction.ATTACK:
				energy -= p_damage;
				if(p_hitType == EnemyHitType.REGULAR){
					ChangeAction(HeroAction.HIT);
				}
				else if(p_hitType == EnemyHitType.CHARGER){
					ChangeAction(HeroAction.HIT_CHARGER);
				}
				// Energy is clamped at 0, so any lethal hit lands exactly on 0.
				if(energy == 0){
					ActionEngine.instance.HeroDied();
					Application.ExternalCall("AchievementUnityComm.doUnityGameEnded");
				}
				break;
		}
	}
	
	public void Disable(){
		this.enabled = false;
	}
}
