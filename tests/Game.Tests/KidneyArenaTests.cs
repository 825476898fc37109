using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The kidney arena as the row 6 hole builds it: walking in starts the fight, and minions the player shot kill the boss.
[Collection("Engine")]
public class KidneyArenaTests
{
	public KidneyArenaTests() { Live.Fresh(); }

	[Fact]
	public void ShotMinionsKillTheKidneyOnceAndTheExitOpens()
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(TextWriter.Synchronized(log));
		KidneyManager manager;
		try
		{
			Scenes.Register();
			Application.LoadLevel(Scenes.First);
			Engine.RunSeconds(3);
			GameManager game = GameManager.FindMe();
			Player player = game.MyPlayer;
			player.StartCoroutine(player.DisappearIntoHole());
			Engine.RunSeconds(6);
			manager = (KidneyManager)game.GetCurrentBoss();
			player.Data.Cells = 1000;
			player.transform.position = new Vector3(-5, -19, 0);
			Engine.RunSeconds(0.5f);
			Assert.True(manager.inDoor.bIsLocked);
			Assert.True(manager.outDoor.bIsLocked);
			for (int i = 0; i < 20 && !manager.myBoss.bIsDead; i++)
			{
				manager.SpawnMinion();
				Engine.RunFrame();
				foreach (SuicideMinion minion in manager.GetComponentsInChildren<SuicideMinion>())
					for (int shot = 0; shot < 5 && minion && minion.fHealth > 0; shot++)
					{
						player.Attack((minion.transform.position - player.transform.position).normalized);
						Engine.RunSeconds(0.3f);
					}
				Engine.RunSeconds(2);
			}
		}
		finally { Console.SetOut(console); }
		Assert.True(manager.myBoss.bIsDead);
		Assert.Single(log.ToString().Split('\n'), l => l.Contains("DefeatedBoss:Kidney"));
		Assert.False(manager.outDoor.bIsLocked);
		Assert.Equal(manager.outDoor.botFore.position, manager.outDoor.botDoor.position);
		Assert.Empty(Engine.Errors);
	}
}
