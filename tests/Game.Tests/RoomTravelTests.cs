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
		Assert.Empty(Engine.Errors);
	}
}
