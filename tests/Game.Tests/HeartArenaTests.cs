using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The last arena: ten globules popped room by room, the exit open; then the ending: the name entered, the
// high score on the server, the save wiped and the game restarted.
[Collection("Engine")]
public class HeartArenaTests
{
	public HeartArenaTests() { Live.Fresh(); }

	[Fact]
	public void TheHeartDiesOnceTheExitOpensAndTheEndingUploadsTheNameAndRestarts()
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
			// The first move, the HUD of a player out of the safe room, the save slot at the heart.
			Device.Touch(0, TouchPhase.Began, new Vector2(200, 300));
			Engine.RunFrame();
			Device.Touch(0, TouchPhase.Ended, new Vector2(330, 300));
			player.transform.position += new Vector3(RoomGenerator.WIDTH, 0, 0);
			Engine.RunSeconds(3);
			player.Data.Cells = 300;
			player.Data.TierIgnoringEvo = 3;
			player.Data.SaveMe();
			player.IsInvincible = true;
			gm.boss = 6;
			gm.Episode = 5;
			player.StartCoroutine(player.DisappearIntoHole());
			Engine.RunSeconds(4);
			HeartManager arena = (HeartManager)gm.GetCurrentBoss();
			Heart heart = (Heart)arena.myBoss;
			HeartHead head = heart.theHead.GetComponent<HeartHead>();

			player.transform.position = arena.holeParents[0].position;
			Engine.RunFrames(2);
			Assert.NotNull(GameObject.Find("Form_Boss(Clone)"));
			Action<Enemy> hit = e => Engine.Post(() => e.TakeDamage(100000, false, player.Special));
			for(int i = 0; i < 60 * 300 && !heart.bIsDead; i++)
			{
				// When a door opens the player goes on into the next room, whose locker shuts it behind them.
				player.transform.position = arena.GetCurrentRoomTransform().position;
				Transform globule = heart.pimpleList.FirstOrDefault(t => t.renderer.sharedMaterial == heart.invertVulnerablePimple);
				if(globule != null)
					hit(globule.GetComponent<Globule>());
				else if(head.bIsVulerable && heart.transform.position.x > -150)
					hit(head);
				Engine.RunFrame();
			}
			Engine.RunSeconds(1);
			Assert.True(heart.bIsDead);
			Assert.Single(Regex.Matches(log.ToString(), "DefeatedBoss:Heart"));
			Assert.False(arena.outDoor.bIsLocked);
			Assert.Equal(arena.outDoor.topFore.position, arena.outDoor.topDoor.position);
			Assert.Null(BossManager.instance);

			Engine.RunSeconds(25);
			Device.Type("Heart Tester");
			Assert.True(Live.RunUntil(() => GameServer.Server.GetScores(HighScoreManager.LIST_IDS[0]).Any(s => s.username == "Heart Tester")));
			Assert.True(Live.RunUntil(() => GameManager.FindMe() != null && GameManager.FindMe() != gm));
			Assert.Equal(0, GameManager.FindMe().MyPlayer.Data.Cells);
			Assert.Empty(Engine.Errors);
		}
		finally { Console.SetOut(console); }
	}
}
