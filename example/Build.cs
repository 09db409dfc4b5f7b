/*
 * Every helper goes through Obj, so each call makes one new GameObject placed at x, y, z, offset
 * from its parent when one is given. The other helpers attach a single component and fill the
 * fields the scene code relies on, such as a control's target and method name or a fresh material
 * for a shape.
 */
using UnityEngine;

// Builds the objects a scene's scripts look up or are handed; assets are blank placeholders.
public static class Build {
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent != null) {
            // The coordinates are an offset added to the parent's position before parenting: under
            // a parent at (0, 0.4, -18), x 0.1 lands at (0.1, 0.4, -18).
            go.transform.position = parent.position + go.transform.position;
            go.transform.parent = parent;
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component {
        return Obj(name, parent).AddComponent<T>();
    }

    public static SpriteText Text(string name, Transform parent = null, string text = "") {
        SpriteText t = Add<SpriteText>(name, parent);
        t.Text = text;
        return t;
    }

    // A control that calls method on target when tapped.
    public static T Control<T>(string name, Transform parent, MonoBehaviour target, string method) where T : UIControl {
        T c = Add<T>(name, parent);
        // The method is stored by name only; nothing here checks that target has it.
        c.scriptWithMethodToInvoke = target;
        c.methodToInvoke = method;
        return c;
    }

    public static UIButton Button(string name, Transform parent, MonoBehaviour target, string method) {
        return Control<UIButton>(name, parent, target, method);
    }

    public static AudioSource Audio(string name, Transform parent = null) {
        return Add<AudioSource>(name, parent);
    }

    public static Material Mat(string name) {
        return new Material { name = name };
    }

    public static Material[] Mats(string prefix, int count) {
        Material[] mats = new Material[count];
        // Names count from 0: Mats("Ball", 3) gives Ball0, Ball1 and Ball2.
        for (int i = 0; i < count; i++) mats[i] = Mat(prefix + i);
        return mats;
    }

    // An object with a blank renderer.
    public static GameObject Shape(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
        GameObject go = Obj(name, parent, x, y, z);
        // Each shape gets its own new material, named after the shape.
        go.AddComponent<Renderer>().material = Mat(name);
        return go;
    }

    public static Camera Camera(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
        return Obj(name, parent, x, y, z).AddComponent<Camera>();
    }
}
