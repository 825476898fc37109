/*
 * Stores one save slot's player state in PlayerPrefs, each value under a constant key name
 * followed by the slot number 0, 1 or 2. Load picks the slot saved last or a chosen one and builds
 * an instance field by field, using defaults for missing keys; SaveMe writes every field back and
 * marks the slot as saved and current. The evolution queue and choice history pass through
 * MiniJSON arrays, while consumables are kept only as a count per type and rebuilt from defaults
 * on load. Tutorial flags and the path index are written at once by their own methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PlayerGameData
{
    public const string BASE_RESOURCES_PATH = "Assets/Resources/ScriptableObjects/GameSaves/";
    public enum eSaveSlot { One, Two, Three, None };
    public enum eTutorial { Shoot, Move,Evolve,Item};
    /// <summary>
    /// Slot number, appended to every key this instance reads or writes.
    /// </summary>
    private int nGameID;
    /// <summary>
    /// Key prefixes; the slot number is appended, so Cells for slot Two is stored under "Cells1".
    /// </summary>
    public const string CELLS_PP = "Cells";
    public const string TIER_IGNORING_EVO = "TierIgnoringEvo";
    public const string MAX_TIER = "MaxTier";
    public const string MAX_CELLS = "MaxCells";
    public const string TIER_PP = "Tier";
    public const string PATH_INDEX_PP = "ProgressionPathIndex";
    public const string EVOLVE_QUEUE_PP = "EvolutionLevelsQueue";
    public const string ABILITY_HISTORY_PP = "AbilityHistory";
    public const string SPEED_PP = "PlayerSpeed";
    public const string ATTACK_PP = "PlayerAttack";
    public const string DEFENSE_PP = "PlayerDefense";
    public const string CURRENTSAVE = "LastSave";
    public const string SLOTSTATUS = "SlotStatus";
    public const string CONSUMABLE_CATALYZER = "CatalyzerConsumable";
    public const string CONSUMABLE_CHEMO = "CatalyzerChemo";
    public const string CONSUMABLE_REGENERATOR = "CatalyzerRegenerator";
    public const string CONSUMABLE_MITOSIS = "CatalyzerMitosis";
    public const string CONSUMABLE_AUTOEVO = "CatalyzerAutoEvo";
    public const string CONSUMABLE_CHEMOTAXIS = "CatalyzerChemotaxis";
    public const string CONSUMABLE_DEVOLUTION = "CatalyzerDevolution";
    public const string PATH_DEFEATED = "Completed";
    /// <summary>
    /// The whole string is the stored key name; existing saves are found only under this exact
    /// text.
    /// </summary>
    public const string GAME_LEVEL = "GameLevel587";
    public const string GAME_EPISODE = "GameEpisode886";
    public const string GAME_BOSS_INDEX = "GameBossIndex";
    public const string HIGH_SCORE_DISTANCE = "HighScoreDistance";
    public const string HIGH_SCORE_MINION = "HighScoreMinion";
    public const string HIGH_SCORE_ITEM = "HighScoreItem";
    public const string ITEMTUT = "ItemTut";
    public const string EVOLVETUT =  "EvolveTut";
    public const string MOVETUT =  "MoveTut";
    public const string SHOOTTUT = "ShootTut";
    /// <summary>
    /// Slot numbers used as key suffixes and as the value stored under CURRENTSAVE.
    /// </summary>
    const int nSave1 = 0;
    const int nSave2 = 1;
    const int nSave3 = 2;
    /// <summary>
    /// Tutorial flag values; sOff is also the default for any flag never written.
    /// </summary>
    public const string sOn = "On";
    public const string sOff = "Off";
    /// <summary>
    /// Slot status values; a slot never saved reads as Empty.
    /// </summary>
    const string sStatusEmpty = "Empty";
    const string sStatusSaved = "Saved";

    public String sItemTut = sOff;
    public String sEvolveTut = sOff;
    public String sMoveTut = sOff;
    public string sShootTut = sOff;
    private string sSlotStatus;
    public int Cells;
    public int TierIgnoringEvo;
    public int MaxTier;
    public int MaxCells;
    public int Tier;
    public int ProgressionPathIndex;
    public PlayerProgressionPath MyPath;
    /// <summary>
    /// Tiers reached but not yet spent on a choice, oldest first.
    /// </summary>
    public List<int> EvolutionTiersQueue;
    /// <summary>
    /// Choices made, oldest first; PlayerEvolver undoes them from the end.
    /// </summary>
    public List<PlayerProgressionPathChoice> ChoiceHistory;
    public int Speed;
    public int Attack;
    public int Defense;
    public int nDistanceTraveled;
    public int nMinionsCollected;
    public int nItemsCollected;
    /// <summary>
    /// Each owned consumable is one entry, so several copies appear as repeated entries.
    /// </summary>
    public List<ConsumableDefaults> ConsumableList = new List<ConsumableDefaults>();
    public int nLevel;
    public int nEpisode;
    public int nBossIndex;
    /// <summary>
    /// Private: instances are created only by LoadData.
    /// </summary>
    private PlayerGameData (int gameID)
    {
        nGameID = gameID;
    }

    /// <summary>
    /// Writes every field for this slot and makes it the slot that Load() with no argument opens
    /// next.
    /// </summary>
    public void SaveMe()
    {
        PlayerPrefs.SetInt(CELLS_PP + nGameID, Cells);
        PlayerPrefs.SetInt(TIER_IGNORING_EVO + nGameID, TierIgnoringEvo);
        PlayerPrefs.SetInt(MAX_TIER + nGameID, MaxTier);
        PlayerPrefs.SetInt(MAX_CELLS + nGameID, MaxCells);
        PlayerPrefs.SetInt( TIER_PP + nGameID, Tier );
        PlayerPrefs.SetInt( PATH_INDEX_PP + nGameID, ProgressionPathIndex );
        // Copied into an ArrayList, the collection type handed to MiniJSON here.
        string encodedEvolvesToDo = MiniJSON.JsonEncode( new System.Collections.ArrayList( EvolutionTiersQueue ) );
        PlayerPrefs.SetString( EVOLVE_QUEUE_PP + nGameID, encodedEvolvesToDo );
        string encodedAbilities = JsonEncodePlayerProgressionPathChoiceListAbilities( ChoiceHistory );
        PlayerPrefs.SetString( ABILITY_HISTORY_PP + nGameID, encodedAbilities );
        PlayerPrefs.SetInt( SPEED_PP + nGameID, Speed );
        PlayerPrefs.SetInt( ATTACK_PP + nGameID, Attack );
        PlayerPrefs.SetInt( DEFENSE_PP + nGameID, Defense );
        PlayerPrefs.SetString( SLOTSTATUS + nGameID, sStatusSaved );
        // Not slot-suffixed: a single shared key naming the slot saved last.
        PlayerPrefs.SetInt( CURRENTSAVE, nGameID );
        PlayerPrefs.SetInt( HIGH_SCORE_DISTANCE + nGameID, nDistanceTraveled );
        PlayerPrefs.SetInt( HIGH_SCORE_MINION + nGameID, nMinionsCollected );
        PlayerPrefs.SetInt( HIGH_SCORE_ITEM + nGameID, nItemsCollected );
        PlayerPrefs.SetInt( GAME_LEVEL + nGameID, nLevel );
        PlayerPrefs.SetInt( GAME_EPISODE + nGameID, nEpisode );
        PlayerPrefs.SetInt( GAME_BOSS_INDEX + nGameID, nBossIndex );
        // Counts use the exact runtime type, so an instance of a derived type is not counted under
        // its base type.
        PlayerPrefs.SetInt( CONSUMABLE_CATALYZER + nGameID, ConsumableList.FindAll( x => x.GetType() == typeof( CatalyzerConsumableDefaults ) ).Count );
        PlayerPrefs.SetInt( CONSUMABLE_CHEMO + nGameID, ConsumableList.FindAll( x => x.GetType() == typeof( ChemoConsumableDefaults ) ).Count );
        PlayerPrefs.SetInt( CONSUMABLE_REGENERATOR + nGameID, ConsumableList.FindAll( x => x.GetType() == typeof( RegeneratorConsumableDefaults ) ).Count );
        PlayerPrefs.SetInt( CONSUMABLE_MITOSIS + nGameID, ConsumableList.FindAll( x => x.GetType() == typeof( MitosisConsumableDefaults ) ).Count );
        PlayerPrefs.SetInt( CONSUMABLE_AUTOEVO + nGameID, ConsumableList.FindAll( x => x.GetType() == typeof( AutoEvoConsumableDefaults ) ).Count );
        PlayerPrefs.SetInt( CONSUMABLE_CHEMOTAXIS + nGameID, ConsumableList.FindAll( x => x.GetType() == typeof( ChemotaxisConsumableDefaults ) ).Count );
        PlayerPrefs.SetInt( CONSUMABLE_DEVOLUTION + nGameID, ConsumableList.FindAll( x => x.GetType() == typeof( DevolutionConsumableDefaults ) ).Count );
    }
    /// <summary>
    /// Resets a slot to a fresh game: counters go to zero, level, episode and boss index to 1,
    /// tutorials to off and status to Empty, and the slot's mission records are deleted.
    /// CURRENTSAVE is left unchanged.
    /// </summary>
    private static void EraseData(int nNum)
    {
        string sNum = nNum.ToString();
        PlayerPrefs.SetInt(CELLS_PP + sNum, 0);
        PlayerPrefs.SetInt(TIER_IGNORING_EVO + sNum, 0);
        PlayerPrefs.SetInt(MAX_TIER + sNum, 0);
        PlayerPrefs.SetInt(MAX_CELLS + sNum, 0);
        PlayerPrefs.SetInt(TIER_PP + sNum, 0);
        PlayerPrefs.SetInt(PATH_INDEX_PP + sNum, 0);
        PlayerPrefs.SetString(EVOLVE_QUEUE_PP + sNum, string.Empty);
        PlayerPrefs.SetString(ABILITY_HISTORY_PP + sNum, string.Empty);
        PlayerPrefs.SetInt(SPEED_PP + sNum, 0);
        PlayerPrefs.SetInt(ATTACK_PP + sNum, 0);
        PlayerPrefs.SetInt(DEFENSE_PP + sNum, 0);
        PlayerPrefs.SetString(SLOTSTATUS + sNum, sStatusEmpty);
        PlayerPrefs.SetInt(HIGH_SCORE_DISTANCE + sNum, 0);
        PlayerPrefs.SetInt(HIGH_SCORE_MINION + sNum, 0);
        PlayerPrefs.SetInt(HIGH_SCORE_ITEM + sNum, 0);
        // Level, episode and boss index restart at 1, matching the defaults LoadData uses.
        PlayerPrefs.SetInt(GAME_LEVEL + sNum, 1);
        PlayerPrefs.SetInt(GAME_EPISODE + sNum, 1);
        PlayerPrefs.SetInt(GAME_BOSS_INDEX + sNum, 1);
        PlayerPrefs.SetInt(CONSUMABLE_CATALYZER + sNum, 0);
        PlayerPrefs.SetInt(CONSUMABLE_CHEMO + sNum, 0);
        PlayerPrefs.SetInt(CONSUMABLE_REGENERATOR + sNum, 0);
        PlayerPrefs.SetInt(CONSUMABLE_MITOSIS + sNum, 0);
        PlayerPrefs.SetInt(CONSUMABLE_AUTOEVO + sNum, 0);
        PlayerPrefs.SetInt(CONSUMABLE_CHEMOTAXIS + sNum, 0);
        PlayerPrefs.SetInt(CONSUMABLE_DEVOLUTION + sNum, 0);
        MissionManager.Instance.PlayerDeleteDied(nNum);
        MissionManager.Instance.PlayerDeleteUsedItem(nNum);
        PlayerPrefs.SetString(SHOOTTUT + sNum, sOff);
        PlayerPrefs.SetString(MOVETUT + sNum, sOff);
        PlayerPrefs.SetString(EVOLVETUT + sNum, sOff);
        PlayerPrefs.SetString( ITEMTUT + sNum, sOff );
    }

    public void EraseData()
    {
        EraseData(nGameID);
    }

    public static PlayerGameData Load()
    {
        int nNum = GetLastPlayedSave();
        return LoadData(nNum);
    }

    public static PlayerGameData Load(eSaveSlot eSpecificSlot)
    {
        int nNum = GetSaveSlotNumber(eSpecificSlot);
        return LoadData(nNum);
    }

    /// <summary>
    /// Clearing the PlayerEvolver instance first makes its next Instance call bind to the player
    /// that uses this data.
    /// </summary>
    private static PlayerGameData LoadData( int gameID )
    {
        PlayerEvolver.ClearInstance();
        PlayerGameData pgData = new PlayerGameData( gameID );
        pgData.Cells = PlayerPrefs.GetInt( CELLS_PP + gameID, 0 );
        pgData.TierIgnoringEvo = PlayerPrefs.GetInt( TIER_IGNORING_EVO + gameID, 0 );
        pgData.MaxTier = PlayerPrefs.GetInt( MAX_TIER + gameID, 0 );
        pgData.MaxCells = PlayerPrefs.GetInt( MAX_CELLS + gameID, 0 );
        pgData.Tier = PlayerPrefs.GetInt( TIER_PP + gameID, 0 );
        pgData.ProgressionPathIndex = PlayerPrefs.GetInt( PATH_INDEX_PP + gameID, 0 );
        // The stored index picks the path from the global defaults array; a missing key gives
        // index 0.
        pgData.MyPath = GlobalManager.GetDefaults().playerProgressionPaths[ pgData.ProgressionPathIndex ];
        ArrayList data = (ArrayList)MiniJSON.JsonDecode( PlayerPrefs.GetString( EVOLVE_QUEUE_PP + gameID, string.Empty ) );
        // A null decode result leaves an empty queue.
        pgData.EvolutionTiersQueue = ( data == null) ? new List<int>() : ArrayListToIntList( data );
        string abilities = PlayerPrefs.GetString( ABILITY_HISTORY_PP + gameID, string.Empty );
        // The choice history handles a null decode the same way and yields an empty list.
        pgData.ChoiceHistory = JsonDecodePlayerProgressionPathChoiceList( abilities );
        pgData.Speed = PlayerPrefs.GetInt( SPEED_PP + gameID, 0 );
        pgData.Attack = PlayerPrefs.GetInt( ATTACK_PP + gameID, 0 );
        pgData.Defense = PlayerPrefs.GetInt( DEFENSE_PP + gameID, 0 );
        pgData.nDistanceTraveled = PlayerPrefs.GetInt( HIGH_SCORE_DISTANCE + gameID, 0 );
        pgData.nItemsCollected = PlayerPrefs.GetInt( HIGH_SCORE_ITEM + gameID, 0 );
        pgData.nMinionsCollected = PlayerPrefs.GetInt( HIGH_SCORE_MINION + gameID, 0 );
        // Defaults of 1 match what EraseData writes.
        pgData.nLevel = PlayerPrefs.GetInt( GAME_LEVEL + gameID, 1 );
        pgData.nEpisode = PlayerPrefs.GetInt( GAME_EPISODE + gameID, 1 );
        pgData.nBossIndex = PlayerPrefs.GetInt( GAME_BOSS_INDEX + gameID, 1 );
        pgData.ConsumableList = LoadConsumableList( gameID );
        pgData.sShootTut = PlayerPrefs.GetString( SHOOTTUT + gameID, sOff );
        pgData.sMoveTut = PlayerPrefs.GetString( MOVETUT + gameID, sOff );
        pgData.sEvolveTut = PlayerPrefs.GetString( EVOLVETUT + gameID, sOff );
        pgData.sItemTut = PlayerPrefs.GetString( ITEMTUT + gameID, sOff );
        return pgData;
    }

    /// <summary>
    /// Writes the flag straight to PlayerPrefs; the matching public field keeps its old value.
    /// </summary>
    public void CompletedTutorial(eTutorial theTut)
    {
        string theTutSaveString = GetTutorialSaveString(theTut);
        PlayerPrefs.SetString(theTutSaveString, sOn);
    }

    /// <summary>
    /// Reads PlayerPrefs rather than the loaded fields, so it reflects CompletedTutorial at once.
    /// </summary>
    public string GetTutorialStatus(eTutorial theTut)
    {
        string theTutSaveString = GetTutorialSaveString(theTut);
        return PlayerPrefs.GetString(theTutSaveString, sOff);
    }

    private string GetTutorialSaveString(eTutorial theTut)
    {
        string theTutSaveString = string.Empty;
        switch(theTut)
        {
            case eTutorial.Evolve:
                theTutSaveString = EVOLVETUT + nGameID;
                break;
            case eTutorial.Item:
                theTutSaveString = ITEMTUT + nGameID;
                break;
            case eTutorial.Move:
                theTutSaveString = MOVETUT + nGameID;
                break;
            case eTutorial.Shoot:
                theTutSaveString = SHOOTTUT + nGameID;
                break;
        }
        return theTutSaveString;
    }

    /// <summary>
    /// Rebuilds the list grouped by type, with one fresh defaults object per stored count; a stored
    /// chemo count of 3 yields three Chemo defaults entries. Order across types follows these
    /// loops, not the order of acquisition.
    /// </summary>
    private static List<ConsumableDefaults> LoadConsumableList( int gameID )
    {
        List<ConsumableDefaults> cList = new List<ConsumableDefaults>();
        // The loop bound reads PlayerPrefs again on every pass.
        for( int x = 0; x < PlayerPrefs.GetInt( CONSUMABLE_CATALYZER + gameID, 0 ); x++ )
        {
            cList.Add( Catalyzer.GetConsumableDefaults() );
        }
        for( int x = 0; x < PlayerPrefs.GetInt( CONSUMABLE_CHEMO + gameID, 0 ); x++ )
        {
            cList.Add( Chemo.GetConsumableDefaults() );
        }
        for( int x = 0; x < PlayerPrefs.GetInt( CONSUMABLE_REGENERATOR + gameID, 0 ); x++ )
        {
            cList.Add( Regenerator.GetConsumableDefaults() );
        }
        for( int x = 0; x < PlayerPrefs.GetInt( CONSUMABLE_MITOSIS + gameID, 0 ); x++ )
        {
            cList.Add( Mitosis.GetConsumableDefaults() );
        }
        for( int x = 0; x < PlayerPrefs.GetInt( CONSUMABLE_AUTOEVO + gameID, 0 ); x++ )
        {
            cList.Add( AutoEvo.GetConsumableDefaults() );
        }
        for( int x = 0; x < PlayerPrefs.GetInt( CONSUMABLE_CHEMOTAXIS + gameID, 0 ); x++ )
        {
            cList.Add( Chemotaxis.GetConsumableDefaults() );
        }
        for( int x = 0; x < PlayerPrefs.GetInt( CONSUMABLE_DEVOLUTION + gameID, 0 ); x++ )
        {
            cList.Add( Devolution.GetConsumableDefaults() );
        }
        return cList;
    }

    /// <summary>
    /// Stores only each choice's code string, as a JSON array such as ["ATK","SPD"].
    /// </summary>
    public static string JsonEncodePlayerProgressionPathChoiceListAbilities( List<PlayerProgressionPathChoice> list )
    {
        List<string> abilities = new List<string>();

        foreach( PlayerProgressionPathChoice ppathChoice in list )
        {
            abilities.Add( ppathChoice.Choice );
        }
        return MiniJSON.JsonEncode( new System.Collections.ArrayList( abilities ) );
    }

    /// <summary>
    /// Inverse of the encoder; each element is cast to string, and a null decode gives an empty
    /// list.
    /// </summary>
    public static List<PlayerProgressionPathChoice> JsonDecodePlayerProgressionPathChoiceList( string encodedAbilities )
    {
        List<PlayerProgressionPathChoice> outputList = new List<PlayerProgressionPathChoice>();
        ArrayList list = (ArrayList)MiniJSON.JsonDecode( encodedAbilities );
        if( list != null )
        {
            for( int x = 0; x < list.Count; x++ )
            {
                PlayerProgressionPathChoice newPath = new PlayerProgressionPathChoice( (string)list[ x ] );
                outputList.Add( newPath );
            }
        }
        return outputList;
    }

    /// <summary>
    /// Convert.ToInt32 accepts whichever numeric type the decoder produced for each element.
    /// </summary>
    public static List<int> ArrayListToIntList( ArrayList list )
    {
        List<int> outputList = new List<int>();
        foreach( object obj in list )
        {
            outputList.Add( Convert.ToInt32( obj ) );
        }
        return outputList;
    }

    /// <summary>
    /// None falls back to slot One's status; any slot not yet written reads as Empty.
    /// </summary>
    public static string GetSlotStatus(eSaveSlot theSlot)
    {
        switch (theSlot)
        {
            case eSaveSlot.One:
                return PlayerPrefs.GetString(SLOTSTATUS + nSave1, sStatusEmpty);
            case eSaveSlot.Two:
                return PlayerPrefs.GetString(SLOTSTATUS + nSave2, sStatusEmpty);
            case eSaveSlot.Three:
                return PlayerPrefs.GetString(SLOTSTATUS + nSave3, sStatusEmpty);
        }
        return PlayerPrefs.GetString(SLOTSTATUS + nSave1, sStatusEmpty);
    }

    /// <summary>
    /// None maps to slot One's number, 0.
    /// </summary>
    public static int GetSaveSlotNumber(eSaveSlot eSlot)
    {
        switch (eSlot)
        {
            case eSaveSlot.One:
                return nSave1;
            case eSaveSlot.Two:
                return nSave2;
            case eSaveSlot.Three:
                return nSave3;
        }
        return nSave1;
    }

    /// <summary>
    /// Erases the given slot; None erases nothing. The returned number is slot One's in every case.
    /// </summary>
    public static int DeleteSelectedSlot(eSaveSlot theSlot)
    {
        switch (theSlot)
        {
            case eSaveSlot.One:
                EraseData(nSave1);
                break;
            case eSaveSlot.Two:
                EraseData(nSave2);
                break;
            case eSaveSlot.Three:
                EraseData(nSave3);
                break;
        }
        return nSave1;
    }

	/// <summary>
	/// Defaults to slot One when nothing has been saved yet.
	/// </summary>
	private static int GetLastPlayedSave()
	{
		return PlayerPrefs.GetInt(CURRENTSAVE, nSave1);
	}

	/// <summary>
	/// Maps the slot number back to its enum; any other number gives None.
	/// </summary>
	public eSaveSlot GetCurrentGameProfile()
	{
		switch(nGameID)
		{
			case nSave1:
				return eSaveSlot.One;
			case nSave2:
				return eSaveSlot.Two;
			case nSave3:
				return eSaveSlot.Three;
		}
		return eSaveSlot.None;
	}

    /// <summary>
    /// Updates the field and its stored key at once, without the rest of SaveMe.
    /// </summary>
    public void SaveProgressionPathChoice(int nPathIndex)
    {
        ProgressionPathIndex = nPathIndex;
        PlayerPrefs.SetInt(PATH_INDEX_PP + nGameID, nPathIndex);
    }
}
