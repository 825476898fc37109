using UnityEngine;

/// <summary>
/// Picks one cell of a texture atlas by setting the mesh UVs; vUV_Offsets is the size of one cell
/// in UV units.
/// </summary>
public class BttnUV : MonoBehaviour {
	
	public Vector2 vUV_Offsets;
	private Vector2 vOffsets;
	
	private int nCurUV_X = 0;
	private int nCurUV_Y = 0;
	
	// Use this for initialization
	void Start () 
	{
		//our default uv coords
		nCurUV_X = 0;
		nCurUV_Y = 0;
			
		// Copied here so GetTheUV uses the value present at Start.
		vOffsets = vUV_Offsets;
		
		//sets our texture to unhilighted
		
		GetComponent<MeshFilter>().mesh.uv = GetTheUV (nCurUV_X, nCurUV_Y);		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// Row 1 is the "on" cell and row 0 the "off" cell; the column stays the same. A null transform
	/// does nothing.
	/// </summary>
	public void ToggleBttnOn( ref Transform pThisTrans, bool bOn )
	{
		if( pThisTrans )
		{
			if( bOn )
			{
				nCurUV_Y = 1;	
			}
			else
			{
				nCurUV_Y = 0;	
			}
			pThisTrans.GetComponent<MeshFilter>().mesh.uv = GetTheUV (nCurUV_X, nCurUV_Y);	
		}	
	}	
	
	/// <summary>
	/// No null check here, unlike ToggleBttnOn.
	/// </summary>
	public void ToggleUVToIndex( ref Transform pThisTrans, int nNewUVIndex )
	{
		nCurUV_Y = nNewUVIndex;
		pThisTrans.GetComponent<MeshFilter>().mesh.uv = GetTheUV (nCurUV_X, nCurUV_Y);	
	}
	
	/// <summary>
	/// Corners of cell (x, y). With offsets (0.5, 0.25), cell (1, 2) spans u 0.5 to 1.0 and v 0.5
	/// to 0.75.
	/// </summary>
	public Vector2[] GetTheUV( int x, int y )
	{
		Vector2[] uvs = new Vector2[4];
		
		//note that this is the typical setup, you will probably have to do some tweaking depending on your texture packer
		uvs[0] = new Vector2( x * vOffsets.x, 			y * vOffsets.y		);
		uvs[1] = new Vector2( (x + 1) * vOffsets.x, 	y * vOffsets.y		);
		uvs[2] = new Vector2( x * vOffsets.x, 			(y + 1) * vOffsets.y);
		uvs[3] = new Vector2( (x + 1) * vOffsets.x, 	(y + 1) * vOffsets.y);

		//return 
		return uvs;
	}	
}
