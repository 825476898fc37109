using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GameRulesTests
{
	public GameRulesTests() { Live.Fresh(); }

	static void Tap(string name)
	{
		Assert.True(Device.Tap(Engine.AllGameObjects.First(o => o.active && o.name == name)));
		Engine.RunFrames(3);
	}

	static void Screen()
	{
		foreach(GameObject o in Engine.AllGameObjects.Where(o => o.active))
		{
			TextMesh t = o.GetComponent<TextMesh>();
			System.Console.WriteLine("OBJ " + o.name + (t ? " : " + t.text : "") + (o.GetComponent<ObderexUIButton>() ? " [btn]" : ""));
		}
	}

	[Fact]
	public void Probe()
	{
		new GameObject("Sound").AddComponent<Sound>();
		Live.WakeGlobal();
		Engine.RunFrames(2);
		GuiListener.Instance.PlayerMoved();
		Engine.RunFrames(2);
		Tap("Btn_SettingsSafe");
		Screen();
	}
}
