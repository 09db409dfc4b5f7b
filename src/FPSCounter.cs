using UnityEngine;

public class FPSCounter : MonoBehaviour {

    public float updateInterval = 0.5F;
     
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    // Use this for initialization
	void Start () {
        // Children are hidden at start, and the counter turns itself off when there is no GUIText.
        Globals.Instance().ToggleChildren(false, transform);
	
        if (!guiText)
        {
            enabled = false;
            return;
        }
        

        timeleft = updateInterval;
    }
	
	// Update is called once per frame
	void Update () {
	    timeleft -= Time.deltaTime;
        // Each frame adds timeScale / deltaTime, and the sum is averaged at the end of the
        // interval. 30 frames of 1/60 s give 1800 / 30 = 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
 
        // Interval ended - start new interval
        if( timeleft <= 0.0 )
        {
            float fps = accum/frames;
            guiText.text = fps.ToString("F2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
	}
}
