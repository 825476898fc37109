using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The Stomach arena as the game builds it: the player walks in, shoots the swarm down and leaves by the exit.
[Collection("Engine")]
public class StomachArenaTests
{
	public StomachArenaTests() { Live.Fresh(); }

	static void Walk(Player p, Vector3 to)
	{
		for(int i = 0; i < 900 && (p.transform.position - to).magnitude > 1.5f; i++)
		{
			Vector3 d = (to - p.transform.position).normalized;
			p.HandleInput(0, d.x, d.y);
			Engine.RunFrame();
		}
	}

	[Fact]
	public void ShotsAtTheSwarmKillTheBossOnceAndOpenTheExit()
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
			Player p = gm.MyPlayer;
			p.Data.Cells = p.Data.MaxCells = 100000;
			gm.boss = 4;
			// Row 6's hole: the rooms go and CreateBoss builds the arena.
			p.StartCoroutine(p.DisappearIntoHole());
			Engine.RunSeconds(4);
			StomachMan man = (StomachMan)gm.GetCurrentBoss();
			Walk(p, new Vector3(-25, -17, 0));
			Walk(p, new Vector3(-8, -8, 0));
			Assert.True(man.inDoor.bIsLocked);
			for(int f = 0; f < 60 * 150 && !man.myBoss.bIsDead; f++)
			{
				foreach(NeverDieBullet guy in Engine.AllGameObjects.Select(o => o.GetComponent<NeverDieBullet>()).Where(b => b != null && b.collider.enabled).ToList())
				{
					Vector3 d = (guy.transform.position - p.transform.position).normalized;
					p.Attack(d, guy.transform.position - d, false, null);
				}
				Engine.RunFrame();
			}
			Engine.RunSeconds(1);
			Assert.True(man.myBoss.bIsDead);
			Assert.False(man.outDoor.bIsLocked);
			Assert.Equal(man.outDoor.topFore.position, man.outDoor.topDoor.position);
			Assert.Equal(5, gm.boss);
		}
		finally { Console.SetOut(console); }
		Assert.Single(Regex.Matches(log.ToString(), "DefeatedBoss:Stomach"));
		Assert.Empty(Engine.Errors);
	}
}
