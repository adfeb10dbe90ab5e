// Replacement for the ex2D sprite plug-in: sprites with a size and colour, bordered sprites, and
// components that place their object in the main camera's view each frame.
using UnityEngine;

public class exPlane : MonoBehaviour
{
	public enum Anchor { TopLeft, TopCenter, TopRight, MidLeft, MidCenter, MidRight, BotLeft, BotCenter, BotRight }

	public Anchor anchor = Anchor.MidCenter;
}

public class exSprite : exPlane
{
	public float width = 1f;
	public float height = 1f;
	public bool customSize;
	public Color color = Color.white;
}

public class exSpriteBorder : exPlane
{
	public float width = 1f;
	public float height = 1f;
}

/// <summary>Keeps its object at (x, y) of the main camera's viewport, 0 to 1 across each way.</summary>
public class exViewportPosition : MonoBehaviour
{
	public float x;
	public float y;

	void LateUpdate()
	{
		Camera cam = Camera.main;
		if (cam == null) return;
		Vector3 p = cam.ViewportToWorldPoint(new Vector3(x, y, 0f));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}
}

/// <summary>Keeps its object x, y pixels from the anchor's point of the screen.</summary>
public class exScreenPosition : MonoBehaviour
{
	public exPlane.Anchor anchor = exPlane.Anchor.MidCenter;
	public float x;
	public float y;

	void LateUpdate()
	{
		Camera cam = Camera.main;
		if (cam == null) return;
		int column = (int)anchor % 3, row = 2 - (int)anchor / 3;
		Vector3 p = cam.ScreenToWorldPoint(new Vector3(column * Screen.width / 2f + x, row * Screen.height / 2f + y, 0f));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}
}
