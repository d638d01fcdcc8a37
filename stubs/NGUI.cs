// Stand-in for the NGUI toolkit's widgets (UILabel, UISprite, UIGrid, UITweener, UIRoot): plain
// components holding what the game sets, with only the members the game calls. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour {
	public Color color = Color.white;
	public float fillAmount = 1f;
	public string spriteName = string.Empty;
}

/// <summary>
/// Lays its children out in name order, one under the other, cellHeight apart.
/// </summary>
public class UIGrid : MonoBehaviour {
	public float cellHeight = 200f;
	
	public void Reposition() {
		List<Transform> children = new List<Transform>();
		for(int i = 0; i < transform.childCount; i++) {
			children.Add(transform.GetChild(i));
		}
		children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		for(int i = 0; i < children.Count; i++) {
			children[i].localPosition = new Vector3(0f, -cellHeight * i, 0f);
		}
	}
}

/// <summary>
/// There is nothing to animate.
/// </summary>
public class UITweener : MonoBehaviour {
	public void Reset() {
	}
	
	public void PlayForward() {
	}
}

/// <summary>
/// Every live root is in list; activeHeight is the UI's height in its own units.
/// </summary>
public class UIRoot : MonoBehaviour {
	public static List<UIRoot> list = new List<UIRoot>();
	public int activeHeight = 720;
	
	void Awake() {
		list.Add(this);
	}
	
	void OnDestroy() {
		list.Remove(this);
	}
}
