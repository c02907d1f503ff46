// Replacement for the NGUI interface library (global namespace, as NGUI's classes are): the
// widgets keep their state for a renderer that is not here; UIGrid lays its children out and
// UISlider reports its changes.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public void MakePixelPerfect() { }
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	Type spriteType;

	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;

	public virtual Type type { get { return spriteType; } set { spriteType = value; } }
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool sorted;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Lays the active children out along x, cellWidth apart, in name order when sorted.
	public void Reposition()
	{
		List<Transform> children = Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i)).Where(child => child.gameObject.activeSelf).ToList();
		if (sorted)
			children = children.OrderBy(child => child.name, System.StringComparer.Ordinal).ToList();
		for (int i = 0; i < children.Count; i++)
			children[i].localPosition = new Vector3(cellWidth * i, 0f, children[i].localPosition.z);
	}
}

public class UISlider : MonoBehaviour
{
	float value;

	public GameObject eventReceiver;

	// Kept within 0..1; each change sends OnSliderChange(value) to the event receiver, else to the
	// slider's own object.
	public float sliderValue
	{
		get { return value; }
		set
		{
			float clamped = Mathf.Clamp01(value);
			if (clamped == this.value)
				return;
			this.value = clamped;
			(eventReceiver != null ? eventReceiver : gameObject).SendMessage("OnSliderChange", clamped);
		}
	}
}

public static class NGUITools
{
	public static void Destroy(Object target) { Object.Destroy(target); }
}
