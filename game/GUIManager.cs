/*
 * Central access to the GUI. It indexes the textures and fonts set in the inspector by asset name,
 * advances tweens every frame and draws the GUI stage while updateGui is set. Each screen is
 * static and is created the first time it is read. It is then attached to a shared 900×500
 * container or directly to the stage, so it exists once per process and is added to the display
 * list only once. Texture and font lookups need Awake to have run first.
 */
using UnityEngine;
using com.branevia.motion.tween;
using System.Collections.Generic;
using com.branevia.gui;

public class GUIManager : MonoBehaviour {

	/// <summary>
	/// The last GUIManager to run Awake overwrites this.
	/// </summary>
	public static GUIManager instance;
	public Texture2D[] textures;
	public Font[] fonts;

	public GUIStage stage;

	public bool updateGui;

	static Dictionary<string, Texture2D> dictTextures;
	static Dictionary<string, Font> dictFonts;

	static GUIContainer _container;
	static PainelCentral _painelCentral;
	static MenuGUI _telaInicial;
	static WindowInstructions _telaInstructions;
	static MenuGUI _history1;
	static WindowGameOver _gameOver;
	static ComboUnlocked _comboUnlocked;
	static GetReadyAgreggor _getReadyAgreggor;
	static AgreggorDefeated _agreggorDefeated;

	/// <summary>
	/// The container is also created on first use and is added to the stage the first time any
	/// screen that lives in it is read.
	/// </summary>
	static GUIContainer container {
		get {
			if(_container == null) {
				_container = new GUIContainer();
				_container.width = 900;
				_container.height = 500;
				GUIStage.stage.AddChild(_container);
			}
			return _container;
		}
	}

	public static PainelCentral painelCentral {
		get {
			if(_painelCentral == null) {
				_painelCentral = new PainelCentral();
				// This reads the property rather than the field, but the field is already set
				// above, so the getter returns at once.
				GUIStage.stage.AddChild(painelCentral);
			}
			return _painelCentral;
		}
	}
	public static MenuGUI telaInicial {
		get {
			if(_telaInicial == null) {
				_telaInicial = new MenuGUI();
				container.AddChild(_telaInicial);
			}
			return _telaInicial;
		}
	}
	public static WindowInstructions telaInstructions {
		get {
			if(_telaInstructions == null) {
				_telaInstructions = new WindowInstructions(WindowType.CONTROLS, WindowSection.INSTRUCTIONS);
				container.AddChild(_telaInstructions);
			}
			return _telaInstructions;
		}
	}
	
	public static MenuGUI history1 {
		get {
			if(_history1 == null) {
				_history1 = new MenuGUI();
				container.AddChild(_history1);
			}
			return _history1;
		}
	}

	public static WindowGameOver gameOver {
		get {
			if(_gameOver == null) {
				_gameOver = new WindowGameOver();
				GUIStage.stage.AddChild(_gameOver);
			}
			return _gameOver;
		}
	}

	public static ComboUnlocked comboUnlocked {
		get {
			if(_comboUnlocked == null) {
				_comboUnlocked = new ComboUnlocked();
				container.AddChild(_comboUnlocked);
			}
			return _comboUnlocked;
		}
	}

	public static GetReadyAgreggor getReadyAgreggor {
		get {
			if(_getReadyAgreggor == null) {
				_getReadyAgreggor = new GetReadyAgreggor();
				container.AddChild(_getReadyAgreggor);
			}
			return _getReadyAgreggor;
		}
	}

	public static AgreggorDefeated agreggorDefeated {
		get {
			if(_agreggorDefeated == null) {
				_agreggorDefeated = new AgreggorDefeated();
				container.AddChild(_agreggorDefeated);
			}
			return _agreggorDefeated;
		}
	}

	void Awake()
	{
		instance = this;
		// The dictionaries are built only once per process, so a later Awake keeps the first set.
		// Add throws on a repeated asset name.
		if(dictTextures == null) {
			dictTextures = new Dictionary<string, Texture2D>();
			for(int i = 0; i < textures.Length; i++) {
				if(textures[i] != null)
					dictTextures.Add(textures[i].name, textures[i]);
			}
		}
		if(dictFonts == null) {
			dictFonts = new Dictionary<string, Font>();
			if(fonts != null) {
				for(int i = 0; i < fonts.Length; i++) {
					dictFonts.Add(fonts[i].name, fonts[i]);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Advances all running tweens once per frame.
		ByteTween.Update();
	}

	void OnGUI()
	{
		if(updateGui) {
			// OnGUI can run several times per frame, once per GUI event, so Display runs for each
			// event.
			GUIStage.Display();
		}
	}

	public static Texture2D GetTexture(string p_name)
	{
		// A missing texture logs the upper-cased name and returns null, while GetFont throws
		// instead.
		if(dictTextures.ContainsKey(p_name)) {
			return dictTextures[p_name];
		} else {
			Debug.LogError("Nao encontradada textura: " + p_name.ToUpper());
		}
		return null;
	}

	public static Font GetFont(string p_font)
	{
		if(dictFonts != null && dictFonts.ContainsKey(p_font)) {
			return dictFonts[p_font];
		} else {
			throw new System.Exception("Font not found!");
		}
	}

	public static void ClearStage()
	{
	}
}
