/*
 * Tracks tier progress and ability choices for one Player through a single shared instance whose
 * state all lives in the player's Data. Reaching a tier queues it and alerts the GUI; each Evolve
 * call consumes the oldest queued tier, records an ATK, SPD or DEF choice and raises that stat by
 * one, saving once the queue is empty. Undoing works in reverse: pending queued tiers go first,
 * then past choices together with their stat and a tier.
 */
using UnityEngine;
using System.Collections.Generic;

//To manage the progress of the player achieving new tiers and selecting new progression paths
public class PlayerEvolver
{
    public enum eChoice { ATK, SPD, DEF };
    private const int ABILITY_STEP = 1;
    private Player thePlayer;
    private static PlayerEvolver theInstance;

    private PlayerEvolver( Player thePlayer )
    {
        this.thePlayer = thePlayer;
    }

    /// <summary>
    /// The argument is used only when no instance exists; later calls return the instance bound to
    /// the first player until ClearInstance runs, which PlayerGameData does on each load.
    /// </summary>
    public static PlayerEvolver Instance( Player thePlayer )
    {
        if( theInstance == null )
        {
            theInstance = new PlayerEvolver( thePlayer );
        }
        return theInstance;
    }

    public static void ClearInstance()
    {
        theInstance = null;
    }

    private void AddEvolutionLevel( int newTier )
    {
        thePlayer.Data.EvolutionTiersQueue.Add( newTier );
    }

    /// <summary>
    /// Removes the newest pending tier if there is one; otherwise rolls back the newest recorded
    /// choice by lowering its stat and Tier. With neither, nothing changes.
    /// </summary>
    private void EraseLastEvolutionChoice()
    {
        if( thePlayer.Data.EvolutionTiersQueue.Count > 0 )
        {
            thePlayer.Data.EvolutionTiersQueue.RemoveAt( thePlayer.Data.EvolutionTiersQueue.Count - 1 );
        }
        else if( thePlayer.Data.ChoiceHistory.Count > 0 )
        {
            PlayerProgressionPathChoice lastChoice = thePlayer.Data.ChoiceHistory[ thePlayer.Data.ChoiceHistory.Count - 1 ];
            UpdateAbilities( lastChoice, false );
            thePlayer.Data.ChoiceHistory.Remove( lastChoice );
            thePlayer.Data.Tier--;
        }
    }

    /// <summary>
    /// Clears the path, undoes up to TierIgnoringEvo steps, then queues tiers 1 through that value
    /// again so each awaits a fresh choice. For example, with TierIgnoringEvo 3, one pending tier
    /// and two choices, the pending tier and both choices are erased, then tiers 1, 2 and 3 are
    /// queued.
    /// </summary>
    public void ResetProgressionPath()
    {
        thePlayer.UpdateProgressionPath( PlayerProgressionPath.PlayerProgressionPathType.NoSpecial );
        // Copied first because ReachNewEvolutionTier rewrites TierIgnoringEvo during the second
        // loop.
        int tempTier = thePlayer.Data.TierIgnoringEvo;
        for( int x = 1; x <= tempTier; x++ )
        {
            EraseLastEvolutionChoice();
        }
        for( int x = 1; x <= tempTier; x++ )
        {
            ReachNewEvolutionTier( x );
        }
    }

    /// <summary>
    /// Sets both tier values to newTier, so a call with a lower tier lowers them; each call adds
    /// one pending choice.
    /// </summary>
    public void ReachNewEvolutionTier( int newTier )
    {
        thePlayer.Data.MaxTier = newTier;
        thePlayer.Data.TierIgnoringEvo = newTier;
        AddEvolutionLevel( newTier );

        // At the top tier no GUI prompt is raised, though the tier is still queued.
        if (thePlayer.Data.Tier < Player.nPlayerMaxTier)
        {
            GuiListener.Instance.PlayerEvolved(thePlayer, newTier);
        }
    }


    public void Evolve( eChoice pathDirection )
    {
        // Tier is refreshed from the cell count before anything else, even when no choice is
        // pending.
        thePlayer.Data.Tier = Player.GetCurrentCellTier( thePlayer.Data.Cells );//Evolve after acquiring a new tier and selecting a progression path
        if( thePlayer.Data.EvolutionTiersQueue.Count > 0 )
        {
            switch( pathDirection )
            {
                case eChoice.ATK:
                    PlayerProgressionPathChoice mPathChoice1 = new PlayerProgressionPathChoice( "ATK" );
                    thePlayer.Data.ChoiceHistory.Add( mPathChoice1 );
                    UpdateAbilities( mPathChoice1, true );
                    break;
                case eChoice.DEF:
                    PlayerProgressionPathChoice mPathChoice2 = new PlayerProgressionPathChoice( "DEF" );
                    thePlayer.Data.ChoiceHistory.Add( mPathChoice2 );
                    UpdateAbilities( mPathChoice2, true );
                    break;
                case eChoice.SPD:
                    PlayerProgressionPathChoice mPathChoice3 = new PlayerProgressionPathChoice( "SPD" );
                    thePlayer.Data.ChoiceHistory.Add( mPathChoice3 );
                    UpdateAbilities( mPathChoice3, true );
                    break;
            }

            // The oldest pending tier is consumed, first in, first out.
            thePlayer.Data.EvolutionTiersQueue.RemoveAt( 0 );
            // Saving waits until every pending choice has been made.
            if( thePlayer.Data.EvolutionTiersQueue.Count == 0 )
            {
                thePlayer.Data.SaveMe();
            }
        }
        else
        {
            // With nothing pending, the choice is dropped and the queue is replaced by a new empty
            // list.
            thePlayer.Data.EvolutionTiersQueue = new List<int>();
        }
    }

    public void UpdateAbilities( PlayerProgressionPathChoice choice, bool upgrade )
    {
        ChangeAbility( choice.Choice, upgrade );
    }

    /// <summary>
    /// Lowers TierIgnoringEvo to newTier but undoes only one step.
    /// </summary>
    public void Devolve( int newTier )
    {
        thePlayer.Data.TierIgnoringEvo = newTier;
        EraseLastEvolutionChoice();
    }

    public void InstantEvolveToNextTier()
    {
        // Awards exactly the cells still missing for the next tier's threshold; with a threshold
        // of 100 and 70 cells held, 30 are awarded.
        int nextTier = Player.GetCurrentCellTier( thePlayer.Data.Cells ) + 1;
        int cellsGoal = Player.GetCellsThresholdForTier( nextTier );
        Debug.Log( "nexttier/cellsgoal/curcells: " + nextTier + " " + cellsGoal + " " + thePlayer.Data.Cells );
        thePlayer.AwardCells( cellsGoal - thePlayer.Data.Cells );
    }

    public int GetPlayersCurrentAttackLevel()
    {
        return thePlayer.Data.Attack;
    }

    public int GetPlayersCurrentDefenseLevel()
    {
        return thePlayer.Data.Defense;
    }

    public int GetPlayersCurrentSpeedLevel()
    {
        return thePlayer.Data.Speed;
    }

    public PlayerProgressionPath GetPlayersCurrentPath()
    {
        return thePlayer.Data.MyPath;
    }

    /// <summary>
    /// Evolve points are the count of pending, unchosen tiers.
    /// </summary>
    public int GetCurrentEvolvePoints()
    {
        return thePlayer.Data.EvolutionTiersQueue.Count;
    }

    /// <summary>
    /// Codes must match those Evolve stores; any other string changes nothing.
    /// </summary>
    private void ChangeAbility( string ability, bool upgrade )
    {
        switch( ability )
        {
            case "SPD": UpdateSpeed( upgrade ); break;
            case "ATK": UpdateAttack( upgrade ); break;
            case "DEF": UpdateDefense( upgrade ); break;
            default: break;
        }
    }

    /// <summary>
    /// Speed, attack and defence each move by one per call, with no bound in either direction.
    /// </summary>
    private void UpdateSpeed( bool upgrade )
    {
        if( upgrade )
        {
            thePlayer.Data.Speed++;
        }
        else
        {
            thePlayer.Data.Speed--;
        }
    }

    private void UpdateAttack( bool upgrade )
    {
        if( upgrade )
        {
            thePlayer.Data.Attack++;
        }
        else
        {
            thePlayer.Data.Attack--;
        }
    }

    private void UpdateDefense( bool upgrade )
    {
        if( upgrade )
        {
            thePlayer.Data.Defense++;
        }
        else
        {
            thePlayer.Data.Defense--;
        }
    }
}
