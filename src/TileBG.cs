/*
 * Keeps a 3×3 grid of background tiles, spaced fDistance apart and centred on the grid cell this
 * object is in, and recycles them as the object moves so the background never runs out. Reset
 * destroys any old tiles, picks the tile prefab for the current episode and lays out all nine.
 * Each frame, Update compares the object's cell index with lastDivisor. When the index changes,
 * ProcessDirection rotates the rows or columns of theGOs and moves the tiles that wrapped around
 * to the leading edge.
 */
using UnityEngine;

public class TileBG : MonoBehaviour
{
	GameObject bgTile;

	public GameObject tileEp1;
	public GameObject tileEp2;
	public GameObject tileEp3;
	public GameObject tileEp4;
	public GameObject tileEp5;
	public GameObject tileEp6;

	/// <summary>
	/// The grid is indexed [x, y] with 1 as the centre, so 0 is the negative side and 2 the
	/// positive side.
	/// </summary>
	GameObject[,] theGOs = new GameObject[3,3];
	
	/// <summary>
	/// This holds the last cell index of this object on each axis. The traversal checks read and
	/// update it.
	/// </summary>
	Int2 lastDivisor = new Int2(0,0);
	Int2 zero = new Int2(0,0);
	Int2 direction = new Int2();

	/// <summary>
	/// Tile spacing and snap size in world units, used by both the layout and the traversal checks.
	/// </summary>
	float fDistance = 90f;

    void Start()
    {
		// Puts a tile set in the world
		Reset(this.gameObject.transform.position);
    }
	
	public void Reset(Vector3 center)
	{
		if(GameManager.FindMe() == false)
		{
			return;
		}
		
		// The center argument is replaced by the snapped position of this object, so the value a
		// caller passes is not used.
		center = GetSnapPosition();
		
		int nEp = GameManager.FindMe().Episode;
		
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				if(theGOs[i,j])
				{
					GameObject.Destroy(theGOs[i,j]);
				}
			}
		}
		
		// Set Tile BG based on the current episode!
		switch(nEp)
		{
			case 1:
			{
				bgTile = tileEp1;
				break;
			}
			case 2:
			{
				bgTile = tileEp2;
				break;
			}
			case 3:
			{
				bgTile = tileEp3;
				break;
			}
			case 4:
			{
				bgTile = tileEp4;
				break;
			}
			case 5:
			{
				bgTile = tileEp5;
				break;
			}
			case 6:
			{
				bgTile = tileEp6;
				break;
			}
		}
		
		// If no tile prefab was chosen, Reset stops here with the old tiles already destroyed, and
		// Update calls Reset again on the next frame.
		if(bgTile == null)
		{
			return;
		}
		
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				theGOs[i,j] = (GameObject)Instantiate(bgTile);
			}
		}
		
		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				// i and j from 0 to 2 give offsets of -1, 0 and +1 tiles. With fDistance 90,
				// theGOs[0,2] sits at center + (-90, 90, 0).
				theGOs[i,j].transform.position = center + new Vector3((i-1)*fDistance, (j-1)*fDistance, 0);
			}
		}
		
		// Set from the current position, so the next Update sees no traversal.
		lastDivisor = new Int2((int)(center.x/fDistance), (int)(center.y/fDistance));
	}
	
    void Update()
    {
		// Check for resetting
		if(bgTile == null)
		{
			Reset(Vector3.zero);
		}
		if(bgTile == null)
		{
			return;
		}
		
		// Check for traversal
		int last_x = lastDivisor.x;
		int last_y = lastDivisor.y;
		
		direction.x = 0;
		direction.y = 0;
		
		// X Traversal
		if(GetXTraversal())
		{
			// GetXTraversal has already stored the new index, so comparing it with last_x gives
			// the sign of the step. Moving from cell 2 to cell 3 gives +1.
			if(lastDivisor.x > last_x)
			{
				direction.x++;
			}
			else
			{
				direction.x--;
			}
		}
		// Y Traversal
		if(GetYTraversal())
		{
			if(lastDivisor.y > last_y)
			{
				direction.y++;
			}
			else
			{
				direction.y--;
			}
		}
		
		if(direction != zero)
		{
			ProcessDirection(direction);
		}
    }
	
	void ChainShiftX(int direct, int rowColumn)
	{
		GameObject temp;
		
		// direct must be +1 or -1. For +1, Plus is 2 and Minus is 0, so the tile at 0 moves to 2,
		// the tile at 1 moves to 0 and the tile at 2 moves to 1. The trailing tile ends up on the
		// leading side. For -1 the roles swap.
		int DirectionPlus = direct + 1;
		int DirectionMinus = direct*-1 + 1;
		
		temp = theGOs[DirectionMinus, rowColumn];
		theGOs[DirectionMinus, rowColumn] = theGOs[1, rowColumn];
		theGOs[1, rowColumn] = theGOs[DirectionPlus, rowColumn];
		theGOs[DirectionPlus, rowColumn] = temp;
	}
	
	void ChainShiftY(int direct, int rowColumn)
	{
		GameObject temp;
		
		int DirectionPlus = direct + 1;
		int DirectionMinus = direct*-1 + 1;

		
		temp = theGOs[rowColumn, DirectionMinus];
		theGOs[rowColumn, DirectionMinus] = theGOs[rowColumn, 1];
		theGOs[rowColumn, 1] = theGOs[rowColumn, DirectionPlus];
		theGOs[rowColumn, DirectionPlus] = temp;
	}
	
	bool GetYTraversal()
	{
		bool bTraversed = false;
		
		// Y Traversal
		int y = (int)(this.gameObject.transform.position.y/fDistance);
		if(y != lastDivisor.y)
		{
			bTraversed = true;
		}
		// The index is stored even when it has not changed, so each call compares against the
		// previous frame.
		lastDivisor.y = y;
		
		return bTraversed;
	}
	
	bool GetXTraversal()
	{
		bool bTraversed = false;
		
		// X Traversal
		int x = (int)(this.gameObject.transform.position.x/fDistance);
		if(x != lastDivisor.x)
		{
			bTraversed = true;
		}
		lastDivisor.x = x;

		return bTraversed;
	}

	void ProcessDirection(Int2 direction)
	{
		// In the X Direction?
		if(direction.x != 0)
		{
			// Shift to the correct side
			for(int i = 0; i < 3; i++)
			{
				ChainShiftX(direction.x , i);
				// After the rotation, the wrapped tile is at index direction.x + 1 and is placed
				// one fDistance past the new snapped centre. The other two tiles were already one
				// step ahead, so they are now in place.
				theGOs[direction.x + 1, i].transform.position = GetSnapPosition() + new Vector3(direction.x*fDistance, (i-1)*fDistance, 0);
			}
		}
		// In the Y Direction?
		if(direction.y != 0)
		{
			// Shift to the correct side
			for(int i = 0; i < 3; i++)
			{
				ChainShiftY(direction.y , i);
				// The same wrap as on the x axis, applied per column: the tile at direction.y + 1
				// is moved to the new leading row.
				theGOs[i, direction.y + 1].transform.position = GetSnapPosition() + new Vector3((i-1)*fDistance, direction.y*fDistance, 0);
			}
		}
	}
	
	Vector3 GetSnapPosition()
	{
		Vector3 center = this.gameObject.transform.position;
		// Casting truncates toward zero, so cell 0 spans -90 to 90. An x of 100 snaps to 90, and
		// an x of -100 snaps to -90.
		center.x = (int)(center.x/fDistance) * fDistance;
		center.y = (int)(center.y/fDistance) * fDistance;
		// The tiles always sit at depth 20, whatever this object's z is.
		center.z = 20;
		
		return center;
	}
}
