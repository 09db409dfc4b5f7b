// Stand-in for the GUI kit's sprites (small working replacement: SpriteText, PackedSprite, AutoSpriteBase, SpriteManager).
using UnityEngine;

// A sprite: hidden state, size, offset, tint and the displayed state index.
public class AutoSpriteBase : MonoBehaviour {
    bool hidden;

    public float width { get; private set; }
    public float height { get; private set; }
    public Vector3 offset { get; private set; }
    public Color Color { get; set; } = Color.white;
    public int State { get; private set; }

    public void Hide(bool hide) { hidden = hide; }
    public bool IsHidden() { return hidden; }
    public void SetSize(float w, float h) { width = w; height = h; }
    public void SetOffset(Vector3 o) { offset = o; }
    public void SetState(int s) { State = s; }
}

public class PackedSprite : AutoSpriteBase { }

// A text label.
public class SpriteText : MonoBehaviour {
    bool hidden;

    public string Text { get; set; } = "";

    public void Hide(bool hide) { hidden = hide; }
    public bool IsHidden() { return hidden; }
}

// Only a field type in the scripts.
public class SpriteManager : MonoBehaviour { }
