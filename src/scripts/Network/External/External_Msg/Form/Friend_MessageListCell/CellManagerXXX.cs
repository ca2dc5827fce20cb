/*
 * Animates opening and closing one cell's menu among four fixed cells. Start records each cell's
 * world position, and F_MoveCell or F_BackCell choose a cell and a direction. Each frame, Update
 * steps a distance value by a fixed speed, clamps it at -200 or 0, and then stops. The distance is
 * passed to the chosen cell's MenuShow, and every later cell is offset from its recorded position
 * by that distance.
 */
using UnityEngine;
using System.Collections;

public class CellManagerXXX : MonoBehaviour 
{
    private ArrayList CellArr;
    private ArrayList CellPositionArr;
    private bool n_beMoveCell = false;
    private bool n_beMoveOrBack = false;
    private int n_MoveCellIndex;
    private float n_MenuMoveDistanceCount;
    /// <summary>
    /// Lowest value the distance reaches when opening; it is also returned by
    /// F_GetMenuMovePositionY.
    /// </summary>
    private float n_MenuMovePositionY = -200.0f;
    private float n_MenuMoveSpeed = 12.0f;

    public GameObject n_Cell1;
    public GameObject n_Cell2;
    public GameObject n_Cell3;
    public GameObject n_Cell4;

    // Use this for initialization
    void Start()
    {
        CellArr = new ArrayList();
        CellArr.Add(n_Cell1);
        CellArr.Add(n_Cell2);
        CellArr.Add(n_Cell3);
        CellArr.Add(n_Cell4);

        CellPositionArr = new ArrayList();
        // Recorded once. The offsets in Update are always applied to these start positions, so a
        // closed menu returns cells exactly to them.
        CellPositionArr.Add(n_Cell1.GetComponent<Transform>().position);
        CellPositionArr.Add(n_Cell2.GetComponent<Transform>().position);
        CellPositionArr.Add(n_Cell3.GetComponent<Transform>().position);
        CellPositionArr.Add(n_Cell4.GetComponent<Transform>().position);
    }

    // Update is called once per frame
    void Update()
    {
        if (n_beMoveCell)
        {
            // The speed is 12 when opening and -12 when closing, so the distance falls or rises by
            // 12 per frame. Opening from 0 passes -200 on the 17th frame (-204) and is clamped
            // there.
            n_MenuMoveDistanceCount -= n_MenuMoveSpeed;
            if (n_beMoveOrBack)
            {
                if (n_MenuMoveDistanceCount < n_MenuMovePositionY)
                {
                    n_MenuMoveDistanceCount = n_MenuMovePositionY;
					n_beMoveCell = false;
                }
            }
            else
            {
                if (n_MenuMoveDistanceCount > 0)
                {
                    n_MenuMoveDistanceCount = 0;
					n_beMoveCell = false;
                }
            }

            GameObject m_MoveCell = (GameObject)CellArr[n_MoveCellIndex];
            m_MoveCell.GetComponentInChildren<MenuShow>().F_MoveMenuFunction(n_MenuMoveDistanceCount);
            for (int i = n_MoveCellIndex + 1; i < CellArr.Count; i++)
            {
                GameObject m_NextCell = (GameObject)CellArr[i];
                Vector3 m_Position = (Vector3)CellPositionArr[i];
                if (n_beMoveOrBack)
                {
                    // Converts menu units to world units at 2/948 per unit, with 20 added while
                    // opening. At -200 this gives (-180) × 2 / 948 ≈ -0.38.
                    m_NextCell.GetComponent<Transform>().position = new Vector3(m_Position.x, m_Position.y + ((n_MenuMoveDistanceCount + 20) * 2 / 948.0f), m_Position.z);
                }
                else
                {
                    m_NextCell.GetComponent<Transform>().position = new Vector3(m_Position.x, m_Position.y + (n_MenuMoveDistanceCount * 2 / 948.0f), m_Position.z);
                }
            }
        }
    }

    public void F_MoveCell(int nCellIndex)
    {
        n_beMoveCell = true;
        n_beMoveOrBack = true;
        n_MoveCellIndex = nCellIndex;
        n_MenuMoveSpeed = 12.0f;
    }

    public void F_BackCell(int nCellIndex)
    {
        n_beMoveCell = true;
        n_beMoveOrBack = false;
        n_MoveCellIndex = nCellIndex;
        // The negative speed makes the subtraction in Update raise the distance back toward 0.
        n_MenuMoveSpeed = -12.0f;
    }

    public float F_GetMenuMovePositionY()
    {
        return n_MenuMovePositionY;
    }
}
