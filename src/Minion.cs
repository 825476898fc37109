/*
 * Base companion minion. Init attaches it to the player, loads its variety's defaults through the
 * overridable SetDefaults, and records mission and save-data progress. Attacks go through a cloned
 * MinionAttack, which calls back into CloneProjectile and into the damage and speed getters; each
 * getter scales the player's own stats. Die freezes the attack and destroys OuterContainer only
 * once. OnDestroy notifies any parent special and removes the minion from the player's list.
 * GenerateRandomMinion only spawns a prefab, so the caller must call Init, BeginMoving and Show.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Minion : Enemy {

    protected GameManager MyManager;
    /// <summary>
    /// Cleared by Die; subclasses check it so their Die cleanup runs only on the first call.
    /// </summary>
    protected bool IsAlive = true;
    public bool bSurvivesRoomExit = true;
    public Player MyPlayer;
    public MinionInfo Info;
    public MinionAttack MyAttack;
    public GameObject BaseProjectile;
    public GameObject AnimationContainer;
    public GameObject OuterContainer;
    public PlayerSpecial ParentSpecial;
    private RoomGenerator theCurrentRoom;
    /// <summary>
    /// Incremented by UpdateRoomCount and compared with the GoodFriend and BestFriend limits.
    /// </summary>
    private int nNumberOfRoomsMinionHasBeenIn;

    //Primary
    public virtual void Init(Player player, bool survivesRoomExit)
    {
        MyPlayer = player;
        MyManager = GameManager.FindMe();
        bSurvivesRoomExit = survivesRoomExit;
        MissionManager.Instance.CheckForConsumbleSpecificItemCount(MissionsItemMinion.eMissions.NotAlone);

        OuterContainer.transform.parent = player.MinionsContainer.transform;
        player.AddMinion(this);
        // Remembers the room the minion joined in; Die compares against it for the Backstabber
        // mission.
        theCurrentRoom = GameManager.GetCurrentRoomEvnt();

        MissionManager.Instance.CheckMinionCollected(MyPlayer.MyMinions);
        // SetDefaults must run before SetMovementSpeed, which reads Info.MovementSpeedMultiplier.
        SetDefaults();
        SetMovementSpeed();

        MyPlayer.Data.nMinionsCollected++;
        MyPlayer.Data.SaveMe();
    }

    protected virtual void SetDefaults()
    {
        // Subclasses override this with their own variety; MyAttack is a clone of the defaults'
        // attack, bound to this minion by Init.
        Info = GlobalManager.GetDefaults().minions.GetDefaultsByMinionType(MinionContainer.MinionVariety.Plain);
        MyAttack = (MinionAttack)Info.MyAttack.Clone();
        MyAttack.Init(this);
    }
    void SetMovementSpeed()
    {
        // Scales every animation state's speed: a multiplier of 1.5 turns a clip at speed 1 into
        // 1.5.
        foreach(AnimationState action in AnimationContainer.animation)
        {
            action.speed *= Info.MovementSpeedMultiplier;
        }
    }
    void OrientContainer()
    {
        OuterContainer.transform.position = MyPlayer.transform.position;
        // A random starting angle around the player, taken from the 0 to 360 degree range.
        float randomAngle = GlobalHelper.GetRandomInRange(0f, 360f);
        OuterContainer.transform.localRotation = Quaternion.Euler(0f, 0f, randomAngle);
    }

    public virtual void Show(bool show)
    {
        OuterContainer.gameObject.SetActiveRecursively(show);
    }
    public virtual void BeginMoving()
    {
        OrientContainer();
    }
    public int ActiveAttackDamage()
    {
        // With 10 active damage and a share of 0.25, the result is 2.5, which the int cast
        // truncates to 2.
        float dmg = MyPlayer.ActiveAttackDamage() * MyPlayer.Special.CompanionSharePercent(Info.PercentOfPlayersActiveAttack);
        return (int)dmg;
    }
    public int PassiveAttackDamage()
    {
        float dmg = MyPlayer.PassiveAttackDamage() * MyPlayer.Special.CompanionSharePercent(Info.PercentOfPlayersPassiveAttack);
        return (int)dmg;
    }
    public float AttackSpeed()
    {
        // Projectile force is the attack's base speed times the player's attack speed times the
        // special's share.
        float attackSpeed = Info.MyAttack.Speed * MyPlayer.AttackSpeed() * MyPlayer.Special.CompanionSharePercent(Info.PercentOfPlayersAttackSpeed);
        return attackSpeed;
    }
    public virtual void Attack(Vector3 attackVector)
    {
        // Die freezes MyAttack, so a dead minion still targeted by its detector fires nothing.
        if (!MyAttack.IsFrozen())
        {
            MyAttack.Attack(attackVector);
        }
    }
    public virtual MinionProjectile CloneProjectile()
    {
        GameObject clonedProjectileGO = (GameObject)Instantiate(BaseProjectile);
        // Parents the projectile to the room's container only when there is a room that has one.
        if (MyManager.GetCurrentRoom() != null && MyManager.GetCurrentRoom().ProjectilesContainer)
        {
            clonedProjectileGO.transform.parent = MyManager.GetCurrentRoom().ProjectilesContainer.transform;
        }
        MinionProjectile cloneProjectileScript = (MinionProjectile)clonedProjectileGO.GetComponent("MinionProjectile");
        cloneProjectileScript.Init(ActiveAttackDamage());
        cloneProjectileScript.transform.position = transform.position;
        return cloneProjectileScript;
    }
    public override void TakeDamage(int damage)
    {
        // Each hit removes one from HitsToDeath whatever the damage value, so HitsToDeath of 3
        // dies on the third hit.
        --Info.HitsToDeath;
        if (Info.HitsToDeath <= 0)
        {
            Die();
        }
        
    }
    public virtual bool PlayerTookDamage(int damage)
    {
        // Base minions return false; NurseMinion returns true while it is regenerating.
        return false;
    }
    public void ExitRoom()
    {
        // Minions made with survivesRoomExit false die when the player leaves the room.
        if (!bSurvivesRoomExit)
        {
            Die();
        }
    }
    public static Minion GenerateRandomMinion()
    {
        float random = GlobalHelper.GetRandomInRange(0, 1f);
        // A special minion is made when the configured chance exceeds a uniform draw, so a chance
        // of 0.2 gives about one special minion in five.
        bool bShouldHaveSpecial = GlobalManager.GetDefaults().generalDefaults.ChanceOfSpecialMinion > random;
        return GenerateRandomMinion(bShouldHaveSpecial);
    }
    public static Minion GenerateRandomMinion(bool hasSpecial)
    {
        List<MinionInfo> MinionInfos;
        // hasSpecial picks from every non-Plain variety, otherwise from Plain ones only; with no
        // matching entries, index 0 is out of range and the lookup throws.
        if (hasSpecial)
            MinionInfos = GlobalManager.GetDefaults().minions.MinionInfos.Where(x => x.variety != MinionContainer.MinionVariety.Plain).ToList();
        else
            MinionInfos = GlobalManager.GetDefaults().minions.MinionInfos.Where(x => x.variety == MinionContainer.MinionVariety.Plain).ToList();
        // The integer overload of Random.Range excludes the maximum, so the index runs from 0 to
        // Count - 1.
        int selectedNumber = UnityEngine.Random.Range(0, MinionInfos.Count);
        MinionInfo selectedInfo = MinionInfos[selectedNumber];
        GameObject minionObjGo = (GameObject)Instantiate(Resources.Load(selectedInfo.sPrefabLocation));
        // The Minion script sits on a child of the prefab root, so it is looked up with
        // GetComponentInChildren.
        Minion minionScript = (Minion)minionObjGo.GetComponentInChildren(typeof(Minion));
        Sound.PlaySound(Sound.eSoundID.eMinionSpawn0, 0.4f);
        return minionScript;
    }

    public override void Die()
    {
        if (IsAlive)
        {
            // Dying in the same room it was gained in counts toward the Backstabber mission.
            if (theCurrentRoom == GameManager.GetCurrentRoomEvnt())
            {
                MissionManager.Instance.GotBackstabber();
            }
            // Freezing the attack and stopping coroutines halts firing during the 0.1 second delay
            // before the container goes.
            MyAttack.Freeze(true);
            StopAllCoroutines();
            Destroy(OuterContainer, 0.1f);
            IsAlive = false;
        }
    }

    void OnDestroy()
    {
        // Only minions created by a special have ParentSpecial set; that special is told when one
        // is destroyed.
        if (ParentSpecial != null)
        {
            Debug.Log("This minion died: " + gameObject.name);
            ParentSpecial.ChildMinionDied();
        }
        MyPlayer.MyMinions.Remove(this);
    }

    public void UpdateRoomCount(bool bIsBossRoom)
    {
        nNumberOfRoomsMinionHasBeenIn++;
        // GoodFriend is checked first, so BestFriend is awarded only in a boss room and only while
        // the count is below the GoodFriend limit.
        if (nNumberOfRoomsMinionHasBeenIn >= MissionManager.Instance.GetItemMinionMission(MissionsItemMinion.eMissions.GoodFriend).GrabLimit)
        {
            MissionManager.Instance.GotGoodFriend();
        }
        else if (bIsBossRoom && nNumberOfRoomsMinionHasBeenIn >= MissionManager.Instance.GetItemMinionMission(MissionsItemMinion.eMissions.BestFriend).GrabLimit)
        {
            MissionManager.Instance.GotBestFriend();
        }
    }
}
