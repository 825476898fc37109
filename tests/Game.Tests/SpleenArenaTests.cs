using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The spleen arena as the game builds it after the kidney: entered, its tentacles and body shot down, its exit open.
[Collection("Engine")]
public class SpleenArenaTests
{
	public SpleenArenaTests() { Live.Fresh(); }

	[Fact]
	public void TheSpleenDiesOnceAfterItsTentaclesAndTwoPhasesAndTheExitOpens()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(TextWriter.Synchronized(log));
		try
		{
			Scenes.Register();
			Application.LoadLevel(Scenes.First);
			Engine.RunSeconds(3);
			GameManager gm = GameManager.FindMe();
			Player player = gm.MyPlayer;
			player.Data.TierIgnoringEvo = 5;
			gm.boss = 2;
			gm.DestroyAllRooms();
			gm.ResetLevel();
			gm.StartCoroutine(gm.CreateBoss());
			Engine.RunSeconds(3);
			BossManager arena = gm.GetCurrentBoss();
			Spleeeeeeeen spleen = (Spleeeeeeeen)arena.myBoss;
			Assert.True(arena.outDoor.bIsLocked);

			// The player walks in through the entrance, which locks behind them.
			for(int i = 0; i < 120; i++) { player.rigidbody.velocity = new Vector3(0, 8, 0); Engine.RunFrame(); }
			Assert.True(arena.inDoor.bIsLocked);
			Assert.NotNull(GameObject.Find("Form_Boss(Clone)"));

			// Hits as a player shot deals them, inside a frame: the body takes none until the six tentacles break.
			Action<Enemy> hit = e => { Engine.Post(() => e.TakeDamage(100000, false, player.Special)); Engine.RunSeconds(1); };
			hit(spleen);
			Assert.False(spleen.bIsDead);
			foreach(TentacleScript t in spleen.GetComponentsInChildren<TentacleScript>())
				hit(t);
			Engine.RunSeconds(1);
			for(int i = 0; i < 4; i++)
				hit(spleen);
			Engine.RunSeconds(3);

			Assert.True(spleen.bIsDead);
			Assert.Single(Regex.Matches(log.ToString(), "DefeatedBoss:Spleeeeeeeen"));
			Assert.False(arena.outDoor.bIsLocked);
			Assert.Null(BossManager.instance);
			Assert.Equal(3, gm.boss);
			Assert.Empty(Engine.Errors);
		}
		finally { Console.SetOut(console); }
	}
}
