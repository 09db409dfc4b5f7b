// Plain stand-in for the AdMob banner service: remembers the app id started and whether the banner is shown.
public class AdMobFacade {
    public static readonly AdMobFacade Instance = new AdMobFacade();

    public string AppId { get; private set; }
    public bool Visible { get; private set; }
    public bool AtBottom { get; private set; }

    public void startAd(string appId) { AppId = appId; }
    public void show() { Visible = true; }
    public void hide() { Visible = false; }
    public void MoveToBottom() { AtBottom = true; }
}
