// Plain stand-in for the iAd banner service: remembers whether the banner is shown.
public class iAdFacade {
    public static readonly iAdFacade Instance = new iAdFacade();

    public bool Visible { get; private set; }

    public void show() { Visible = true; }
    public void hide() { Visible = false; }
}
