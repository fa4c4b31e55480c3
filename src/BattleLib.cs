using System.Collections.Generic;

// The entities of the stage in play, by ObjId.
public class BattleLib
{
    public static BattleLib Instance { get; } = new BattleLib();

    long m_LastObjId;
    Dictionary<long, Entity> m_EntityMap = new Dictionary<long, Entity>();

    // Releases the last stage's entities to the pool.
    public void Init()
    {
        foreach (Entity entity in m_EntityMap.Values)
        {
            if (entity != null)
                entity.Release();
        }
        m_EntityMap.Clear();
    }

    public void AddEntity(Entity entity)
    {
        entity.ObjId = ++m_LastObjId;
        m_EntityMap.Add(entity.ObjId, entity);
    }

    // null for an id that is not in play.
    public Entity GetEntity(long objId)
    {
        Entity entity;
        m_EntityMap.TryGetValue(objId, out entity);
        return entity;
    }

    // The stage is over when no unit can still move: every animal is home.
    public bool CheckGameEnd()
    {
        foreach (Entity entity in m_EntityMap.Values)
        {
            Unit unit = entity as Unit;
            if (unit != null && unit.CheckMoveEnable())
                return false;
        }
        return true;
    }
}
