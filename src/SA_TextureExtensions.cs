/*
 * Wraps a texture in a sprite that covers its whole area, with a centered pivot.
 */
using UnityEngine;


public static class SA_TextureExtensions  {

	public static Sprite ToSprite(this Texture texture){
		return Sprite.Create(texture as Texture2D, new Rect(0,0, texture.width, texture.height), new Vector2(0.5f, 0.5f) );
	}
}
