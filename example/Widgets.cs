// The host's helpers for building scenes in code: blank widgets and buttons, as a scene would hold them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Widgets
{
	public static GameObject Child (Transform parent, string name)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		return go;
	}

	public static T Add<T> (Transform parent, string name) where T : Component
	{
		return Child (parent, name).AddComponent<T> ();
	}

	// A button under parent: a UIButton whose click goes to onClick.
	public static UIButton Button (Transform parent, string name, Action onClick)
	{
		UIButton b = Add<UIButton> (parent, name);
		b.onClick.Add (onClick);
		return b;
	}

	// Buttons under parent, each a UIButton whose click goes to onClick.
	public static void Buttons (Transform parent, Action onClick, params string[] names)
	{
		foreach (string n in names) {
			Button (parent, n, onClick);
		}
	}

	// Gives every unassigned public widget field of mb a blank object named after the field,
	// under parent (mb's own object when null); an unassigned array becomes empty. With names,
	// only those fields.
	public static T Fill<T> (T mb, Transform parent = null, params string[] names) where T : MonoBehaviour
	{
		if (parent == null) {
			parent = mb.transform;
		}
		foreach (FieldInfo f in mb.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue (mb) != null || (names.Length > 0 && Array.IndexOf (names, f.Name) < 0)) {
				continue;
			}
			Type t = f.FieldType;
			if (t.IsArray && typeof(UnityEngine.Object).IsAssignableFrom (t.GetElementType ())) {
				f.SetValue (mb, Array.CreateInstance (t.GetElementType (), 0));
			} else if (t == typeof(GameObject)) {
				f.SetValue (mb, Child (parent, f.Name));
			} else if (t == typeof(Transform)) {
				f.SetValue (mb, Child (parent, f.Name).transform);
			} else if (typeof(Component).IsAssignableFrom (t) && !t.IsAbstract) {
				f.SetValue (mb, Child (parent, f.Name).AddComponent (t));
			}
		}
		return mb;
	}
}
