/*
 * Drives the ball's visual effects each frame. It keeps two trail objects on opposite sides of
 * their parent at radius 0.1. Their opacity follows the current lane effect times the ball's z
 * spin, while the centre trail fades the opposite way. While the ball rolls, it feeds a ring
 * particle emitter whose emission starts from the forward speed and then decays. All these objects
 * are looked up by name in Start.
 */
using UnityEngine;

public class BallTrail : MonoBehaviour {

    public float alphaMultiplier;
    public float minEffectToAppear;

    public float emissionDecay = 3;
    public float emissionMultiplier = 8;

    private GameObject trail1;
    private GameObject trail2;
    private GameObject centerTrail;
    private GameObject ringEffect;

    private BallEffect ballEffect;
    private float currentAlpha;

    private bool _startedRingEffect;
    private float _emission;

    private GameManager _gameManager;
    
    // Use this for initialization
    void Start()
    {
        trail1 = GameObject.Find("Trail1");
        trail2 = GameObject.Find("Trail2");
        centerTrail = GameObject.Find("CenterTrail");
        ringEffect = GameObject.Find("RingEffect");
        ballEffect = GameObject.Find("BallEffect").GetComponent<BallEffect>();

        _gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();

        _startedRingEffect = false;
    }

    // Update is called once per frame
    void Update()
    {
        keepTrailsOnBorder();

        adjustTrailsAlpha();
        adjustRingEffect();
    }

    /// <summary>
    /// The angle of trail1 around its parent is kept but its distance is reset to 0.1, and trail2
    /// is mirrored through the centre; both sit at the parent's z. Example: trail1 directly right
    /// of the centre ends 0.1 right of it, and trail2 0.1 left.
    /// </summary>
    private void keepTrailsOnBorder()
    {
        float radius = 0.1f;
        Vector3 centerPos = trail1.transform.parent.position;
        Vector3 currentPos = trail1.transform.position;

        float angle = Mathf.Atan2(currentPos.y - centerPos.y,
            currentPos.x - centerPos.x);

        trail1.transform.position = new Vector3(centerPos.x + radius * Mathf.Cos(angle),
                                                centerPos.y + radius * Mathf.Sin(angle),
                                                centerPos.z);
        trail2.transform.position = new Vector3(centerPos.x - radius * Mathf.Cos(angle),
                                                centerPos.y - radius * Mathf.Sin(angle),
                                                centerPos.z);
    }

    /// <summary>
    /// Alpha is effect × |spin z|/10 × alphaMultiplier, clamped to [minEffectToAppear, 1]. Example:
    /// effect 0.5, spin 20 and multiplier 1 give 1.0. The centre trail gets 1 − alpha, and the RGB
    /// comes from trail1's shared material.
    /// </summary>
    private void adjustTrailsAlpha()
    {
        Color c = trail1.renderer.sharedMaterial.GetColor("_Color");

        float multiplier = Mathf.Abs(ballEffect.GetBall().rigidbody.angularVelocity.z/10);

        currentAlpha = ballEffect.GetCurrentEffect() * (multiplier) * alphaMultiplier;
        currentAlpha = Mathf.Max(minEffectToAppear, currentAlpha);
        currentAlpha = Mathf.Min(1, currentAlpha);
        trail1.renderer.material.SetColor("_Color", new Color(c.r, c.g, c.b, currentAlpha));
        trail2.renderer.material.SetColor("_Color", new Color(c.r, c.g, c.b, currentAlpha));
        centerTrail.renderer.material.SetColor("_Color", new Color(c.r, c.g, c.b, 1 - currentAlpha));
    }

    /// <summary>
    /// On the first Rolling frame with the ring effect enabled, emission is 8 times the forward
    /// speed, then drops by 3 each frame down to 0; velocity 10 gives 80, 77, 74 and so on.
    /// Particle energy is 1 minus the trail alpha.
    /// </summary>
    private void adjustRingEffect()
    {
        if (GameManager.CurrentState == GameState.Rolling && _gameManager.GetComponent<GameManager>().shouldApplyRingEffect)
        {
            if (!_startedRingEffect)
            {
                _emission = emissionMultiplier * ballEffect.GetBall().rigidbody.velocity.z;
                _startedRingEffect = true;
            }
            else
            {
                _emission -= emissionDecay;

                if (_emission <= 0)
                {
                    _emission = 0;
                }
            }

            ringEffect.GetComponent<ParticleEmitter>().maxEmission = _emission;
            ringEffect.GetComponent<ParticleEmitter>().maxEnergy = 1-currentAlpha;
        }
        else
        {
            _emission = 0;
            ringEffect.GetComponent<ParticleEmitter>().maxEmission = 0;
            ringEffect.GetComponent<ParticleEmitter>().maxEnergy = 0;
        }

        // The start flag clears only when rolling stops; if the ring effect is switched off and
        // back on during one roll, emission stays at 0.
        if (GameManager.CurrentState != GameState.Rolling)
        {
            _startedRingEffect = false;
        }
    }

    

}
