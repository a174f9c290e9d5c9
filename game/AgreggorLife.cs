/*
 * Shows a health bar that always faces the camera. SetLife clamps the value to 0..1 and tweens the
 * bar's x scale over half a second, and Update turns the object toward the camera every frame.
 */
using com.branevia.motion.tween;
using UnityEngine;

public class AgreggorLife : MonoBehaviour
{
    private float _life;
    private Transform _thisTransform;
    public Transform lifeTextureTransform;
    public Camera mainCamera;
    private float _initialSizeX;

    public AgreggorLife()
    {
    }

    private void Start()
    {
        this._initialSizeX = this.lifeTextureTransform.localScale.x;
        this.SetLife(1f);
        this._thisTransform = base.transform;
    }

    private void Update()
    {
        this._thisTransform.LookAt(this.mainCamera.transform.position);
    }

    public void SetLife(float p_value)
    {
        this._life = Mathf.Clamp(p_value, 0f, 1f);
        // The target x scale is (1 - life) * 0.18. Full life gives 0, and life 0.25 gives 0.75 *
        // 0.18 = 0.135. The y and z scales are kept as they are.
        ByteTween.Add<Vector3>(this.lifeTextureTransform, "localScale", new Vector3((1f - this._life) * 0.18f, this.lifeTextureTransform.localScale.y, this.lifeTextureTransform.localScale.z), 0.5f, 0f, com.branevia.motion.tween.transition.CubicEase.Out);
    }
}
