using UnityEngine;

// Anything placed on a board cell: an animal, a house, an obstacle or a Common tile.
// Type is the kind (an animal and its house share it), Goal marks a house, and Common marks a tile
// that holds no unit. ObjId is given by BattleLib.AddEntity.
public class Entity : MonoBehaviour
{
    public long ObjId;
    public int Type;
    public bool Goal;
    public bool Common;

    public bool move = true;
    public Dir dir;

    public void SetDir(Dir newDir)
    {
        dir = newDir;

        if (dir == Dir.top)
            transform.rotation = Quaternion.Euler(0, 0, 0);
        else if (dir == Dir.bottom)
            transform.rotation = Quaternion.Euler(0, 0, 180);
        else if (dir == Dir.left)
            transform.rotation = Quaternion.Euler(0, 0, 90);
        else if (dir == Dir.right)
            transform.rotation = Quaternion.Euler(0, 0, -90);
    }

    // An entity that does not move is done at once.
    public virtual void MoveEnitity(int x, int y, System.Action callback)
    {
        if (callback != null)
            callback();
    }

    public virtual void GoalEffect()
    {
    }

    // Back to the pool.
    public virtual void Release()
    {
        gameObject.Recycle();
    }
}
