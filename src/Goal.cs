/*
 * Stationary goal tile: it never moves and switches to its reached sprite when a unit arrives.
 */
using UnityEngine;
using uTools;

public class Goal : Unit
{
    [SerializeField] Tweener _tween;

    [SerializeField] Sprite[] _SpriteList;

    private void OnEnable()
    {
        // Resets to the first sprite on each enable; _SpriteList needs at least two entries.
        _defaultSprite.sprite = _SpriteList[0];
    }

    public override void Release()
    {
        gameObject.Recycle();
    }
    public override bool CheckMoveEnable()
    {
        return false;
    }

    /// <summary>
    /// Does nothing, not even invoking the callback.
    /// </summary>
    public override void MoveEnitity(int x, int y, System.Action callback)
    {
    }

    public override void GoalEffect()
    {
        _tween.enabled = true;
        _defaultSprite.sprite = _SpriteList[1];
        SoundManager.PlaySound("HouseIn");

    }


}
