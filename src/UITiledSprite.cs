/*
 * A sliced sprite subclass whose type always reports Tiled, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	public override Type type { get { return Type.Tiled; } }
}
