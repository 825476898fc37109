/*
 * Static helpers for random values, screen-to-world conversion and repeated arithmetic; none keep
 * any state.
 */
using UnityEngine;

public class GlobalHelper {
	
	
	public static Vector2 GetRandom2DVector()
	{
		// Random.value lies in 0 to 1, so each component lies in -1 to 1; 0.25 gives -0.5.
		float randNumX = ((Random.value - 0.5f) * 2);
		float randNumY = ((Random.value - 0.5f) * 2);

		return new Vector2(randNumX, randNumY);
		
	}
	
	public static Vector2 GetRandom2DVector(float minX, float maxX, float minY, float maxY)
	{
		return new Vector2(GetRandomInRange(minX, maxX), GetRandomInRange(minY, maxY));
		
	}
	
	public static float GetRandomInRange(float min, float max)
	{
		// Linear pick between the bounds: min 2, max 6 and a random value of 0.5 give 4.
		float range = max - min;
		float randNum = Random.value;
		randNum = min + (range * randNum);
		
		return randNum;
	}
	
	
	public static Vector2 ConvertScreenDeltaToWorld(Vector2 screenCoords, Camera cam)
	{
		// Treats the input as an offset from the screen centre: on a 1920×1080 screen (0, 0)
		// becomes (960, 540), then the camera maps it at depth 0.
		Vector2 screenSpace = new Vector2(screenCoords.x + (Screen.width / 2f), screenCoords.y += (Screen.height / 2f));
		Vector3 worldPoint = cam.ScreenToWorldPoint(new Vector3(screenSpace.x, screenSpace.y, 0));
		
		return new Vector2(worldPoint.x, worldPoint.y);
	}
	
	public static Vector2 ConvertScreenCoordinatesToWorld(Vector2 screenCoords, Camera cam)
	{
		Vector3 worldPoint = cam.ScreenToWorldPoint(new Vector3(screenCoords.x, screenCoords.y, 0));
		return new Vector2(worldPoint.x, worldPoint.y);
	}
	
	public static int Summation(int num)
	{
		// Float keeps (n + 1) / 2 from truncating: for 4 it gives 4 × 2.5 = 10, where integer
		// division would give 8.
		float baseNum = num;
		
		return (int) (baseNum * ((baseNum + 1) / 2));
	}
	
	public static float CompoundMultiply(float baseNum, float multiplier, int repeatNum)
	{
		float tempBase = baseNum;
		int x = 0;
		
		// Multiplies repeatNum times: 100, 1.1 and 2 give 121; zero or a negative count returns
		// baseNum unchanged.
		while (x < repeatNum)
		{
			tempBase = tempBase * multiplier;
			x++;
		}
		
		return tempBase;
	}
}
