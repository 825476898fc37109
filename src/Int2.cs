using UnityEngine;
using System.Collections.Generic;

// A simple integer 2 vector class
[System.Serializable]
public struct Int2 : System.IEquatable<Int2>
{
	public int x;

	public int y;

	//constructors
	public Int2( int inX, int inY ) { x = inX; y = inY; }	
	public Int2( Int2 inInt2 )		{ x = inInt2.x; y = inInt2.y; }	
	
	public override int GetHashCode()
	{
		// + binds tighter than ^, so this is x ^ (5 + y) ^ 3. Equal values always give equal
		// hashes.
		return x ^ 5 + y ^ 3;	
	}
	
	public override bool Equals( System.Object obj )
	{
		// Throws if obj is null or not an Int2.
		Int2 obj2 = (Int2)obj;
		if( x == obj2.x && y == obj2.y )
			return true;
		
		return false;
	}

	public bool Equals( Int2 obj )
	{
		if( x == obj.x && y == obj.y )
			return true;
		
		return false;
	}
	
	public override string ToString()
	{
		return "x = " + x + " y = " + y; 	
	}
	
	//conversions
	public static implicit operator string( Int2 it )
	{
		string sRV = "x = " + it.x + " y = " + it.y; 	
		
		return sRV;
	}
	
	public static bool operator == ( Int2 a, Int2 b )
    {
        // If both are null, or both are same instance, return true.
        if( System.Object.ReferenceEquals( a, b ) )
        {
            return true;
        }

        // If one is null, but not both, return false.
        if( ((object)a == null) || ((object)b == null) )
        {
            return false;
        }

		//compare
		if( a.x == b.x && a.y == b.y )
			return true;
			
        return false;
    }
	
	public static bool operator != ( Int2 a, Int2 b )
    {
         return( !(a == b ) );
    }
}

/// <summary>
/// Its hash is x ^ y, so (a, b) and (b, a) collide, and every (n, n) hashes to 0.
/// </summary>
public class Int2Compare : EqualityComparer<Int2>
{
	public override int GetHashCode( Int2 bx )
	{
		//return a hashcode
		return (bx.x ^ bx.y).GetHashCode();
	}

	public override bool Equals( Int2 b1, Int2 b2 )
	{
		//compare
		if( b1.x == b2.x && b1.y == b2.y )
			return true;
			
		return false;
	}
}
