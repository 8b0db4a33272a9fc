// Stand-in for 2D Toolkit's sprites and UI: the values that this game sets, kept with no drawing.
using UnityEngine;

public class tk2dCamera : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = new Vector3(1, 1, 1);
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float Value;

	public void SetScrollPercentWithoutEvent(float percent)
	{
		Value = percent;
	}
}
