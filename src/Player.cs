/// <summary>
/// Links an id and display name to a Scorer and the current Frame; a null, empty or whitespace-only
/// name falls back to "Plr" plus the id. NewFrame replaces only the frame, while ResetPlayer also
/// replaces the scorer and clears sawTutorial but keeps the id and name. totalScore and
/// GetPartialScore delegate to the scorer.
/// </summary>
public class Player {
    public bool sawTutorial = false;

    public Player(int id) {
        init(id, "Plr" + id);
    }

    public Player(int id, string name) {
        if (string.IsNullOrEmpty(name) || name.Trim().Length == 0)
            name = "Plr" + id;
        init(id, name);
    }

    public int id { get; private set; }
    public string name { get; private set; }
    public Scorer score { get; private set; }
    public Frame currentFrame { get; private set; }

    public int totalScore {
        get {
            return score.TotalScore();
        }
    }

    private void init(int id, string name) {
        this.id = id;
        this.name = name;

        score = new Scorer();
        currentFrame = new Frame();

    }

    public void NewFrame() {
        currentFrame = new Frame();
    }

    public void ResetPlayer() {
        sawTutorial = false;
        score = new Scorer();
        currentFrame = new Frame();
    }

    public int GetPartialScore(int frameIndex) {
        return score.PartialScore(frameIndex);
    }

}
