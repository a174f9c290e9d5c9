/*
 * Central game controller reached through the static instance. It creates the pause and unpause
 * dispatchers, the score manager and the menu and HUD GUIs, then moves between INTRO, IN_GAME and
 * END in ChangeState. IN_GAME picks the active hero, resets the score, enables LevelManager and
 * shows the HUD. END disables LevelManager, shows game over, sends stats and plays the game-over
 * music. The trilhas AudioSource carries menu, boss and game-over music through ByteTween volume
 * tweens, and this component ticks ByteTween each frame. The static tryAgain and globalHeroChoosed
 * fields let a later Start go straight into play with the earlier hero.
 */
using com.branevia.events;
using com.branevia.gui;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;
using com.branevia.system;
using con.aquiris;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class StageLimits
{
	public float minX;
	public float maxX;
	public float minZ;
	public float maxZ;
}

public class ActionEngine : MonoBehaviour 
{
    public static ActionEngine instance;
    public AchievementManager achievementManager;
    public bool testPoints = false;
    public EventDispatcher OnPauseGame;
    public EventDispatcher OnUnpauseGame;
    public List<ForceField> attractors;	
    [HideInInspector] public Hero hero;
	
	/// <summary>
	/// ChangeState reaches this property by the string "faixaForce" in a tween, so renaming it
	/// breaks that tween. It maps straight onto the _Value float of renderFaixaAqualad's material.
	/// </summary>
	private float faixaForce
	{
		get { return renderFaixaAqualad.material.GetFloat("_Value"); }
		set { renderFaixaAqualad.material.SetFloat("_Value", value); }
	}
	
    public Agregor blockbuster;
	public HeroChoosed heroChoosed;
	public static HeroChoosed globalHeroChoosed;
    public GameStates gameState;
    public StageLimits stageLimits;
    public Difficulty difficulty;
    public ArenaCamera gamePlayCamera;
    public SoundNode gamePlayTrack;
    public Environment environment;
    public ScoreManager scoreManager;
    public ComboManager comboManager;
    public GameObject[] heroes;
	public Transform[] bossArrivePositions;
	public static bool tryAgain;
	public AudioClip trilhaGamePlay;
	public AudioClip trilhaMenu;
	public AudioClip trilhaGameOver;
	public AudioClip trilhaChefao;
	public AudioSource trilhas;
	public Renderer renderFaixaAqualad;

    [HideInInspector]
    public MenuGUI menuGUI;
	
    [HideInInspector]
    public HUDGUI hudGUI;
    [HideInInspector]
    public bool isPaused = false;
	
	/// <summary>
	/// The dispatchers and instance are set in Awake so that Level and EnemySpawnPoint can
	/// subscribe in their Start. heroes must hold at least two entries, and index 1 is the default
	/// hero.
	/// </summary>
	void Awake()
	{
		OnPauseGame = new EventDispatcher();
		OnUnpauseGame = new EventDispatcher();
		instance = this;
		hero = heroes[1].GetComponent<Hero>();		
	}
	
	void Start () 
	{
		trilhas = gameObject.AddComponent<AudioSource>();
		trilhas.loop = true;
		trilhas.volume = 0;		
		
		attractors = new List<ForceField>();
		
		difficulty = Difficulty.EASY;
		
		scoreManager = new ScoreManager();

		menuGUI = new MenuGUI();
		menuGUI.visible = false;
		menuGUI.OnButtonPlay += delegate
		{
			ChangeState(GameStates.IN_GAME);
		};
		GUIStage.stage.AddChild(menuGUI);
		
		hudGUI = new HUDGUI();
		hudGUI.visible = false;
		hudGUI.FadeOut(1.5f);
		GUIStage.stage.AddChild(hudGUI);

		// tryAgain is static, so it keeps its value into the next Start. It is cleared first, and
		// heroChoosed is restored before ChangeState reads it.
		if (tryAgain)
		{
			tryAgain = false;
			heroChoosed = globalHeroChoosed;
			ChangeState(GameStates.IN_GAME);
			GUIStage.stage.Dispatch((int)GUIEventType.VIDEO_AD_COMPLETE);
		
		}
		else
		{
			globalHeroChoosed = HeroChoosed.AQUALAD;
			// Otherwise the state set in the inspector is entered, and the menu track starts from
			// the volume of 0 set above, with a tween raising it toward 1.
			ChangeState(gameState);
			trilhas.clip = trilhaMenu;
			trilhas.Play();
			ByteTween.Add<float>(trilhas, "volume", 1.0f, 2.0f, 0, LinearEase.Ease);
		}
		
		// Level dispatches a PAUSE BaseEvent on OnPauseGame, which sets isPaused here. The same
		// type on OnUnpauseGame clears it.
		instance.OnPauseGame.AddListener((int)AutoGameTypes.PAUSE, delegate(BaseEvent ev)
		{
			isPaused = true;
		});

		instance.OnUnpauseGame.AddListener((int)AutoGameTypes.PAUSE, delegate(BaseEvent ev)
		{
			isPaused = false;
		});
		
		
	}
	
	void Update()
	{
		ByteTween.Update();
	}
	
	public void ChangeState(GameStates p_state)
	{
		gameState = p_state;
		
		switch(gameState)
		{
			case GameStates.IN_GAME:
				for (int i = 0; i < heroes.Length; i++)
				{
					switch(heroChoosed)
					{
						case HeroChoosed.SUPERBOY:
							// The names only decide whether a branch fires. The hero and the
							// deactivated object always come from fixed indices 0 and 1, so heroes
							// must hold the SuperBoy object at 0 and Aqualad at 1.
							if (heroes[i].name == "HeroSuperBoy")
							{
								hero = heroes[0].GetComponent<Hero>();
							}
							if (heroes[i].name == "HeroAqualad")
							{
								heroes[1].SetActiveRecursively(false);
							}
							break;
						case HeroChoosed.AQUALAD:
							if (heroes[i].name == "HeroAqualad")
							{
								hero = heroes[1].GetComponent<Hero>();
							}
							if (heroes[i].name == "HeroSuperBoy")
							{
								heroes[0].SetActiveRecursively(false);
							}
							ByteTween.Add<float>(this, "faixaForce", 1, 2.4f, 1.0f, LinearEase.Ease);
							break;
						default:
							break;
					}
				}
			
			    // Stop is deferred to the tween's UPDATE_END event so the menu track fades out
			    // instead of cutting off.
			    if (trilhas.isPlaying)
			    {
			        ByteTween.Add<float>(trilhas, "volume", 0.0f, 1.0f, 0, LinearEase.Ease).AddListener(TweenEventType.UPDATE_END, delegate(TweenEvent tEvt){
				    trilhas.Stop();
				    });
			    }
				
			    scoreManager.score = 0;
			
			    instance.gamePlayTrack.Fade(0.5f, 1.0f);
				
			    LevelManager.instance.Enable();
				
			    GUIStage.stage.RemoveChild(menuGUI);
			    hudGUI.visible = true;
				hudGUI.Show();
				break;
			case GameStates.INTRO:
				LevelManager.instance.Disable();
				menuGUI.visible = true;
				hudGUI.visible = false;
				break;
			case GameStates.END:
				LevelManager.instance.Disable();

			    hudGUI.GameOver(instance.scoreManager.score);
				
				AchievementManager.SendStat(con.aquiris.achievement.ArenaChampion, instance.scoreManager.score);
				
				// Godlike is reported here only if no health pickup has already sent it and
				// cleared the flag during this run.
				if (PowerUpManager.notPickUpHealth)
				{
					AchievementManager.SendStat(con.aquiris.achievement.Godlike, instance.hero.level);
					PowerUpManager.notPickUpHealth = false;
				}

				// Volume is zeroed before the clip switch so the game-over track starts silent and
				// is then tweened up.
				trilhas.volume = 0;
				if (trilhas.isPlaying)
				{
					trilhas.Stop();
				}

				instance.gamePlayTrack.Fade(0, 1);
				
				trilhas.clip = trilhaGameOver;
				trilhas.Play();
				ByteTween.Add<float>(trilhas, "volume", 1.0f, 1.0f, 0, LinearEase.Ease);

				break;
		}
	}
	
    public void HeroDied()
    {
        ChangeState(GameStates.END);
    }
    
    public void PlayTrilhaChefao()
    {
        // Each boss-track method fades gamePlayTrack and restarts trilhas with a new clip. The
        // volume tween starts from whatever volume trilhas has at that moment.
        instance.gamePlayTrack.Fade(0f,2f);
        trilhas.clip = trilhaChefao;
        trilhas.Play();
        ByteTween.Add<float>(trilhas, "volume", 1.0f, 2.0f, 0, LinearEase.Ease);
    }
    
    public void EndTrilhaChefao()
    {
        instance.gamePlayTrack.Fade(0f,2f);
        trilhas.clip = trilhaGamePlay;
        trilhas.Play();
        ByteTween.Add<float>(trilhas, "volume", 1.0f, 2.0f, 0, LinearEase.Ease);
    }
    
    public void TryAgain()
    {
        // This only detaches the GUIs and clears the video-ad listeners. It leaves tryAgain
        // unchanged.
        GUIStage.stage.RemoveChild(hudGUI);
		GUIStage.stage.RemoveChild(menuGUI);
		
		GUIStage.stage.RemoveAllListeners((int)GUIEventType.VIDEO_AD_COMPLETE);
		GUIStage.stage.RemoveAllListeners((int)GUIEventType.VIDEO_AD_VIEW);
	}
	
    public void FadeIn(float p_time)
    {
        hudGUI.FadeIn(p_time);
    }
	
    public void FadeOut(float p_time)
    {
        hudGUI.FadeOut(p_time);
    }
}
