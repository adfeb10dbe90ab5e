// The start's building blocks for placeholder objects: no art, only the components the scripts use.
using System;
using UnityEngine;

public static class Build
{
	public const int UILayer = 5;
	public const int CargoLayer = 11;

	/// <summary>A child at that local position, keeping its own scale.</summary>
	public static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localScale = Vector3.one;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (init != null) init(c);
		return c;
	}

	public static UILabel Label(string name, GameObject parent, string text, float x = 0f, float y = 0f)
	{
		return Add<UILabel>(Obj(name, parent, x, y), l => l.text = text);
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName, float x = 0f, float y = 0f)
	{
		return Add<UISprite>(Obj(name, parent, x, y), s => s.spriteName = spriteName);
	}

	/// <summary>A tappable button with a label; a localised one has its key as text.</summary>
	public static GameObject Button(string name, GameObject parent, string text, float x = 0f, float y = 0f, bool localised = false)
	{
		GameObject go = Obj(name, parent, x, y);
		Add<UIButton>(go);
		Add<BoxCollider>(go, b => b.size = new Vector3(140f, 60f, 1f));
		Sprite("Background", go, "Button_Background");
		UILabel label = Label("Label", go, text);
		if (localised) Add<GUIUpdateLabelLocalisation>(label.gameObject);
		return go;
	}

	public static GUIOnClickChangeState ChangeState(GameObject button, GameManager.StateName state)
	{
		return Add<GUIOnClickChangeState>(button, c => c.StateName1 = state);
	}

	public static GUIOnClickChangeState GoBack(GameObject button)
	{
		return Add<GUIOnClickChangeState>(button, c => c.GoBack = true);
	}

	public static GUIOnClickCallFunction CallFunction(GameObject button, GameObject receiver, string function)
	{
		return Add<GUIOnClickCallFunction>(button, c => { c.EventReceiver = receiver; c.FuntionName = function; });
	}

	/// <summary>A stopped tween between two local positions.</summary>
	public static TweenPosition Slide(GameObject go, Vector3 from, Vector3 to)
	{
		return Add<TweenPosition>(go, t => { t.from = from; t.to = to; t.enabled = false; });
	}

	public static exSprite ExSprite(GameObject go, float width, float height)
	{
		return Add<exSprite>(go, s => { s.width = width; s.height = height; });
	}

	/// <summary>A cargo body: layer, rigidbody, box collider with its own material, sprite.</summary>
	public static GameObject Body(string name, GameObject parent, float size, float x = 0f, float y = 0f)
	{
		GameObject go = Obj(name, parent, x, y);
		go.layer = CargoLayer;
		Add<Rigidbody>(go);
		Add<BoxCollider>(go, b => { b.size = new Vector3(size, size, size); b.sharedMaterial = new PhysicMaterial { name = name + " Material" }; });
		ExSprite(go, size, size);
		return go;
	}
}
