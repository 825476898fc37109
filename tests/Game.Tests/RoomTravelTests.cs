using System.Linq;
using UnityEngine;
using Xunit;

// Travel between the rooms of the grid: the room's own LevelCollider reports the player's entry.
[Collection("Engine")]
public class RoomTravelTests
{
	public RoomTravelTests() { Live.Fresh(); }

	static RoomGenerator Room(int x, int y)
	{
		return GameManager.FindMe().RoomList.LastOrDefault(r => r.RoomContainer && r.theCurrentLevel.x == x && r.theCurrentLevel.y == y);
	}

	[Fact]
	public void WalkingIntoTheNextRowsRoomBuildsTheRowAboveAndMakesItTheCurrentRoom()
	{
		// Cells enough that the enemies of the next room do not kill the player on the way.
		PlayerPrefs.SetInt(PlayerGameData.CELLS_PP + 0, 1000);
		Live.Boot();
		GameManager manager = GameManager.FindMe();
		Assert.Equal(1, manager.GetCurrentRoom().theCurrentLevel.y);
		Assert.Null(Room(0, 3));

		// Into the middle of room (0, 2), clear of its walls.
		manager.MyPlayer.transform.position = new Vector3(0, RoomGenerator.HEIGHT * 2, 0);
		Engine.RunSeconds(1);
		Assert.Same(Room(0, 2), manager.GetCurrentRoom());
		RoomGenerator above = Room(0, 3);
		Assert.NotNull(above);
		Assert.True(above.RoomContainer.active);
		Assert.Equal(3, above.LevelArt.GetComponent<LevelCollider>().level.y);
		Assert.False(Room(0, 0).RoomContainer.active);

		// Two room changes asked for at once: the second is not taken while the first builds its rooms.
		manager.StartCoroutine(manager.Transition(new Int2(1, 2)));
		manager.StartCoroutine(manager.Transition(new Int2(1, 3)));
		Engine.RunSeconds(1);
		Assert.Same(Room(1, 2), manager.GetCurrentRoom());
		Assert.Equal(manager.RoomList.Count, manager.RoomList.Select(r => r.theCurrentLevel).Distinct().Count());
		Assert.Empty(Engine.Errors);
	}

	// The background's 3x3 tiles, set up with the camera two tiles from the origin, are 90 apart around it.
	[Fact]
	public void TheBackgroundTilesAreSetUpAroundTheCameraAwayFromTheOrigin()
	{
		Player player = Live.Boot();
		player.transform.position = new Vector3(200, 200, 0);
		Engine.RunFrame();
		TileBG tiles = GlobalManager.GetPersectiveCamera().GetComponent<TileBG>();
		tiles.tileEp1 = new GameObject("Tile");
		Engine.RunSeconds(0.5f);
		Vector3[] at = Engine.AllGameObjects.Where(o => o.name == "Tile(Clone)").Select(o => o.transform.position).ToArray();
		Assert.Equal(9, at.Distinct().Count());
		Assert.Equal(new Vector3(180, 180, 20), new Vector3(at.Average(p => p.x), at.Average(p => p.y), at.Average(p => p.z)));
		Assert.Empty(Engine.Errors);
	}

	// Down the hole after the Stomach: episode 5's rooms are built once, so standing still travels no room.
	[Fact]
	public void Episode5sRoomsAreBuiltOnceAndTheDistanceRisesOnlyByChangingRooms()
	{
		PlayerPrefs.SetInt(PlayerGameData.CELLS_PP + 0, 1000);
		Live.Boot();
		GameManager manager = GameManager.FindMe();
		Player player = manager.MyPlayer;
		manager.boss = 5;
		manager.Episode = 4;
		player.StartCoroutine(player.DisappearIntoHole());
		Engine.RunSeconds(6);
		Assert.Equal(5, manager.Episode);
		int distance = player.Data.nDistanceTraveled;
		Engine.RunSeconds(2);
		Assert.Equal(distance, player.Data.nDistanceTraveled);
		player.transform.position = new Vector3(0, RoomGenerator.HEIGHT * 2, 0);
		Engine.RunSeconds(1);
		Assert.Equal(distance + 1, player.Data.nDistanceTraveled);
		Assert.Empty(Engine.Errors);
	}
}
