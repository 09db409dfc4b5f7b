// Stand-in for the GUI kit's controls (small working replacement: UIButton, UIStateToggleBtn, UIRadioBtn, UISlider, IUIObject).
// The host taps a control with Tap(); it then calls methodToInvoke on scriptWithMethodToInvoke.
using System.Reflection;
using UnityEngine;

public interface IUIObject { }

public delegate void UIValueChangedDelegate(IUIObject obj);

// What the tappable controls share: the method named to run on a tap.
public abstract class UIControl : AutoSpriteBase, IUIObject {
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    // As the kit's "when to invoke": true calls the method on the press, before the tap steps the control.
    public bool invokeOnPress;

    // A hidden or inactive control ignores the tap.
    public void Tap() {
        if (IsHidden() || !gameObject.active) return;
        if (invokeOnPress) InvokeMethod();
        OnTap();
        if (!invokeOnPress) InvokeMethod();
    }

    protected virtual void OnTap() { }

    // Public or private, no arguments, searched up the script's class chain.
    void InvokeMethod() {
        if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke)) return;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (System.Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType) {
            MethodInfo m = t.GetMethod(methodToInvoke, flags, null, System.Type.EmptyTypes, null);
            if (m == null) continue;
            // As in the engine, an exception in the script is logged and the game goes on.
            try { m.Invoke(scriptWithMethodToInvoke, null); } catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return;
        }
        Debug.LogWarning(name + ": " + scriptWithMethodToInvoke.GetType().Name + " has no method " + methodToInvoke + "()");
    }
}

public class UIButton : UIControl { }

// A button that steps through its states (2 by default) on each tap.
public class UIStateToggleBtn : UIControl {
    public int stateCount = 2;
    UIValueChangedDelegate changed;

    public int StateNum { get { return State; } }
    public void SetToggleState(int s) { SetState(s); }
    public void SetValueChangedDelegate(UIValueChangedDelegate d) { changed = d; }

    // Steps the state, then tells the delegate; the base then calls methodToInvoke.
    protected override void OnTap() {
        SetState((State + 1) % stateCount);
        if (changed != null) changed(this);
    }
}

// Setting one true clears the other radio buttons with the same radioGroup (0 unless set).
public class UIRadioBtn : UIControl {
    public int radioGroup;
    bool on;

    public bool Value {
        get { return on; }
        set {
            if (value)
                foreach (GameObject go in Host.Objects) {
                    UIRadioBtn other = go.GetComponent<UIRadioBtn>();
                    if (other != null && other != this && other.radioGroup == radioGroup) other.on = false;
                }
            on = value;
        }
    }

    protected override void OnTap() { Value = true; }
}

// A slider; only its knob's look is set by the scripts.
public class UISlider : MonoBehaviour {
    public AutoSpriteBase knob;

    public AutoSpriteBase GetKnob() {
        if (knob == null) {
            var go = new GameObject(name + " Knob");
            go.transform.parent = transform;
            knob = go.AddComponent<PackedSprite>();
        }
        return knob;
    }
}
