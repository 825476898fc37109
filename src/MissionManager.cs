using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the combat, item/minion and style missions from GameData, turns game events into
/// mission progress, keeps the evolution points and walks through GameData's mission sets.
/// Stars come from the completed missions of the sets reached so far.
/// </summary>
public class MissionManager
{
	const string sEvolutionPoints = "EvolutionPoints";
	const string sCurrentMissionSet = "CurrentMissionSet";
	// Per save slot; the slot number is appended.
	const string sPlayerDied = "MissionPlayerDied";
	const string sPlayerUsedItem = "MissionPlayerUsedItem";

	static MissionManager theInstance = null;

	MissionsCombat theCombatMissions;
	MissionsItemMinion theItemMinionMissions;
	MissionsStyle theStyleMissions;
	List<MissionSets> theMissionSets;

	// Rooms travelled in this life, and the player's minions (kept from CheckMinionCollected).
	int nTravelCount = 0;
	List<Minion> theMinions = new List<Minion>();

	public bool FirstTimeInBossRoom;
	public bool PlayerTookDamageInBossSection;
	public bool PlayerKilledKEnemyInVeins;

	/// <summary>
	/// Builds a fresh manager; the missions load their progress from PlayerPrefs.
	/// </summary>
	public static void CreateInstance()
	{
		theInstance = new MissionManager();
	}

	public static MissionManager Instance
	{
		get
		{
			// A manager made before GameData has loaded (the first evo-point poll) holds no missions yet.
			if( null == theInstance || null == theInstance.theMissionSets )
				CreateInstance();
			return theInstance;
		}
	}

	MissionManager()
	{
		GameData theData = GlobalManager.GetDefaults();
		if( null == theData )
			return;
		theCombatMissions = new MissionsCombat(theData.MissionsCombat);
		theItemMinionMissions = new MissionsItemMinion(theData.MissionsItem);
		theStyleMissions = new MissionsStyle(theData.MissionsStyle);
		theMissionSets = theData.MissionSets;
	}

	#region Lists
	public List<BaseMission> GetCombatMissionsList
	{
		get { return theCombatMissions.GetMissionsList(); }
	}

	public List<BaseMission> GetItemMinionMissionsList
	{
		get { return theItemMinionMissions.GetMissionsList(); }
	}

	public List<BaseMission> GetStyleMissionsList
	{
		get { return theStyleMissions.GetMissionsList(); }
	}

	public BaseMission GetItemMinionMission(MissionsItemMinion.eMissions theMissionTask)
	{
		return theItemMinionMissions.GetItemMinionMission(theMissionTask);
	}
	#endregion

	#region Evolution Points
	public int GetEvolutionPointCount()
	{
		return PlayerPrefs.GetInt(sEvolutionPoints, 0);
	}

	public void GiveEvolutionPoints(int nPoints)
	{
		PlayerPrefs.SetInt(sEvolutionPoints, GetEvolutionPointCount() + nPoints);
	}

	public void RemoveEvolutionPoints(int nPoints)
	{
		PlayerPrefs.SetInt(sEvolutionPoints, GetEvolutionPointCount() - nPoints);
	}
	#endregion

	#region Mission Sets
	/// <summary>
	/// Once every set is done the last one stays on show.
	/// </summary>
	public int GetCurrentMissionSetIndex()
	{
		return Mathf.Min(PlayerPrefs.GetInt(sCurrentMissionSet, 0), theMissionSets.Count - 1);
	}

	// Index 0, 1 and 2 are the combat, item/minion and style missions of the set.
	public BaseMission[] GetCurrentMissionSet
	{
		get { return GetMissionSet(GetCurrentMissionSetIndex()); }
	}

	BaseMission[] GetMissionSet(int nIndex)
	{
		MissionSets theSet = theMissionSets[nIndex];
		BaseMission[] theMissions = new BaseMission[] {
			theCombatMissions.GetCombatMission(theSet.theCombatMission.theMission),
			theItemMinionMissions.GetItemMinionMission(theSet.theItemMinionMission.theMission),
			theStyleMissions.GetStyleMission(theSet.theStyleMission.theMission) };
		theMissions[0].GrabStarValue = theSet.theCombatMission.StarValue;
		theMissions[1].GrabStarValue = theSet.theItemMinionMission.StarValue;
		theMissions[2].GrabStarValue = theSet.theStyleMission.StarValue;
		return theMissions;
	}

	/// <summary>
	/// Moves on past every finished set. Missions of a later set done early count when it comes up.
	/// </summary>
	public void CheckToGivePoints()
	{
		int nIndex = PlayerPrefs.GetInt(sCurrentMissionSet, 0);
		while (nIndex < theMissionSets.Count && System.Array.TrueForAll(GetMissionSet(nIndex), x => x.GrabStatus))
			PlayerPrefs.SetInt(sCurrentMissionSet, ++nIndex);
	}

	public int GetStarCount()
	{
		int nStars = 0;
		for (int i = 0; i <= GetCurrentMissionSetIndex(); i++)
		{
			foreach (BaseMission theMission in GetMissionSet(i))
			{
				if (theMission.GrabStatus)
					nStars += theMission.GrabStarValue;
			}
		}
		return nStars;
	}
	#endregion

	#region Combat
	public void KillCount()
	{
		for (MissionsCombat.eMissions e = MissionsCombat.eMissions.Decimation; e <= MissionsCombat.eMissions.DestroyerOfWorlds; e++)
			theCombatMissions.GetCombatMission(e).CheckStatus();
	}

	public void KilledCilia(System.Type theType)
	{
		if (theType == typeof(Cilia))
			theCombatMissions.GetCombatMission(MissionsCombat.eMissions.Deforestation).CheckStatus();
	}

	// Amoebas have no attack.
	public void KillHarmlessAmoeba(System.Type theType)
	{
		if (theType == typeof(Amoeba))
			theCombatMissions.GetCombatMission(MissionsCombat.eMissions.CullTheWeak).CheckStatus();
	}

	public void DestroyedBarrier()
	{
		theCombatMissions.GetCombatMission(MissionsCombat.eMissions.BringDownThatWall).CheckStatus();
	}

	// Chemo wipes out every enemy in the room, each one counts.
	public void ChemoEnemyKilledCheck(int nEnemiesInRoom)
	{
		for (int i = 0; i < nEnemiesInRoom; i++)
			theCombatMissions.GetCombatMission(MissionsCombat.eMissions.ScorchedFlesh).CheckStatus();
	}

	public void IncrementTravelCount(int nRooms)
	{
		nTravelCount += nRooms;
		for (int i = 0; i < nRooms; i++)
			theStyleMissions.GetStyleMission(MissionsStyle.eMissions.Wanderer).CheckStatus();

		for (MissionsCombat.eMissions e = MissionsCombat.eMissions.AlongWayToRun; e <= MissionsCombat.eMissions.Triathlon; e++)
			CheckTravel(theCombatMissions.GetCombatMission(e));
		if (!PlayerKilledKEnemyInVeins)
			CheckTravel(theStyleMissions.GetStyleMission(MissionsStyle.eMissions.Pacifist));
	}

	void CheckTravel(BaseMission theMission)
	{
		if (nTravelCount >= theMission.GrabLimit)
			theMission.CheckStatus();
	}

	// Each boss has three missions: beat it, beat it on the first try, beat it without damage.
	public void CheckKidneyBoss()
	{
		BossDefeated(MissionsCombat.eMissions.Relief, MissionsCombat.eMissions.KidneyBeans, MissionsCombat.eMissions.KidneyStones);
	}

	public void CheckStomachBoss()
	{
		BossDefeated(MissionsCombat.eMissions.Antacid, MissionsCombat.eMissions.Indigestion, MissionsCombat.eMissions.AcidReflux);
	}

	public void CheckSpleenBoss()
	{
		BossDefeated(MissionsCombat.eMissions.WhataSpleenForAnyway, MissionsCombat.eMissions.GreenGack, MissionsCombat.eMissions.Spleend);
	}

	public void CheckHeartBoss()
	{
		BossDefeated(MissionsCombat.eMissions.HeartOfGold, MissionsCombat.eMissions.Heartburn, MissionsCombat.eMissions.Heartbreaker);
	}

	void BossDefeated(MissionsCombat.eMissions eBeat, MissionsCombat.eMissions eFirstTry, MissionsCombat.eMissions eNoDamage)
	{
		theCombatMissions.GetCombatMission(eBeat).CheckStatus();
		if (FirstTimeInBossRoom)
			theCombatMissions.GetCombatMission(eFirstTry).CheckStatus();
		if (!PlayerTookDamageInBossSection)
			theCombatMissions.GetCombatMission(eNoDamage).CheckStatus();

		int nSlot = PlayerGameData.GetSaveSlotNumber(Player.GetCurrentSaveID());
		if (0 == PlayerPrefs.GetInt(sPlayerDied + nSlot, 0))
			theStyleMissions.GetStyleMission(MissionsStyle.eMissions.Deathless).CheckStatus();
		if (0 == PlayerPrefs.GetInt(sPlayerUsedItem + nSlot, 0))
			theStyleMissions.GetStyleMission(MissionsStyle.eMissions.Purist).CheckStatus();

		// MyHouse: every boss beaten.
		if (theCombatMissions.GetCombatMission(MissionsCombat.eMissions.Relief).GrabStatus &&
			theCombatMissions.GetCombatMission(MissionsCombat.eMissions.Antacid).GrabStatus &&
			theCombatMissions.GetCombatMission(MissionsCombat.eMissions.WhataSpleenForAnyway).GrabStatus &&
			theCombatMissions.GetCombatMission(MissionsCombat.eMissions.HeartOfGold).GrabStatus)
			theCombatMissions.GetCombatMission(MissionsCombat.eMissions.MyHouse).CheckStatus();
	}
	#endregion

	#region Item Minion
	public void CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions theMissionTask)
	{
		theItemMinionMissions.GetItemMinionMission(theMissionTask).CheckStatus();
	}

	public void CheckPickUpCount()
	{
		theItemMinionMissions.GetItemMinionMission(MissionsItemMinion.eMissions.Collect3).CheckStatus();
		theItemMinionMissions.GetItemMinionMission(MissionsItemMinion.eMissions.Collect5).CheckStatus();
	}

	// Items collected in this life (these counts are not saved).
	public void GeneralItemCount()
	{
		for (MissionsItemMinion.eMissions e = MissionsItemMinion.eMissions.PackRat; e <= MissionsItemMinion.eMissions.Scrooge; e++)
			theItemMinionMissions.GetItemMinionMission(e).CheckStatus();
	}

	public void CheckMinionCollected(List<Minion> theMinionList)
	{
		theMinions = theMinionList;
		theItemMinionMissions.GetItemMinionMission(MissionsItemMinion.eMissions.Henchmen).CheckStatus();

		// Minions at your side at once.
		foreach (MissionsItemMinion.eMissions e in new MissionsItemMinion.eMissions[] {
			MissionsItemMinion.eMissions.SayHelloToMyLittleFriend, MissionsItemMinion.eMissions.FriendZone,
			MissionsItemMinion.eMissions.PetShop, MissionsItemMinion.eMissions.AnimalHouse })
		{
			BaseMission theMission = theItemMinionMissions.GetItemMinionMission(e);
			if (theMinionList.Count >= theMission.GrabLimit)
				theMission.CheckStatus();
		}
	}

	// A kill counts while a minion is at the player's side.
	public void KillEnemyWithMinion()
	{
		if (theMinions.Count > 0)
			theItemMinionMissions.GetItemMinionMission(MissionsItemMinion.eMissions.FriendlyFire).CheckStatus();
	}

	public void KillBossWithMinion()
	{
		if (theMinions.Count > 0)
			theStyleMissions.GetStyleMission(MissionsStyle.eMissions.TeamPlayer).CheckStatus();
	}

	public void GotGoodFriend()
	{
		theItemMinionMissions.GetItemMinionMission(MissionsItemMinion.eMissions.GoodFriend).CheckStatus();
	}

	public void GotBestFriend()
	{
		theItemMinionMissions.GetItemMinionMission(MissionsItemMinion.eMissions.BestFriend).CheckStatus();
	}

	public void GotBackstabber()
	{
		theStyleMissions.GetStyleMission(MissionsStyle.eMissions.Backstabber).CheckStatus();
	}
	#endregion

	#region Per Slot And Per Game
	public void PlayerUsedItem(int nSlot)
	{
		PlayerPrefs.SetInt(sPlayerUsedItem + nSlot, PlayerPrefs.GetInt(sPlayerUsedItem + nSlot, 0) + 1);
	}

	public void PlayerDied(int nSlot)
	{
		PlayerPrefs.SetInt(sPlayerDied + nSlot, PlayerPrefs.GetInt(sPlayerDied + nSlot, 0) + 1);
	}

	public void PlayerDeleteUsedItem(int nSlot)
	{
		PlayerPrefs.SetInt(sPlayerUsedItem + nSlot, 0);
	}

	public void PlayerDeleteDied(int nSlot)
	{
		PlayerPrefs.SetInt(sPlayerDied + nSlot, 0);
	}

	// After a death: the life's travel, kills and item counts start again.
	public void ResetPerGameMissions()
	{
		nTravelCount = 0;
		PlayerKilledKEnemyInVeins = false;
		for (MissionsItemMinion.eMissions e = MissionsItemMinion.eMissions.PackRat; e <= MissionsItemMinion.eMissions.Scrooge; e++)
			theItemMinionMissions.GetItemMinionMission(e).ResetMission();
	}
	#endregion
}
