// Working replacement for the NGUITools helpers that src/ calls (NGUI is not served by any
// registry): AddChild, AddWidget and AddWidgetCollider.
using System;
using UnityEngine;

public static class NGUITools {
	// A new child object of the parent's layer, at the parent's origin, holding a new T.
	public static T AddChild<T>(GameObject parent) where T : Component {
		GameObject go = new GameObject(typeof(T).Name);
		go.layer = parent.layer;
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	// As AddChild, drawn above every widget already under the parent.
	public static T AddWidget<T>(GameObject parent) where T : UIWidget {
		int depth = -1;
		foreach(UIWidget w in parent.GetComponentsInChildren<UIWidget>(true)) depth = Math.Max(depth, w.depth);
		T widget = AddChild<T>(parent);
		widget.depth = depth + 1;
		return widget;
	}

	// The object's BoxCollider, added when it has none.
	public static BoxCollider AddWidgetCollider(GameObject go) {
		BoxCollider box = go.GetComponent<BoxCollider>();
		return box != null ? box : go.AddComponent<BoxCollider>();
	}
}
