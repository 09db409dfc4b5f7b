using UnityEngine;

public class OpenFeintManager : MonoBehaviour
{
	public static OpenFeintWrapper openFeint;
	
	/// <summary>
	/// openFeint stays null until init runs; each call replaces the wrapper.
	/// </summary>
	public static void init(){		
		openFeint = new OpenFeintWrapper(OpenFeintWrapper.ScreenOrientarionType.Landscape);
	}		
	
	// Use this for initialization
	void Start ()
	{
	
	}

    // Update is called once per frame
    void Update ()
    {
	
	}
}
