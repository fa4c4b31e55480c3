using UnityEngine;

// One cell of a board. It keeps the unit standing on it and the last unit that left a footprint
// on it (ids from BattleLib; -1 for none), the kind of that footprint (SetGridType) and the kind
// of the house on it (GoalGridType). footPrint shows the footprint: footPrintSprites[kind - 1]
// for an animal's kind, hidden otherwise.
public class Grid : MonoBehaviour
{
    public int X;
    public int Y;
    public bool Common;

    public SpriteRenderer footPrint;
    public Sprite[] footPrintSprites;

    long m_ChildUnit = -1;
    long m_ChildFootPrint = -1;
    int m_GridType;
    int m_GoalType;

    public int GridType { get { return m_GridType; } }
    public int GoalType { get { return m_GoalType; } }

    // Empties the cell for a new stage.
    public void Init()
    {
        m_ChildUnit = -1;
        m_ChildFootPrint = -1;
        m_GridType = 0;
        m_GoalType = 0;
        Common = false;
        UpdateGridEffect();
    }

    public void SetChildUnit(long objId)
    {
        m_ChildUnit = objId;
    }

    public long GetChildUnit()
    {
        return m_ChildUnit;
    }

    public void SetChildFootPrint(long objId)
    {
        m_ChildFootPrint = objId;
    }

    public long GetChildFootPrint()
    {
        return m_ChildFootPrint;
    }

    public void SetGridType(int type)
    {
        m_GridType = type;
        UpdateGridEffect();
    }

    public void GoalGridType(int type)
    {
        m_GoalType = type;
    }

    public void UpdateGridEffect()
    {
        if (m_GridType > 0 && m_GridType <= footPrintSprites.Length)
        {
            footPrint.sprite = footPrintSprites[m_GridType - 1];
            footPrint.enabled = true;
        }
        else
        {
            footPrint.enabled = false;
        }
    }
}
