/*
 * Builds the end-of-game panel entirely in the constructor and keeps it centred on the stage. Show
 * writes the final score into the total field, and SetVariables swaps the hero face for the larger
 * texture. Pressing play again sets the static tryAgain flag, calls TryAgain, cancels every
 * ByteTween and reloads scene 0. Every visible element is a child of _spBackground, so moving that
 * sprite in Resize moves the whole panel.
 */
using UnityEngine;
using com.branevia.events;
using com.branevia.gui;
using com.branevia.motion.tween;
using com.branevia.math;

public class WindowGameOver : com.branevia.gui.GUIContainer
{
	private GUISprite _spBackground;
	private GUISprite _spTitle;
	private GUISprite _spFaceHero;
	private GUISprite[] _spStarNormal;
	private GUISprite[] _spStarSelected;
	private GUITextField _tfieldEnemiesDefeated;
	private GUITextField _tfieldPointsEnemiesDefeated;
	private GUITextField _tfieldBossBonus;
	private GUITextField _tfieldPointsBossBonus;
	private GUITextField _tfieldTotal;
	private GUITextField _tfieldAwesome;
	private GUITextField _tfieldTextCongratulations;

	private GUIButton _btPlayAgain;

	public WindowGameOver()
	{
		// Re-centres the panel whenever the stage reports a resize.
		stage.AddListener(GUIStageEventType.RESIZE, delegate(GUIBaseEvent ev){
			Resize();
		});

		_spBackground = new GUISprite(string.Empty, GUIManager.GetTexture("window_fundo_fim_jogo"));
		// A pivot of (0.5, 0.5) pairs with Resize, which sets this sprite's position to the stage
		// centre.
		_spBackground.relativePivot = new Vector2(0.5f, 0.5f);
		AddChild(_spBackground);

		_spTitle = new GUISprite(string.Empty, GUIManager.GetTexture("mission_complete"));
		// The positions of the title and later children are set within _spBackground, because they
		// are added to it.
		_spTitle.position = new Vector2(86, 125);
		_spBackground.AddChild(_spTitle);

		// The small face is chosen at construction. SetVariables later replaces it with the
		// full-size face for the same hero.
		_spFaceHero = new GUISprite(string.Empty, GUIManager.GetTexture(ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY ? "superboy_face_small" : "aqualad_face_small"));
		_spFaceHero.position = new Vector2(94, 57);
		_spBackground.AddChild(_spFaceHero);

		// There are five star slots, and each normal and selected pair shares one spot at x = 175
		// + i*32, which gives 175, 207, 239, 271 and 303. The selected copies start hidden.
		_spStarNormal = new GUISprite[5];
		_spStarSelected = new GUISprite[5];
		for(int i = 0; i < _spStarNormal.Length; ++i)
		{
			_spStarNormal[i] = new GUISprite(string.Empty, GUIManager.GetTexture("star_none"));
			_spStarNormal[i].position = new Vector2(175 + i*32, 321);
			_spStarSelected[i] = new GUISprite(string.Empty, GUIManager.GetTexture("star_color"));
			_spStarSelected[i].position = new Vector2(175 + i*32, 321);
			_spStarSelected[i].visible = false;
		}

		_tfieldEnemiesDefeated = new GUITextField(string.Empty, "ENEMIES DEFEATED");
		_tfieldEnemiesDefeated.font = GUIManager.GetFont("AlwynBold_17");
		_tfieldEnemiesDefeated.autoSize = TextFieldAutoSize.LEFT;
		_tfieldEnemiesDefeated.position = new Vector2(117, 197);

		_tfieldPointsEnemiesDefeated = new GUITextField(string.Empty, "544");
		_tfieldPointsEnemiesDefeated.font = GUIManager.GetFont("AlwynBold_21");
		_tfieldPointsEnemiesDefeated.position = new Vector2(316, 196);
		_tfieldPointsEnemiesDefeated.autoSize = TextFieldAutoSize.LEFT;

		_tfieldBossBonus = new GUITextField(string.Empty, "BOSS BONUS");
		_tfieldBossBonus.font = GUIManager.GetFont("AlwynBold_17");
		_tfieldBossBonus.position = new Vector2(175, 230);
		_tfieldBossBonus.autoSize = TextFieldAutoSize.LEFT;

		_tfieldPointsBossBonus = new GUITextField(string.Empty, "X2");
		_tfieldPointsBossBonus.font = GUIManager.GetFont("AlwynBold_21");
		_tfieldPointsBossBonus.position = new Vector2(316, 229);
		_tfieldPointsBossBonus.autoSize = TextFieldAutoSize.LEFT;

		// Show overwrites this text with the real score.
		_tfieldTotal = new GUITextField(string.Empty, "SCORE     4952");
		_tfieldTotal.font = GUIManager.GetFont("AlwynBold_29");
		_tfieldTotal.autoSize = TextFieldAutoSize.LEFT;
		_tfieldTotal.position = new Vector2(306, 243);
		_tfieldTotal.color = XColor.white;
		_spBackground.AddChild(_tfieldTotal);

		_tfieldAwesome = new GUITextField(string.Empty, "AWESOME!");
		_tfieldAwesome.font = GUIManager.GetFont("AlwynBold_26");
		_tfieldAwesome.autoSize = TextFieldAutoSize.LEFT;
		_tfieldAwesome.position = new Vector2(499, 186);
		_tfieldAwesome.color = new XColor(0xFF68BBFF);

		_tfieldTextCongratulations = new GUITextField(string.Empty, "YOU SAVE THE DAY FROM\nTHE GENOMORPHS!\n\nBUT CAN YOU GO FARTHER\nNEXT TIME?");
		_tfieldTextCongratulations.font = GUIManager.GetFont("AlwynBold_16");
		_tfieldTextCongratulations.autoSize = TextFieldAutoSize.CENTER;
		_tfieldTextCongratulations.aligment = TextFieldAligment.MULTILINE;
		_tfieldTextCongratulations.position = new Vector2(463, 208);
		_tfieldTextCongratulations.width = 196;

		_btPlayAgain = new GUIButton
					   (
							new GUISprite(string.Empty, GUIManager.GetTexture("botao_playagain_none")), 
							new GUISprite(string.Empty, GUIManager.GetTexture("botao_playagain_over")), 
							null, 
							null
					   );

		// The static flag is set before TryAgain runs. Pending tweens are then cleared before
		// scene 0 is loaded.
		_btPlayAgain.AddListener(GUIMouseEventType.PRESS, delegate(GUIBaseEvent ev){
			ActionEngine.tryAgain = true;
			ActionEngine.instance.TryAgain();
			ByteTween.CancelAll();
			Application.LoadLevel(0);
		});		
		_btPlayAgain.position = new Vector2(348, 368);
		_spBackground.AddChild(_btPlayAgain);

		// Sets the initial placement, since the listener above only runs on later resize events.
		Resize();
	}

	private void Resize()
	{
		// Places the centre 21 px above the stage middle. For example, a 1024x768 stage gives
		// (512, 363).
		_spBackground.position = new Vector2(stage.width * 0.5f,stage.height * 0.5f-21);
	}

	public void Show(int p_points)
	{
		// The format pads to six digits, so 4952 becomes "SCORE     004952". Scores longer than
		// six digits print in full.
		_tfieldTotal.text = string.Format("SCORE     {0:000000}", p_points);
	}

	public void SetVariables()
	{
		// Uses the full-size face textures instead of the _small ones picked in the constructor.
		_spFaceHero.texture = GUIManager.GetTexture(ActionEngine.instance.heroChoosed == HeroChoosed.SUPERBOY ? "superboy_face" : "aqualad_face");
	}
}
