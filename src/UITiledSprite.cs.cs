/*
 * A sliced sprite variant that always reports its type as Tiled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
    public override UISprite.Type type { get { return Type.Tiled; } }
}
