/*
 * Shows or hides the game-over menu by setting its children and grandchildren active, then replays
 * the cam4 camera animation when showing. Rematch resets at once, or asks ConfirmResetListener
 * first while paused, which then calls back into Reset. Score swaps the menu for the score HUD,
 * and ReturnToGameOverMenu swaps it back.
 */
using UnityEngine;

public class GameOverScreen : MonoBehaviour {

    public GameObject GameOverCamera;
    public ScoreManager scoreManager;
    public GameManager gameManager;
    public ConfirmResetListener confirmResetListener;

	// Use this for initialization
	void Start () {

	}

    public void show(bool activate)
    {
        Globals.Instance().framesPlayed = 0;

        // Only two levels below this object are toggled; deeper descendants keep their state.
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            var child = transform.GetChild(i);
            child.gameObject.active = activate;

            for (int j = 0; j < child.GetChildCount(); j++)
            {
                var grandchild = child.GetChild(j);
                grandchild.gameObject.active = activate;
            }
        }

        if(activate)
        {
            GameOverCamera.animation["cam4"].normalizedTime = 1;
            GameOverCamera.animation["cam4"].time = -1;
            GameOverCamera.animation.Play("cam4");
        }
    }

    void Menu()
    {
        ButtonTreatment();

        MainLoadingScript.SceneToLoad = 2;
        Application.LoadLevel("LoadingScene");
    }

    void Rematch()
    {
        if (GameManager.Paused)
        {
            confirmResetListener.ShowDialog();
        }
        else
        {
            Reset();
        }
    }

    /// <summary>
    /// Hides the menu first, then destroys the Stage object and resets players before both managers
    /// rerun their starting parameters.
    /// </summary>
    public void Reset()
    {
        ButtonTreatment();

        Destroy(GameObject.Find("Stage"));
        Globals.Instance().thePlayerGroup.ResetPlayerGroup();

        MainLoadingScript.SceneToLoad = 0;
        gameManager.StartingParameters();
        scoreManager.StartingParameters();
    }

    void Score()
    {
        scoreManager.gameManager.CalledChangeWaitingScene = false;
        show(false);
        scoreManager.ShowGameOverScoreHUD();
    }

    void ButtonTreatment()
    {
        show(false);
        Globals.Instance().hasReseted = true;
    }

    public void ReturnToGameOverMenu()
    {
        scoreManager.HideScoreHUD();
        show(true);
    }
}
