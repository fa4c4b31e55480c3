/*
 * Moves a unit one grid cell at a time for up to movePoint steps, turning counterclockwise
 * whenever the cell ahead is blocked. MoveEnitity starts CheckMoveCorutine, which calls
 * CheckEnableMove to settle a facing and then MovePos for each step. It waits on a flag that
 * MoveEnd's callback sets, so steps run strictly in order. Each step moves in a fast 0.15 s tween.
 * Cells of the shared GameManager grid record occupancy, this unit's footprint and its Type, and
 * later moves of any unit read them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DogUnit : Unit
{
    public override void MoveEnitity(int x, int y, System.Action callback)
    {
        // ScaleEffect plays once per call, not per step; the callback passed in fires only after
        // the last step.
        ScaleEffect();
        StartCoroutine(CheckMoveCorutine(x, y, callback));
    }

    private IEnumerator CheckMoveCorutine(int x, int y, System.Action callback)
    {
        // Position carried between steps; MovePos updates these two through ref before its
        // coroutine starts.
        int moveX = x;
        int moveY = y;

        // movePoint bounds the attempts, not the cells moved: a step with every side blocked moves
        // nothing but still uses up an iteration.
        for (int i = 0; i < movePoint; i++)
        {
            if (CheckEnableMove(moveX, moveY))
            {
                bool moveComplete = false;
                MovePos(ref moveX, ref moveY, () =>
                {
                    moveComplete = true;
                });

                // Waits for the lambda that MoveEnd calls at its end, so the next check sees the
                // cell this step just claimed.
                yield return new WaitUntil(() => moveComplete == true);
            }
        }


        if (callback != null)
            callback();
    }

    private bool CheckEnableMove(int x, int y)
    {
        // A unit that reached a goal has move cleared by MoveEnd, which ends all later steps here.
        if (!move)
            return false;

        if (Goal == true)
            return false;

        
        var checkDir = (int)dir;
        var beforeDir = (checkDir + 1) % 4;
        // Four tries cover every facing: each RotateEntity call either keeps dir because the cell
        // ahead is open or asks SetDir for the next direction counterclockwise (top, left, bottom,
        // right) and returns false.
        for (int i = 0; i < 4; i++)
        {
            checkDir = (checkDir + 1) % 4;

            if (RotateEntity(x, y))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Checks the neighbour in dir against the grid bounds and the footprint rule. For example,
    /// facing right at x = gridWidth - 1, it is off the grid, so SetDir(Dir.top) is called and
    /// false is returned.
    /// </summary>
    private bool RotateEntity(int x, int y)
    {
        if (dir == Dir.top)
        {
            if (y < GameManager.s_Instance.gridHeight - 1)
            {
                var footprintUnitIndex = GameManager.s_Instance.GetCurrentGrid(x, y + 1).GetChildFootPrint();
                var footprintUnitEntity = BattleLib.Instance.GetEntity(footprintUnitIndex);
                // Open if the footprint is empty (0 or less), this unit's own, or from a same-Type
                // entity. Thanks to the || order, Type is read only for a foreign positive index.
                if (footprintUnitIndex <= 0 || footprintUnitIndex == ObjId || footprintUnitEntity.Type == Type)
                {
                    return true;
                }
            }

            SetDir(Dir.left);
        }
        else if (dir == Dir.left)
        {
            if (x > 0)
            {
                var footprintUnitIndex = GameManager.s_Instance.GetCurrentGrid(x - 1, y).GetChildFootPrint();
                var footprintUnitEntity = BattleLib.Instance.GetEntity(footprintUnitIndex);
                if (footprintUnitIndex <= 0 || footprintUnitIndex == ObjId || footprintUnitEntity.Type == Type)
                {
                    return true;
                }
            }
            SetDir(Dir.bottom);
        }
        else if (dir == Dir.bottom)
        {
            if (y > 0)
            {
                var footprintUnitIndex = GameManager.s_Instance.GetCurrentGrid(x, y - 1).GetChildFootPrint();
                var footprintUnitEntity = BattleLib.Instance.GetEntity(footprintUnitIndex);
                if (footprintUnitIndex <= 0 || footprintUnitIndex == ObjId || footprintUnitEntity.Type == Type)
                {
                    return true;
                }
            }

            SetDir(Dir.right);
        }
        else if (dir == Dir.right)
        {
            if (x < GameManager.s_Instance.gridWidth - 1)
            {
                var footprintUnitIndex = GameManager.s_Instance.GetCurrentGrid(x + 1, y).GetChildFootPrint();
                var footprintUnitEntity = BattleLib.Instance.GetEntity(footprintUnitIndex);
                if (footprintUnitIndex <= 0 || footprintUnitIndex == ObjId || footprintUnitEntity.Type == Type)
                {
                    return true;
                }
            }

            SetDir(Dir.top);
        }


        return false;
    }

    /// <summary>
    /// Releases the child unit of the cell being left, then moves one cell in dir and returns the
    /// new coordinates by ref before the tween starts.
    /// </summary>
    private void MovePos(ref int x, ref int y, System.Action callback)
    {
        GameManager.s_Instance.GetCurrentGrid(x, y).SetChildUnit(-1);

        if (dir == Dir.top)
        {
            y = y + 1;
        }
        else if (dir == Dir.left)
        {
            x = x - 1;
        }
        else if (dir == Dir.bottom)
        {
            y = y - 1;
        }
        else if (dir == Dir.right)
        {
            x = x + 1;
        }

        base.StartCoroutine(MoveEnd(x, y, callback));
    }

    private IEnumerator MoveEnd(int x, int y, System.Action callback)
    {
        // Half the cat's 0.3 s: each cell takes 0.15 s, and the wait matches the tween so the grid
        // writes follow arrival.
        this.transform.positionTo(0.15f, GameManager.s_Instance.GetCurrentGrid(x, y).transform.position);
        yield return new WaitForSeconds(0.15f);


        // On a goal cell, move is cleared so no further steps run, and GoalEffect plays.
        if (GameManager.s_Instance.CheckGoalEntity(x, y))
        {
            move = false;
            GoalEffect();
        }
        // Claims the cell and stamps footprint and Type; only the child unit is reset when this
        // unit leaves, so the footprint remains afterwards.
        GameManager.s_Instance.GetCurrentGrid(x, y).SetChildUnit(ObjId);
        GameManager.s_Instance.GetCurrentGrid(x, y).SetChildFootPrint(ObjId);
        GameManager.s_Instance.GetCurrentGrid(x, y).SetGridType(Type);


        if (callback != null)
            callback();
    }
}
