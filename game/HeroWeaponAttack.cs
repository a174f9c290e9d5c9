/*
 * Shows a weapon mesh for part of an attack animation. Start records the material's two initial
 * colours. OnEnable activates and plays the weapon animation and schedules the hide. Update
 * reveals the weapon in a short window just after frameToShowWeapon. Showing and hiding both fade
 * only alpha from the recorded colours, and _showingWeapon keeps the reveal from repeating.
 */
using UnityEngine;
using com.branevia.system;
using com.branevia.motion.tween;
using com.branevia.motion.tween.transition;

public class HeroWeaponAttack : HeroAttack {
    public Animation animationWeapon;
    public GameObject weapon;
    
    public int frameToShowWeapon;
    public float timeToHideWeapon;
    
    /// <summary>
    /// True from the reveal until the hide fade has finished.
    /// </summary>
    private bool _showingWeapon;
    private Color _initalColor1;
    private Color _initalColor2;
    
    /// <summary>
    /// _color1 and _color2 wrap the material's _Color and _Color2 so ByteTween can animate them by
    /// name.
    /// </summary>
    private Color _color1 {
        get {
            return weapon.renderer.material.GetColor("_Color");
        }
        set {
            weapon.renderer.material.SetColor("_Color", value);
        }
    }
    private Color _color2 {
        get {
            return weapon.renderer.material.GetColor("_Color2");
        }
        set {
            weapon.renderer.material.SetColor("_Color2", value);
        }
    }
    
    public void Start() {
        base.Start();
        // Recorded before any fade changes alpha, so later fades can bring back the full colour.
        _initalColor1 = _color1;
        _initalColor2 = _color2;
    }
    
    public override void OnEnable() {
        base.OnEnable();
        animationWeapon.gameObject.active = true;
        animationWeapon["Take 001"].time = 0;
        animationWeapon["Take 001"].time = 0;
        animationWeapon.Play();
        // After timeToHideWeapon, both colours fade to zero alpha. A nested callback matched to
        // the 0.2 fade then hides the renderer, clears _showingWeapon and deactivates the weapon
        // animation object.
        Timer.TimedFunction(timeToHideWeapon, delegate {
            ByteTween.Add(this, "_color1", new Color(_initalColor1.r, _initalColor1.g, _initalColor1.b, 0), 0.2f, 0, CubicEase.Out);
            ByteTween.Add(this, "_color2", new Color(_initalColor2.r, _initalColor2.g, _initalColor2.b, 0), 0.2f, 0, CubicEase.Out);
            Timer.TimedFunction(0.2f, delegate {
                weapon.renderer.enabled = false;
                _showingWeapon = false;
                animationWeapon.gameObject.active = false;
            });
        });
    }
    
    public override void Update() {
        base.Update();
        // The window is open at both ends: with frameToShowWeapon 10, the reveal fires when
        // currentFrame is above 10 and below 15, and only once, because _showingWeapon then blocks
        // it.
        if (currentFrame > frameToShowWeapon && !_showingWeapon && currentFrame < frameToShowWeapon + 5) {
            // Alpha is set to zero before the renderer is enabled, so the weapon fades in instead
            // of appearing at full opacity.
            _color1 = new Color(_initalColor1.r, _initalColor1.g, _initalColor1.b, 0);
            _color2 = new Color(_initalColor2.r, _initalColor2.g, _initalColor2.b, 0);
            _showingWeapon = true;
            weapon.renderer.enabled = true;
            ByteTween.Add(this, "_color1", new Color(_initalColor1.r, _initalColor1.g, _initalColor1.b, _initalColor1.a), 0.2f, 0, CubicEase.Out);
            ByteTween.Add(this, "_color2", new Color(_initalColor2.r, _initalColor2.g, _initalColor2.b, _initalColor2.a), 0.2f, 0, CubicEase.Out);
        }
    }
}
