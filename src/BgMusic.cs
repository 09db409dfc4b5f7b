/// <summary>
/// Registers the first instance as Instance and keeps it across scene loads; later instances are
/// neither registered nor destroyed.
/// </summary>
public class BgMusic : UnityEngine.MonoBehaviour {
    public static BgMusic Instance { get; private set; }

    private void Awake() {
        if (Instance == null) {
            UnityEngine.Object.DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    private void Start() {
    }
}
