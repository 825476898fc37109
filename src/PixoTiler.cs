using UnityEngine;

// This class scales a texture's tiling so we can have a pixel-consistent
// tiling for all our sprites.  Additionally manipulates offset so we can scroll textures.
public class PixoTiler : MonoBehaviour {
	
	/// <summary>
	/// Names the shader texture property the tiling and offset apply to.
	/// </summary>
	public string TextureName;
	public float TileScaleX;
	public float TileScaleY;
	public float TileOffsetX;
	public float TileOffsetY;
	
	// Called first thing when this GameObject is brought online.
	void Awake () 
	{	
		// Scale and offset the texture.
		this.renderer.material.SetTextureScale (this.TextureName, new Vector2(this.TileScaleX, this.TileScaleY));
		// This runs only once in Awake, so changing the offset fields later has no effect unless
		// this is run again.
		this.renderer.material.SetTextureOffset (this.TextureName, new Vector2(this.TileOffsetX, this.TileOffsetY));
	}
}
