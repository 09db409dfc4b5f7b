/*
 * While the game is in the Rolling state, each frame pushes the ball sideways with a strength read
 * from laneParams. That strength is interpolated linearly by how far the ball has travelled along
 * z from startZ to maxZ. The push is proportional to the ball's spin about z, and the same value
 * sets its angular drag. GetCurrentEffect and GetBall expose the last value and the ball for other
 * components.
 */
using UnityEngine;

public class BallEffect : MonoBehaviour {

    public float[] laneParams;
    private float maxZ = 1;
    private float startZ = -17;
    private float fixedEffectScale = 12.5f;
    private float currentEffect;
    private Transform ball;
    private GameManager _gameManager;
    
	void Start () {
        _gameManager = GameObject.Find("Game Manager").GetComponent<GameManager>();
        ball = _gameManager.ball;
	}
	
	void Update () 
    {
        if (GameManager.CurrentState == GameState.Rolling)
        {
            ApplyEffect();
        }
	}
    
    private void ApplyEffect()
    {
        if (laneParams.Length == 0)
        {
            return;
        }
        if(laneParams.Length > 1)
        {
            // Maps z to a 0..1 fraction of the lane without clamping; with startZ -17 and maxZ 1,
            // z = -8 gives 0.5.
            float relativePosition = (ball.position.z - startZ) / (maxZ - startZ);

            // Example with 5 entries and relativePosition 0.6: the scaled position is 2.4, so
            // lowerIndex is 2 and upperIndex is 3.
            int lowerIndex = (int)(relativePosition * (laneParams.Length - 1));
            int upperIndex = lowerIndex + 1;

            // Past the last entry, both indices point at it.
            if (upperIndex >= laneParams.Length)
            {
                upperIndex = lowerIndex = laneParams.Length - 1;
            }

            if (lowerIndex < 0)
            {
                lowerIndex = upperIndex = 0;
            }

            // The weight is the fractional part of the scaled position (0.4 in the example),
            // giving 0.6*laneParams[2] + 0.4*laneParams[3]; when both indices are equal the two
            // weights sum to 1, so the result is that single entry.
            float upperWeight = relativePosition * (laneParams.Length - 1) - lowerIndex;

            currentEffect = (1-upperWeight)*laneParams[lowerIndex] + 
                            (upperWeight)*laneParams[upperIndex];
        }
        else
        {
            currentEffect = laneParams[0];
        }
        
        // The force lies along x and is proportional to minus the ball's z spin, so a ball with no
        // z spin gets no sideways push.
        ball.rigidbody.AddForce(
            Time.deltaTime * fixedEffectScale * currentEffect *
            new Vector3(-ball.rigidbody.angularVelocity.z, 0, 0));
        
        ball.rigidbody.angularDrag = 0.1f * currentEffect;
    }

    public float GetCurrentEffect()
    {
        return currentEffect;
    }

    public Transform GetBall()
    {
        return ball;
    }
}
