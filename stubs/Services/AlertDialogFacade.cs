// Plain stand-in for the native alert-dialog service: holds the open dialog until the host answers it
// (the host then sends the answer, "YES", "NO" or "LATER", to the game's OnClick itself).
public class AlertDialogFacade {
    public static readonly AlertDialogFacade Instance = new AlertDialogFacade();

    public bool IsOpen { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }

    public void ShowDialog(string title, string message) {
        Title = title;
        Message = message;
        IsOpen = true;
    }

    // Marks the dialog closed.
    public void Answer() {
        IsOpen = false;
        Title = Message = null;
    }
}
