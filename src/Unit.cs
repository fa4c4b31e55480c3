using System.Collections;
using UnityEngine;

// An animal or a house. movePoint is how many cells an animal walks for one tap.
public class Unit : Entity
{
    public int movePoint = 1;

    [SerializeField] protected SpriteRenderer _defaultSprite;

    // True while the unit is not home yet.
    public virtual bool CheckMoveEnable()
    {
        return move;
    }

    // Back to the pool, ready to move again when it is spawned for the next stage.
    public override void Release()
    {
        move = true;
        base.Release();
    }

    public override void GoalEffect()
    {
        ScaleEffect();
    }

    // The sprite swells for a moment.
    public void ScaleEffect()
    {
        StartCoroutine(ScaleEffectCorutine());
    }

    private IEnumerator ScaleEffectCorutine()
    {
        Transform target = _defaultSprite.transform;
        Vector3 scale = target.localScale;

        target.localScale = scale * 1.2f;
        yield return new WaitForSeconds(0.1f);
        target.localScale = scale;
    }
}
