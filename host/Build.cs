// Helpers the host builds scene and prefab objects with. Each object is named after the field that
// holds it.
using System;
using System.Reflection;
using UnityEngine;

static class Build
{
	public static GameObject Obj(string name, Component parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent) { return Obj(name, parent == null ? null : parent.transform); }

	public static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>A child button sending function to target (when null, the object it sits on) on a click.</summary>
	public static GameObject Button(string name, GameObject parent, GameObject target, string function)
	{
		return Button(Obj(name, parent), target, function);
	}

	public static GameObject Button(GameObject button, GameObject target, string function)
	{
		UIButtonMessage b = button.AddComponent<UIButtonMessage>();
		b.target = target != null || button.transform.parent == null ? target : button.transform.parent.gameObject;
		b.functionName = function;
		return button;
	}

	/// <summary>
	/// Gives each unset public field of an engine or view type a child named after the field: a plain
	/// object for a GameObject, else an object with that component, its own such fields filled too.
	/// </summary>
	public static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (!(typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) || f.GetValue(c) as UnityEngine.Object != null) continue;
			if (t == typeof(GameObject)) { f.SetValue(c, Obj(f.Name, c.gameObject)); continue; }
			MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t);
			Component child = (Component)add.Invoke(Obj(f.Name, c.gameObject), null);
			f.SetValue(c, Fill(child));
		}
		return c;
	}

	/// <summary>A BoxCollider on the popup's dimmer, as the popups switch it.</summary>
	public static T Popup<T>(string name, GameObject parent) where T : Component
	{
		T popup = Fill(Add<T>(name, parent));
		FieldInfo dim = typeof(T).GetField("dimd_obj");
		if (dim != null) ((GameObject)dim.GetValue(popup)).AddComponent<BoxCollider>();
		popup.transform.localPosition = new Vector3(900, 0, 0);
		return popup;
	}
}
