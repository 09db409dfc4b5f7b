/*
 * One yes/no dialog serves two confirmations: restarting the match and exiting to the menu.
 * _resettingGame is set by whichever Show method opened the dialog. It decides whether Yes resets
 * via the game-over screen or loads the loading scene with SceneToLoad 2. The pause buttons are
 * hidden while the dialog is open, and Cancel shows them again.
 */
using UnityEngine;

public class ConfirmResetListener : MonoBehaviour, IPurchaseDialogListener
{
    public GameOverScreen gameOverScreenPrefab;
    public PurchaseDialog confirmResetDialog;
    public GameManager gameManager;

    private bool _resettingGame;

	// Use this for initialization
	void Start () {
        confirmResetDialog.SetListener(this);  // add instance myself as a listener for clicking       
        confirmResetDialog.Hide();
        // Defaults to the restart meaning until a Show method sets it.
        _resettingGame = true;
	}

    public void ConfirmPurchase()
    {
        if (_resettingGame)
        {
            gameOverScreenPrefab.Reset();
        }
        else
        {
            MainLoadingScript.SceneToLoad = 2;
            Application.LoadLevel("LoadingScene");
        }
    }

    public void CancelPurchase()
    {
        Globals.Instance().ToggleChildren(true, gameManager.pauseButtons);
    }

    public void ShowDialog()
    {
        _resettingGame = true;
        confirmResetDialog.SetMessage("Do you want to Restart this match?");
        confirmResetDialog.Show();
        confirmResetDialog.SetType(PurchaseDialog.DialogTypeEnum.YESNO);

        Globals.Instance().ToggleChildren(false, gameManager.pauseButtons);
    }

    public void ShowMenuDialog()
    {
        _resettingGame = false;
        confirmResetDialog.SetMessage("Do you want to exit to the main menu?");
        confirmResetDialog.Show();
        confirmResetDialog.SetType(PurchaseDialog.DialogTypeEnum.YESNO);

        Globals.Instance().ToggleChildren(false, gameManager.pauseButtons);
    }
}
