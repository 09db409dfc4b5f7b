/*
 * Scrolls a camera vertically from mouse or touch drags, with fling inertia. The camera's height
 * is kept between _minYOffset and _maxYOffset. A scrollbar is positioned from that height and
 * hidden while the categories view is active. ChangeCategory supplies the camera and the bounds,
 * and Initialize records the starting height. Each Update then turns pointer movement into
 * _scrollY, decays any fling, and writes _scrollY back to the camera. The static Dragging flag
 * reports whether the current gesture has moved or been held long enough.
 */
using UnityEngine;

public class ScrollInput : MonoBehaviour
{
	/// <summary>
	/// Pointer world Y is multiplied by this before differencing, so each step is 2% of the
	/// pointer's world-space movement.
	/// </summary>
	private const float yMultiplier = 0.02f;		 
	private const float minDragTime = 0.2f;
	private const float minDeltaYForDrag = 0.4f;		
	private const float _deccelerationMultiplier = 1f;
	private const float _minYInertia = 0.01f;
	private const float _exponentialMultiplier = 0.9f;
	private const float _minDrag = 0.1f;		
	private const int productsPerLine = 3;
	/// <summary>
	/// maxScrollY and minScrollY are 174 units apart, which is the factor ScrollUpdate uses to map
	/// camera height onto the bar.
	/// </summary>
	private const float maxScrollY = 72.0f;
	private const float minScrollY = -102.0f;
	public Transform scrollBar;
	public Transform scrollBG; 
	public Transform categories;
	public Transform shelf;	
	private Transform _mainCamera;	
	private int totalProductsShown;
	private float _scrollY;
	private float _lastY;
	private float _originalY;	
	private float _maxYOffset = 10.4f;
	private float _minYOffset = -10.5f;
	private float _maxDeltaY;	
	private float _deccelerationY;	
	private float _scrollBarY;
	/// <summary>
	/// Dragging is static, so other scripts can read it without holding a reference to this
	/// component.
	/// </summary>
	public static bool Dragging = false;	
	private float _dragTime;	
	private float _touchTime;	



	/// <summary>
	/// This reads _mainCamera, so ChangeCategory must have supplied a camera first. The camera
	/// height at this moment becomes _originalY, which ChangeCategory and ResetParameters use as
	/// their anchor.
	/// </summary>
	public void Initialize()
	{	
		_scrollBarY = maxScrollY;
		_scrollY = _mainCamera.position.y; 
		_originalY = _scrollY;
		_maxDeltaY = 0f; 
		_deccelerationY = 0f; 
		Dragging = false;	
	}

	public void ResetParameters()
	{	 
		_maxDeltaY = 0f; 
		_deccelerationY = 0f; 
		_scrollY = _originalY;
	}

	void Update()
	{
		ScrollUpdate();

		if (Dragging)
		{
			_dragTime += Time.deltaTime;		
		}   
		float deltaY = 0f;

		if (Input.GetMouseButtonDown(0))		
		{
			_dragTime = 0f;
			_deccelerationY = 0f;
			_maxDeltaY = 0f;
			Vector3 pointerWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, - Camera.main.transform.position.z));
			deltaY = yMultiplier * pointerWorldPosition.y - _lastY;
			_lastY = yMultiplier * pointerWorldPosition.y;
		}
		else if (Input.GetMouseButton(0))
		{
			_touchTime += Time.deltaTime;
			Vector3 pointerWorldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, - Camera.main.transform.position.z));
			deltaY = yMultiplier * pointerWorldPosition.y - _lastY;
			if (Mathf.Abs(_maxDeltaY) < Mathf.Abs(deltaY))
			{
				_maxDeltaY = deltaY;		
			}
			_lastY = yMultiplier * pointerWorldPosition.y;			
			// A step that would leave the bounds is dropped whole rather than clamped, so a fast
			// drag can stop short of the edge.
			if (_scrollY - deltaY >= _minYOffset && _scrollY - deltaY <= _maxYOffset)
			{
				_scrollY -= deltaY;					
			}
			// Holding nearly still (a step under 0.1) after more than 0.2 s of touch restarts the
			// drag timer, so pausing before release prevents a fling.
			if (Mathf.Abs(deltaY) < _minDrag && _touchTime > minDragTime)
			{
				_dragTime = 0f;				
			}
		}
		
		if (Input.GetMouseButtonUp(0))
		{			
			_touchTime = 0f;
			_lastY = 0;			
			// A fling needs a quick drag with a large peak step. For example, 0.15 s with a peak
			// of 0.5 sets inertia to 0.5, which the block below shrinks to 0.45, then 0.405, and
			// so on until it is under 0.01.
			if (_dragTime < minDragTime && Mathf.Abs(_maxDeltaY) > minDeltaYForDrag)
			{
				_deccelerationY = _deccelerationMultiplier * _maxDeltaY;
			}
			else
			{
				_deccelerationY = 0f;					
			}
		}		
		
		if (Mathf.Abs(_deccelerationY) > _minYInertia)
		{
			_deccelerationY = _exponentialMultiplier * _deccelerationY;			
			if (_scrollY - _deccelerationY >= _minYOffset && _scrollY - _deccelerationY <= _maxYOffset)
			{
				_scrollY -= _deccelerationY;
			}
		}
		else
		{
			_deccelerationY = 0f;
		}
			
		if(Mathf.Abs(_maxDeltaY) > Mathf.Abs(_minDrag) || _touchTime > minDragTime)
		{
			Dragging = true; 			
		}
		else
		{
			Dragging = false;
		}

		if (_mainCamera != null)
		{
			_mainCamera.position = new Vector3(_mainCamera.position.x, _scrollY, _mainCamera.position.z);
		}
	}
	
	private void ScrollUpdate()
	{
		if (_mainCamera != null)
		{
			// Maps camera Y onto the bar. With the default offsets (a range of 20.9), a camera at
			// -10.45 gives -0.5 × 174 + 72 = -15.
			_scrollBarY = ( _mainCamera.position.y / (_maxYOffset - _minYOffset) ) * 174f + maxScrollY;

			// When ChangeCategory has set both offsets to 0, the range is zero and the division
			// yields infinity or NaN; this check then leaves the bar where it was.
			if (!float.IsInfinity(_scrollBarY) && !float.IsNaN(_scrollBarY))
			{
				if(!categories.gameObject.active)
				scrollBar.position = new Vector3(scrollBar.position.x, _scrollBarY, scrollBar.position.z);
			}
		} 

		if (categories.gameObject.active)
		{
			Globals.Instance().ToggleChildren(false, scrollBar);
			Globals.Instance().ToggleChildren(false, scrollBG);
		}
		else
		{
			Globals.Instance().ToggleChildren(true, scrollBar);
			Globals.Instance().ToggleChildren(true, scrollBG);
		}

	}
	public void ChangeCategory(Transform pMainCamera, Transform pBG)
	{
	 
		_mainCamera = pMainCamera;

		if (pBG != null)
		{	
			if (pMainCamera.name.Equals("StageCamera"))
			{ 
				// The lower bound grows with the child count. With 8 children under pBG and
				// _originalY at 0, the stage camera gets 0 - 6 × 2.71 = -16.26, and other cameras
				// get -12.06.
				_minYOffset = _originalY - (pBG.GetChildCount() - 2) * 2.71f;	
				_maxYOffset = _originalY + 0.042f;				 
			}
			else
			{
				_minYOffset = _originalY - (pBG.GetChildCount() - 2) * 2.01f;	
				_maxYOffset = _originalY + 0.042f;		
			}
		}
		else
		{
			_minYOffset = 0f;	
			_maxYOffset = 0f;	
		}

		// Update rewrites the camera's Y from _scrollY every frame, and this method leaves
		// _scrollY unchanged.
		_mainCamera.position = new Vector3(_mainCamera.position.x, _maxYOffset + 1.2f, _mainCamera.position.z);
	}

}
