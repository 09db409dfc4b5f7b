// Stand-in for the GUI kit's scroll list (small working replacement: UIScrollList, IUIListObject).
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject {
    Transform transform { get; }
}

// Holds its items in order; an added item is moved under the list.
public class UIScrollList : MonoBehaviour {
    public float extraEndSpacing;
    public float ScrollPosition { get; private set; }  // 0 = start, 1 = end

    readonly List<IUIListObject> items = new List<IUIListObject>();

    class Item : IUIListObject {
        readonly GameObject go;
        public Item(GameObject go) { this.go = go; }
        public Transform transform { get { return go.transform; } }
    }

    public int Count { get { return items.Count; } }

    // Null when there is no item at that index.
    public IUIListObject GetItem(int i) { return i >= 0 && i < items.Count ? items[i] : null; }

    public void AddItem(GameObject go) {
        go.transform.parent = transform;
        items.Add(new Item(go));
    }

    public void ClearList(bool destroy) {
        if (destroy)
            foreach (IUIListObject item in items) Destroy(item.transform.gameObject);
        items.Clear();
    }

    public void ScrollListTo(float pos) { ScrollPosition = Mathf.Clamp01(pos); }
}
