using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EngineLoopTests
{
	public EngineLoopTests() { Engine.Reset(); }

	[Fact]
	public void DestroySelfInXSecsRemovesItsObjectAfterItsTime()
	{
		GameObject go = new GameObject("Timed");
		go.AddComponent<DestroySelfInXSecs>().TimeToDestroySelf = 1f;
		Engine.RunSeconds(0.5f);
		Assert.True(go != null);
		Engine.RunSeconds(0.7f);
		Assert.True(go == null);
	}
}
