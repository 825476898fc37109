/*
 * Makes collectible cell objects from a shared prefab. Once attracted, a cell slides toward the
 * player with growing speed, awards its cells and is destroyed. GenerateNewCell creates instances,
 * Attract starts the pull, and MoveCloser ends in AwardCells and Die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cell : MonoBehaviour 
{
	public Player MyPlayer;
	public GameObject MyMesh;
	public CellDefaults Info;
    public int nCellsToAward = 2;

    private const string CellPrefabPath = "Prefabs/Cells/Cell";
    private bool IsSeeking;

    /// <summary>
    /// Loaded on the first GenerateNewCell call and reused by every later one.
    /// </summary>
    private static GameObject baseRef;
    private float intensity = 2f;

    private WaitForSeconds WfS = new WaitForSeconds(.02f);

	private void Awake()
	{
		MyPlayer = GameManager.GetPlayer();
		Info = GetDefaults();
	}

    public void AddForce(Vector3 force)
    {
        rigidbody.velocity = force;
    }

    public void Attract()
    {
        // The flag stops a second Attract from starting another pull, which would award the cells
        // twice.
        if (!IsSeeking)
        {
            IsSeeking = true;
            StartCoroutine(MoveCloser());
        }
    }

    private IEnumerator MoveCloser()
    {
        float t = 0;
        Vector3 startPos = transform.position;
        Transform thePlayer = GameManager.FindMe().MyPlayer.transform;

        while (t < 1)
        {
            // Speed grows each step: intensity 2 with a multiplier of 1.1 becomes 2.2, so a 0.02 s
            // frame adds 0.044 to t. The target is re-read each step, so the cell follows a moving
            // player.
            intensity *= Info.AccelerationMultiplierPerFrame;
            transform.position = Vector3.Lerp(startPos, thePlayer.position, t);
            t += Time.deltaTime * intensity;
            yield return WfS;
        }

        thePlayer.GetComponent<Player>().AwardCells(nCellsToAward);

        IsSeeking = false;
        Die();
    }

    public void Show(bool show)
    {
        MyMesh.SetActiveRecursively(show);
        gameObject.collider.enabled = show;
    }

    public void Die()
    {
        Object.Destroy(gameObject, .1f);   
    }

    public static CellDefaults GetDefaults()
    {
        return (CellDefaults)GlobalManager.GetDefaults().cellDefaults.Clone();
    }

    public static Cell GenerateNewCell()
    {
        if (baseRef == null)
        {
            baseRef = (GameObject)Resources.Load(CellPrefabPath);
        }

        Cell cell = ((GameObject)Instantiate(baseRef)).GetComponent<Cell>();

        return cell;
    }
}
