/*
 * Handles the end-of-game coins dialog. On the first game-over display, ShowGameCoinsEarned shows
 * the total plus extra coins as a yes/no dialog and submits the score to a leaderboard. Yes opens
 * the game-over screen; No loads the loading scene with SceneToLoad 1. Later displays skip
 * straight to the game-over screen.
 */
using UnityEngine;

public class CoinsDialogMethods : MonoBehaviour, IPurchaseDialogListener {


    public PurchaseDialog coinsDialog;
    public GameOverScreen gameOverScreenPrefab;
    public GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        // The dialog stays hidden until ShowGameCoinsEarned opens it.
        coinsDialog.SetListener(this);  // add instance myself as a listener for clicking       
        coinsDialog.Hide();
    }

    public void ConfirmPurchase()
    {
        // Clearing the flag makes later ShowGameCoinsEarned calls skip the dialog and the score
        // submission.
        gameManager.FirstTimeShowingGameOverScreen = false;
        gameOverScreenPrefab.show(true);
    }

    public void CancelPurchase()
    {
        MainLoadingScript.SceneToLoad = 1;
        Application.LoadLevel("LoadingScene");
    }

    public void ShowGameCoinsEarned()
    {
        if (gameManager.FirstTimeShowingGameOverScreen)
        {
            // Example: a total score of 150 and 20 extra coins shows "You earned" then 170 on the
            // next line.
            coinsDialog.SetMessage("You earned \n" + (Globals.Instance().thePlayerGroup.IntTotalScore() + Globals.Instance().thePlayerGroup.ExtraCoinsEarned));
            coinsDialog.Show();

            // One player or fewer goes to an individual board, chosen by bumper mode; larger
            // groups go to the teams board.
            if (Globals.Instance().thePlayerGroup.TotalPlayers <= 1)
            {
                if (Globals.bumperModeActivated)
                {
                    Globals.Instance().openFeintWrapper.SubmitScore(Globals.OpenFeintBumperIndividualID, Globals.Instance().thePlayerGroup.IntTotalScore());
                }
                else
                {
                    Globals.Instance().openFeintWrapper.SubmitScore(Globals.OpenFeintIndividualID, Globals.Instance().thePlayerGroup.IntTotalScore());
                }
            }
            else
            {
                Globals.Instance().openFeintWrapper.SubmitScore(Globals.OpenFeintTeamsID, Globals.Instance().thePlayerGroup.IntTotalScore());
            }
            

            coinsDialog.SetType(PurchaseDialog.DialogTypeEnum.YESNO);
        }
        else
        {
            gameOverScreenPrefab.show(true);
        }
    }


}
