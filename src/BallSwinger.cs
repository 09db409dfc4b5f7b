/*
 * Turns vertical pointer drags into a backswing that moves the ball along a vertical circle in the
 * y–z plane, advancing the tutorial prompts along the way. InputHandler scales pointer positions
 * by the inverse of the YDPI value, so drags are measured independently of pixel density.
 * BallSwinging must be called every frame, and it dispatches on ballSwingState. Reset hangs the
 * circle one radius above the ball. In SwingUp, dragging changes inverseBallHeight and
 * CalculateBallPosition places the ball on the circle. A fast upward drag switches to Descending,
 * where BallSwingDown keeps moving the ball using the public ballSpeed. Several touches at once
 * restart the swing.
 */
using System;
using UnityEngine;

public static class InputHandler
{
    private static bool _initialized = false;
    private static DisplayMetrics _displayMetrics = null;
    private static float _inputScreenScale = 0;

    /// <summary>
    /// The flag is set before reading the metrics, so this runs at most once; a non-positive YDPI
    /// falls back to 90.
    /// </summary>
    private static void Initialize()
    {
        _initialized = true;
        _displayMetrics = DisplayMetrics.getInstance();
        if (_displayMetrics.YDPI > 0)
        {
            _inputScreenScale = 1 / _displayMetrics.YDPI;
        }
        else
        {
            _inputScreenScale = 1 / 90.0f;
        }
    }

    /// <summary>
    /// Initializes lazily on first use and scales all three components of the pointer position,
    /// though callers here read only y.
    /// </summary>
    public static Vector3 ScaledInputPosition()
    {
        if (!_initialized)
        {
            Initialize();
        }
        return Input.mousePosition * _inputScreenScale;
    }

}

public class BallSwinger
{
    public enum BallSwingState
    {
        Uninitialized,
        SwingUp,
        Descending,
        Done
    }

    private const float swingMultiplier = 1.0f;
    private const float minBallZSpeed = 2.0f;
    private const float _minThrowableHeight = 0.6f;

    /// <summary>
    /// How far below circleCenter the ball sits along y; it is the vertical leg of the circle, so
    /// the ball's y is circleCenter.y minus this value.
    /// </summary>
    private float inverseBallHeight;
    private float radius;
    private float maxTouchSpeed = 5.0f;
    private float lastInputZ;

    private BallSwingState ballSwingState;
    private Transform ball;
    private Vector3 circleCenter;
    private float maxBallHeight;
    public Vector3 ballSpeed;

    private bool started;

    private TutorialManager _tutorialManager;

	/// <summary>
	/// State starts at Uninitialized, so the first BallSwinging call runs Reset before any swinging
	/// happens.
	/// </summary>
	public BallSwinger( Transform ball, ThrowInput throwInput)
	{
		this.ball = ball;
        ballSwingState = BallSwingState.Uninitialized;

        _tutorialManager = GameObject.Find("tutorialCamera").GetComponent<TutorialManager>();
	}

    /// <summary>
    /// With inverseBallHeight equal to radius, the circle's z offset is zero, so
    /// CalculateBallPosition leaves the ball where it is until the player drags.
    /// </summary>
    public void Reset()
    {
        radius = 1.0f;
        maxBallHeight = 1.0f;
        inverseBallHeight = maxBallHeight;
        circleCenter = ball.position;
        circleCenter.y += radius;   // circleCenter += Up
        ballSwingState = BallSwingState.SwingUp;

        started = false;
    }

    private void BallSwingRunner()
    {
        // Kept so the height can be restored at the end if this frame's drag pushes it below 0.3.
        float actualInverseHeight = inverseBallHeight;

        if (_tutorialManager.SecondPartTutorial)
        {
            if (_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.Awesome))
            {
                _tutorialManager.NextState(false);
            }

            _tutorialManager.ManageState(TutorialManager.TutorialState.Finished, "That`s it! Now get bowling!", null);
        }
        else
        {
            if (_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.Great))
            {
                _tutorialManager.NextState(false);
            }

            _tutorialManager.ManageState(TutorialManager.TutorialState.HookThrowInfo, "Now let`s try a hook throw:", null);
        }


        // Once the ball's y reaches maxBallHeight (1.0), the prompt moves from dragging down to
        // dragging up.
        if (ball.position.y >= maxBallHeight)
        {
            if (_tutorialManager.SecondPartTutorial)
            {
                if (_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.DragDown2))
                {
                    _tutorialManager.NextState(false);
                }

                _tutorialManager.ManageState(TutorialManager.TutorialState.DragUpHookThrow, "Drag up in a curve to throw a hook ball", _tutorialManager.dragUpHookThrowAnimation);
                
            }
            else
            {
                if (_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.DragDown))
                {
                    _tutorialManager.NextState(false);
                }
                _tutorialManager.ManageState(TutorialManager.TutorialState.DragUp, "Drag up to throw", _tutorialManager.dragUpAnimation);
                
            }
        }
        
        if (Input.GetMouseButtonDown(0))
        {
            if (_tutorialManager.SecondPartTutorial)
            {
                if (_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.TouchAnywhere2))
                {
                    _tutorialManager.NextState(false);
                }
                _tutorialManager.ManageState(TutorialManager.TutorialState.DragDown2, "Drag down", _tutorialManager.dragDownAnimation);
            }
            else
            {
                if (_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.TouchAnywhere))
                {
                    _tutorialManager.NextState(false);
                }
                Debug.Log("Drag Down");
                _tutorialManager.ManageState(TutorialManager.TutorialState.DragDown, "Drag down", _tutorialManager.dragDownAnimation);
            }

            // Records the press point, so the first held frame measures its change from where the
            // touch began.
            lastInputZ = InputHandler.ScaledInputPosition().y;
            
            started = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            started = false;
            if (!_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.Awesome))
            {
                FirstTutorialState();
            } 
        }

        if (Input.GetMouseButton(0))
        {
            float currentInputZ = swingMultiplier * InputHandler.ScaledInputPosition().y;
            float deltaZ = currentInputZ - lastInputZ;
            lastInputZ = currentInputZ;

            // The drag step is scaled by the cosine of the ball's angle in the y–z plane seen from
            // the origin, so its size and sign depend on where the ball currently sits.
            inverseBallHeight -= deltaZ * Mathf.Cos(Mathf.Atan2(ball.position.y, ball.position.z));

            Debug.Log(inverseBallHeight);
            // Before a press has been seen, the height is clamped to maxBallHeight and this
            // frame's movement is dropped so it cannot count as a throw.
            if (inverseBallHeight > maxBallHeight
					&& !started)
            {
                inverseBallHeight = maxBallHeight;
                deltaZ = 0.0f;

                started = true;
            }
            // A throw needs an upward drag faster than 5 scaled units per second, and
            // CheckTutorialMode must allow it.
            if ((deltaZ/Time.deltaTime) > maxTouchSpeed && CheckTutorialMode())
            {
                ballSwingState = BallSwingState.Descending;

				// The circle is widened and moved forward in z by the centre's height above one
				// radius. Example: with centre y 1.3 and radius 1, the shift is 0.3, the radius
				// becomes 1.3, and the circle's lowest point lands at y = 0.
				float distanceToShift = Mathf.Abs(circleCenter.y - radius);
				circleCenter.z += distanceToShift;
				radius += distanceToShift;
            }
        }
		
		// Heights below 0.3 are rejected by reverting to the value this frame started with.
		if (inverseBallHeight < 0.3)
		{
			inverseBallHeight = actualInverseHeight;
		}

        CalculateBallPosition();

        
        
    }

    /// <summary>
    /// Returns true and moves the ball while ballSpeed.z is non-negative; a negative z speed drops
    /// the state to Uninitialized and returns false. The dispatcher in BallSwingUpdate ignores the
    /// return value.
    /// </summary>
    public bool BallSwingDown()
    {
        if (inverseBallHeight > maxBallHeight)
        {
            ballSwingState = BallSwingState.Done;
        }

        inverseBallHeight -= ballSpeed.z * Time.deltaTime * Mathf.Cos(Mathf.Atan2(ball.position.y, ball.position.z));

        if (ballSpeed.z >= 0)
        {
            CalculateBallPosition();
            return true;
        }
        else
        {
            ballSwingState = BallSwingState.Uninitialized;
            return false;
        }
    }

    /// <summary>
    /// During the full tutorial, a throw is accepted only while the prompt is DragUp or
    /// DragUpHookThrow; outside the tutorial it is always accepted.
    /// </summary>
    private bool CheckTutorialMode()
    {
        if (Globals.ShouldShowFullTutorial)
        {
            if (_tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.DragUp) || _tutorialManager.CurrentState.Equals(TutorialManager.TutorialState.DragUpHookThrow))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Solves the circle for z: the ball sits inverseBallHeight below the centre and sqrt(r² − h²)
    /// behind it. Example: with r = 1 and h = 0.6, the ball goes 0.6 below and 0.8 behind the
    /// centre. When r² − h² is not positive the ball is left unmoved, and y is clamped between
    /// 0.284 and the centre's height.
    /// </summary>
    private void CalculateBallPosition()
    {
        float zOffsetSquared = radius * radius - inverseBallHeight * inverseBallHeight;

        if (zOffsetSquared > 0)
        {
            if (_tutorialManager.SecondPartTutorial)
            {
                _tutorialManager.ManageState(TutorialManager.TutorialState.DragDown2, "Drag down", _tutorialManager.dragDownAnimation);
            }
            else
            {
                _tutorialManager.ManageState(TutorialManager.TutorialState.DragDown, "Drag down", _tutorialManager.dragDownAnimation);
            }

            Vector3 result = circleCenter;
            result.x = ball.position.x;
            result.y = circleCenter.y - inverseBallHeight;
            result.z = circleCenter.z - Mathf.Sqrt(zOffsetSquared);

			if (result.y < 0.284f)
			{
				result.y = 0.284f;
			}
            if (result.y > circleCenter.y)
            {
                result.y = circleCenter.y;
            }

            ball.position = result;
        }
    }

    public BallSwingState getState()
    {
        return ballSwingState;
    }

    public void BallSwinging()
    {
        BallSwingUpdate();
    }

    /// <summary>
    /// Done does not reset directly; it moves to Uninitialized, so Reset runs on the following call
    /// and SwingUp only on the call after that.
    /// </summary>
    private void BallSwingUpdate()
    {
        if (Globals.Instance().HasMultipleTouches())
        {
            Reset();
            return;
        }

        switch (ballSwingState)
        {
            case BallSwingState.Uninitialized:
                Reset();
                break;
            case BallSwingState.SwingUp:
                BallSwingRunner();
                break;
            case BallSwingState.Descending:
                BallSwingDown();
                break;
            case BallSwingState.Done:
                ballSwingState = BallSwingState.Uninitialized;
                break;
        }
    }

    /// <summary>
    /// On release before the swing reaches the Awesome prompt, the tutorial returns to the
    /// touch-anywhere prompt of the current tutorial part.
    /// </summary>
    private void FirstTutorialState()
    {
        _tutorialManager.NextState(true);

        if (_tutorialManager.SecondPartTutorial)
        {
            _tutorialManager.ManageState(TutorialManager.TutorialState.TouchAnywhere2, "Touch anywhere on the screen", _tutorialManager.touchAnywhereOnTheScreenAnimation);
        }
        else
        {
            _tutorialManager.ManageState(TutorialManager.TutorialState.TouchAnywhere, "Touch anywhere on the screen", _tutorialManager.touchAnywhereOnTheScreenAnimation);
        }
    }

}//BallSwinger
