/*
 * Converts horizontal drags into a sideways ball offset. The pointer's world x is scaled by 0.1,
 * and each held frame's change is added to BallX only if the result stays within ±0.4. A press
 * just records the starting point. Release clears only the reference point, while multiple touches
 * or a HasTouched press clear both.
 */
using UnityEngine;

public class PositionInput
{
    private const float xMultiplier = 0.1f;
    private const float _minDeltaTime = 0.05f;
    private const float _maxXOffset = 0.4f;

    private float _lastX = 0;
    private float _ballX = 0;

    public PositionInput()
    {
    }

    public float BallX
    {
        get { return _ballX; }
        set { _ballX = value; }
    }

    public void Start()
    {
        _lastX = 0;
    }

    public void Update()
    {
        if (Globals.Instance().HasMultipleTouches())
        {
            ResetLastX();
            return;
        }

        // Release clears the reference x but keeps the ball's offset.
        if (Input.GetMouseButtonUp(0))
        {
            _lastX = 0;
        }

        float deltaX = 0.0f;

        if (Input.GetMouseButtonDown(0))
        {
            // The screen point is projected at a depth equal to minus the camera's z.
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
            deltaX = xMultiplier * touchPosition.x - _lastX;

            _lastX = xMultiplier * touchPosition.x;
        }
        else if (Input.GetMouseButton(0))
        {
            Vector3 touchPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
            deltaX = xMultiplier * touchPosition.x - _lastX;

            _lastX = xMultiplier * touchPosition.x;
			// Moves that would leave the range are rejected whole rather than clamped. Example:
			// with an offset of 0.35, a step of 0.1 would give 0.45, so the offset stays 0.35.
			if (Mathf.Abs(_ballX + deltaX) < _maxXOffset)
			{
				_ballX += deltaX;
			}
        }
    }

    /// <summary>
    /// Consumes a fresh press by also resetting the offset and reference to 0.
    /// </summary>
    public bool HasTouched()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ResetLastX();
            return true;
        }
        return false;
    }

    public void ResetLastX()
    {
        _ballX = 0;
        _lastX = 0;
    }
}
