// Stand-in for the NGUI widgets the game uses (global namespace): labels, sliders, sprites,
// the grid and NGUITools' child helpers. Written from the game's calls, not NGUI's code.
using System.Linq;
using UnityEngine;

public class UILabel : Component
{
	public string text = string.Empty;
}

public class UISlider : Component
{
	public float value;
}

public class UISprite : Component
{
	public Color color = Color.white;
}

public class UI2DSprite : Component
{
	public Sprite sprite2D;
	public Color color = Color.white;
	public float alpha = 1f;
}

public class UIGrid : Component
{
	/// <summary>Moves the child under the grid.</summary>
	public void AddChild(Transform hijo) { hijo.parent = transform; }
}

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, at the parent's position, scale one.</summary>
	public static GameObject AddChild(GameObject padre, GameObject prefab)
	{
		GameObject copia = Object.Instantiate(prefab);
		copia.transform.parent = padre.transform;
		copia.transform.position = padre.transform.position;
		copia.transform.localScale = new Vector3(1f, 1f, 1f);
		return copia;
	}

	public static void DestroyChildren(Transform t)
	{
		foreach (Transform hijo in Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList()) Object.Destroy(hijo.gameObject);
	}
}
