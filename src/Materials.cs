/*
 * Holds shared ball, pin and music materials plus alley and bumper objects. Other code reaches
 * them through a static Instance, set by the first copy to wake, which persists across scene
 * loads.
 */
using UnityEngine;

public class Materials : MonoBehaviour {
	
	public Material[] ballMaterials;
	public Material[] pinMaterials;
	public GameObject[] alleys;
	public GameObject[] bumpers;


	// Use this for initialization
	void Start () {
	
	}

	public static Materials Instance {
		get;
		private set;         
	}
	
	void Awake()
	{
        // Later copies are kept alive, but Instance still points to the first.
        if (Instance == null)
        {
            GameObject.DontDestroyOnLoad(gameObject);
            Instance = this;
        }
	}
	
	public Material[] musicMaterials;
}
