// Stand-in for the InstantGui asset's elements: only the members the game's scripts use.
// The example prints each element's text, whether it is enabled, and its x.
using UnityEngine;

public class InstantGuiStyle
{
	public bool enabled = true;
}

public class InstantGuiStyleSet
{
	public InstantGuiStyle main = new InstantGuiStyle();
	public int fontSize;
}

public class InstantGuiElement : MonoBehaviour
{
	public InstantGuiStyleSet style = new InstantGuiStyleSet();
	public string text;
}

public class InstantGuiInputText : InstantGuiElement { }
public class InstantGuiButton : InstantGuiElement { }

public class InstantGuiWindow : InstantGuiElement
{
	public InstantGuiElementPos offset;
}

public class InstantGuiElementPos
{
	public int left, right, top, bottom;
	public InstantGuiElementPos(int left, int right, int top, int bottom)
	{
		this.left = left; this.right = right; this.top = top; this.bottom = bottom;
	}
}
