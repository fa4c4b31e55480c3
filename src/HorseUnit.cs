/*
 * Moves a unit across the grid in a straight slide. Before moving, the unit turns through up to
 * four directions until the neighbouring cell is open. A coroutine then steps it cell by cell,
 * tweening its transform and stamping each reached cell with its id and type, until the path is
 * blocked or a goal cell stops it. The caller's callback runs once in every case, either right
 * away or after the slide ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HorseUnit : Unit
{
    /// <summary>
    /// The callback is invoked immediately when no direction is open or movement is disabled, so
    /// callers can always chain on it.
    /// </summary>
    public override void MoveEnitity(int x, int y, System.Action callback)
    {
        if (CheckEnableMove(x, y))
        {
            ScaleEffect();
            StartCoroutine(MovePos(x, y, callback));
        }
        else if (callback != null)
            callback();
    }

    /// <summary>
    /// Tries at most four directions, so after four failed checks dir has rotated back to where it
    /// started.
    /// </summary>
    private bool CheckEnableMove(int x, int y)
    {
        var checkDir = (int)dir;
        if (!move)
            return false;

        var beforeDir = (checkDir + 1) % 4;
        for (int i = 0; i < 4; i++)
        {
            checkDir = (checkDir + 1) % 4;

            // Each call either confirms the current dir or turns dir one step.
            if (RotateEntity(x, y))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Checks the neighbour in the facing direction, stepping off the edge counts as blocked. On
    /// failure, dir turns in the order top, left, bottom, right, then top again.
    /// </summary>
    private bool RotateEntity(int x, int y)
    {
        if (dir == Dir.top)
        {
            if (y < GameManager.s_Instance.gridHeight - 1)
            {
                var footprintUnitIndex = GameManager.s_Instance.GetCurrentGrid(x, y + 1).GetChildFootPrint();
                var footprintUnitEntity = BattleLib.Instance.GetEntity(footprintUnitIndex);
                // A cell is open when it has no footprint (index zero or below), holds this unit's
                // own footprint, or holds the footprint of a unit of the same Type.
                // Short-circuiting skips reading Type when the index is not positive.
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
    /// Same openness rule as the turning check, but it is applied to an arbitrary cell, with all
    /// four bounds tested first.
    /// </summary>
    private bool CheckMove(int x, int y)
    {
        if (y > GameManager.s_Instance.gridHeight - 1)
            return false;
        if (x < 0)
            return false;
        if (x > GameManager.s_Instance.gridWidth - 1)
            return false;
        if (y < 0)
            return false;

        var footprintUnitIndex = GameManager.s_Instance.GetCurrentGrid(x, y).GetChildFootPrint();
        var footprintUnitEntity = BattleLib.Instance.GetEntity(footprintUnitIndex);

        if (footprintUnitIndex <= 0 || footprintUnitIndex == ObjId || footprintUnitEntity.Type == Type)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs after each step lands.
    /// </summary>
    private void EndMove(int x, int y)
    {
        if (GameManager.s_Instance.CheckGoalEntity(x, y))
        {
            // Reaching a goal disables any further movement, including later calls to MoveEnitity.
            move = false;
            GoalEffect();
        }

        GameManager.s_Instance.GetCurrentGrid(x, y).SetChildUnit(ObjId);
        GameManager.s_Instance.GetCurrentGrid(x, y).SetChildFootPrint(ObjId);
        GameManager.s_Instance.GetCurrentGrid(x, y).SetGridType(Type);
    }
    /// <summary>
    /// Starts from the unit's current cell and never changes dir mid-slide.
    /// </summary>
    private IEnumerator MovePos(int x, int y, System.Action callback)
    {
        int moveX = x;
        int moveY = y;
        // Caps the slide at the longest grid side minus one. For example, a 5x3 grid allows 4
        // steps, enough to cross it edge to edge.
        for (int i = 0; i < System.Math.Max(GameManager.s_Instance.gridWidth, GameManager.s_Instance.gridHeight) - 1; i++)
        {
            int backupX = moveX;
            int backupY = moveY;
            if (dir == Dir.top)
            {
                moveY++;
            }
            else if (dir == Dir.left)
            {
                moveX--;
            }
            else if (dir == Dir.bottom)
            {
                moveY--;
            }
            else if (dir == Dir.right)
            {
                moveX++;
            }


            if (!CheckMove(moveX, moveY))
            {
                break;
            }

            // Only the unit marker is cleared. The footprint stays, so the slide leaves a trail
            // that this unit and same-Type units may cross but others may not.
            GameManager.s_Instance.GetCurrentGrid(backupX, backupY).SetChildUnit(-1);

            this.transform.positionTo(0.2f, GameManager.s_Instance.GetCurrentGrid(moveX, moveY).transform.position);
            yield return new WaitForSeconds(0.2f);

            // Runs after the 0.2-second wait, so the cell is claimed only once the tween has had
            // time to finish.
            EndMove(moveX, moveY);
            if (!move)
            {
                break;
            }
        }

        if (callback != null)
            callback();
    }
}
