/*
 * Shows a still preview of a stage layout on a grid of UI Images. A caller picks a stage through
 * SettingStage, which hides every image, records the stage number and then runs SettingPreview.
 * SettingPreview holds a fixed list of placements for each stage and passes each one to
 * createUnit. createUnit turns an (x, y) pair into a row-major index into ImageList using size,
 * picks a sprite from a numeric piece code, shows the image and turns it to one of four facings.
 * Whether an image is enabled is the only record of which cells are taken, and placements with
 * code 102 depend on it; createUnit2 instead spawns a prefab over a cell.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// As a MonoBehaviour, its public fields are serialized by Unity; nothing in this class fills
/// spriteList or ImageList, so they come from the component's settings.
/// </summary>
public class Preview : MonoBehaviour {

    /// <summary>
    /// Sprites looked up by piece code. Codes below 100 use entry code minus 1, and codes 100, 101,
    /// 104, 105 and 102 use entries 10, 11, 12, 13 and 14. The codes used below therefore need at
    /// least 15 entries.
    /// </summary>
    public Sprite[] spriteList;
    /// <summary>
    /// Grid cells in row-major order, size cells per row. An image's enabled flag marks its cell as
    /// taken for the current stage.
    /// </summary>
    public Image[] ImageList;

    /// <summary>
    /// Row width used to turn (x, y) into an index. It is public, so the value set on the component
    /// may not be 6. With 6, cell (5, 5) is idx 35, so a 6 by 6 grid needs 36 images.
    /// </summary>
    public int size = 6;
    public bool settingStart = true;
    /// <summary>
    /// Stage whose layout SettingPreview draws; this class changes it only through SettingStage.
    /// </summary>
    public int currentStage = 1;
    
    /// <summary>
    /// Hides every cell but leaves its sprite and rotation as they were. Each createUnit call below
    /// sets the sprite and, for the four facings it passes, the rotation before showing a cell
    /// again, so old values are not seen.
    /// </summary>
    public void ResetPreview()
    {
        for( int i=0; i<ImageList.Length; ++i)
        {
            ImageList[i].enabled = false;
        }
    }

    /// <summary>
    /// Public entry point for switching which stage is previewed: it clears the grid, stores the
    /// stage and redraws it.
    /// </summary>
    public void SettingStage( int stage )
    {
        // The reset must come first. Images left on from the previous stage would stay visible,
        // and createUnit with code 102 would treat them as taken and skip those cells.
        ResetPreview();
        currentStage = stage;
        SettingPreview();

    }

    /// <summary>
    /// Places one piece on cell (x, y) with sprite code index, facing dir. For example, (1, 3) with
    /// size 6 gives idx 19. If the index is at or past the end of ImageList, the call changes
    /// nothing.
    /// </summary>
    void createUnit( int x, int y, int index, Dir dir )
    {
        // x is not wrapped or limited against size. With size 6, (6, 3) gives 6*3+6 = 24, the same
        // image as (0, 4).
        int idx = y * size + x;
        if (idx >= ImageList.Length)
            return;

        // Codes 100 and up name fixed sprite slots. Any other code takes the default case and
        // reads spriteList[index - 1], so code 1 shows spriteList[0] and code 8 shows
        // spriteList[7].
        switch( index )
        {
            case 100: ImageList[idx].sprite = spriteList[10]; break;
            case 101: ImageList[idx].sprite = spriteList[11]; break;
            // Code 102 only fills empty cells. If this stage already enabled the image, the method
            // returns before it touches the sprite, enabled flag or rotation, so the earlier piece
            // keeps showing. Because the other codes overwrite without checking, call order
            // matters: a 102 placed before another piece on the same cell would be replaced.
            case 102: if (ImageList[idx].enabled) return; ImageList[idx].sprite = spriteList[14]; break;
            case 104: ImageList[idx].sprite = spriteList[12]; break;
            case 105: ImageList[idx].sprite = spriteList[13]; break;
            default: ImageList[idx].sprite = spriteList[index - 1]; break;
        }

        // Every code except a 102 that hit a taken cell reaches this line; the flag it sets is
        // what later 102 calls test.
        ImageList[idx].enabled = true;

        // Rotation is about the z axis in degrees. Top leaves the sprite unturned, bottom turns it
        // 180, and left and right turn it +90 and -90, opposite ways.
        if (dir == Dir.top)
            ImageList[idx].transform.rotation = Quaternion.Euler(0, 0, 0);
        else if (dir == Dir.bottom)
            ImageList[idx].transform.rotation = Quaternion.Euler(0, 0, 180);
        else if (dir == Dir.left)
            ImageList[idx].transform.rotation = Quaternion.Euler(0, 0, 90);
        else if (dir == Dir.right)
            ImageList[idx].transform.rotation = Quaternion.Euler(0, 0, -90);
    }

    
    /// <summary>
    /// Uses the same cell lookup, bounds check and facing rule as createUnit. Instead of changing
    /// the Image, it spawns an object over the cell. It ignores index and does not set any enabled
    /// flag, so later code-102 checks do not see what it places.
    /// </summary>
    void createUnit2(int x, int y, int index, Dir dir)
    {
        int idx = y * size + x;
        if (idx >= ImageList.Length)
            return;

        // World position of the cell's image, used as the spawn point so the object lands over
        // that cell.
        Vector3 pos = ImageList[idx].transform.position;

        // The prefab is loaded on every call. Resources.Load returns null when no asset is at this
        // path, and the as cast also yields null for an asset that is not a GameObject.
        GameObject prefab = Resources.Load( "Prefab/Unit/PreviewUnit" ) as GameObject;
        // Spawn is an extension on GameObject that takes a position; the object it returns is
        // scaled and turned below.
        GameObject unit = prefab.Spawn (pos );

		// Gives the spawned object the same local scale as the cell's image.
		unit.transform.localScale = ImageList[idx].transform.localScale;

        if (dir == Dir.top)
            unit.transform.rotation = Quaternion.Euler(0, 0, 0);
        else if (dir == Dir.bottom)
            unit.transform.rotation = Quaternion.Euler(0, 0, 180);
        else if (dir == Dir.left)
            unit.transform.rotation = Quaternion.Euler(0, 0, 90);
        else if (dir == Dir.right)
            unit.transform.rotation = Quaternion.Euler(0, 0, -90);
    }
    
    /// <summary>
    /// Draws the layout for currentStage. Each branch is a fixed list of createUnit calls. Stage
    /// numbers outside 1 to 54 match no branch, so the grid stays blank after the reset. Every
    /// fixed-slot code (100 and above) below is passed with Dir.top, so those sprites always show
    /// unturned.
    /// </summary>
    void SettingPreview()
    {
        if( currentStage == 1 )
        {
            // (1, 3) gives idx 19, shows spriteList[0] and turns it -90 degrees for right. The
            // next call, code 2 at (4, 3), gives idx 22 and shows spriteList[1] unturned.
            createUnit(1, 3, 1, Dir.right);
            createUnit(4, 3, 2, Dir.top);

        }
        else if (currentStage == 2)
        {
            createUnit(1, 2, 1, Dir.right);
            createUnit(3, 4, 2, Dir.top);
            // First fixed-slot code: 100 at (4, 2) lands on idx 16 and shows spriteList[10].
            createUnit(4, 2, 100, Dir.top);
        }
        else if (currentStage == 3)
        {
            createUnit(5, 3, 1, Dir.left);
            createUnit(2, 3, 2, Dir.top);
            createUnit(4, 0, 3, Dir.top);
            createUnit(2, 2, 4, Dir.top);
        }
        else if (currentStage == 4)
        {
            createUnit(2, 1, 1, Dir.left);
            createUnit(4, 0, 2, Dir.top);
            createUnit(3, 2, 3, Dir.bottom);
            createUnit(5, 2, 4, Dir.top);
            // (0, 1) is idx 6 with size 6, the first cell of the second row.
            createUnit(0, 1, 100, Dir.top);
        }
        else if (currentStage == 5)
        {
            createUnit(0, 5, 1, Dir.right);
            createUnit(0, 4, 2, Dir.top);
            createUnit(4, 2, 3, Dir.top);
            createUnit(3, 2, 4, Dir.top);
        }
        else if (currentStage == 6)
        {
            createUnit(4, 3, 1, Dir.bottom);
            createUnit(2, 3, 2, Dir.top);
            createUnit(1, 3, 3, Dir.top);
            createUnit(3, 3, 4, Dir.top);
            // Stage 6 adds codes 101 and 104, which show spriteList[11] and spriteList[12]. (5, 5)
            // is idx 35, the last cell of a 6 by 6 grid.
            createUnit(0, 1, 100, Dir.top);
            createUnit(4, 1, 101, Dir.top);
            createUnit(5, 5, 104, Dir.top);
        }
        else if (currentStage == 7)
        {
            createUnit(1, 3, 1, Dir.right);
            createUnit(2, 2, 2, Dir.top);
            createUnit(4, 3, 3, Dir.left);
            createUnit(5, 3, 4, Dir.top);
            createUnit(0, 1, 100, Dir.top);
            createUnit(3, 0, 100, Dir.top);
            createUnit(4, 2, 100, Dir.top);
            createUnit(2, 5, 100, Dir.top);
            createUnit(2, 4, 100, Dir.top);
        }
        else if (currentStage == 8)
        {
            createUnit(3, 0, 1, Dir.top);
            createUnit(4, 5, 2, Dir.top);
            createUnit(3, 5, 3, Dir.bottom);
            createUnit(2, 2, 4, Dir.top);
            createUnit(1, 3, 100, Dir.top);
            createUnit(2, 3, 104, Dir.top);
        }
        else if (currentStage == 9)
        {
            createUnit(2, 3, 1, Dir.bottom);
            createUnit(0, 5, 2, Dir.top);
            createUnit(1, 0, 3, Dir.right);
            createUnit(4, 2, 4, Dir.top);
            createUnit(0, 1, 101, Dir.top);
            // Code 105 maps to spriteList[13]; (1, 2) is idx 13.
            createUnit(1, 2, 105, Dir.top);
            createUnit(4, 0, 100, Dir.top);
            createUnit(3, 5, 104, Dir.top);
        }        
        else if (currentStage == 10)
        {
            createUnit(5, 4, 1, Dir.left);
            createUnit(0, 5, 2, Dir.top);
            createUnit(0, 4, 3, Dir.bottom);
            createUnit(1, 4, 4, Dir.top);
            createUnit(1, 1, 100, Dir.top);
            createUnit(3, 0, 104, Dir.top);
            createUnit(3, 2, 101, Dir.top);
            createUnit(5, 3, 100, Dir.top);
        }
        else if (currentStage == 11)
        {
            createUnit(4, 3, 1, Dir.left);
            createUnit(2, 4, 2, Dir.top);
            createUnit(0, 3, 3, Dir.right);
            createUnit(2, 5, 4, Dir.top);
        }
        else if (currentStage == 12)
        {
            createUnit(4, 3, 1, Dir.bottom);
            createUnit(2, 3, 2, Dir.top);
            createUnit(4, 0, 3, Dir.top);
            createUnit(3, 4, 4, Dir.top);
            createUnit(0, 1, 101, Dir.top);
            createUnit(0, 0, 105, Dir.top);
            createUnit(2, 0, 100, Dir.top);
            createUnit(0, 5, 100, Dir.top);
        }
        else if (currentStage == 13)
        {
            createUnit(4, 2, 1, Dir.left);
            createUnit(1, 2, 2, Dir.top);
            // Codes 5 and 6 appear here for the first time; they take the default case and show
            // spriteList[4] and spriteList[5].
            createUnit(2, 1, 5, Dir.top);
            createUnit(2, 5, 6, Dir.top);
        }
        else if (currentStage == 14)
        {
            createUnit(3, 4, 1, Dir.bottom);
            createUnit(2, 1, 2, Dir.top);
            createUnit(1, 2, 5, Dir.right);
            createUnit(5, 4, 6, Dir.top);
            createUnit(0, 1, 100, Dir.top);
            createUnit(1, 1, 101, Dir.top);
            createUnit(1, 4, 100, Dir.top);
            createUnit(1, 3, 104, Dir.top);
        }
        else if (currentStage == 15)
        {
            createUnit(1, 2, 1, Dir.right);
            createUnit(3, 4, 2, Dir.top);
            createUnit(0, 1, 3, Dir.right);
            createUnit(3, 0, 4, Dir.top);
            createUnit(2, 0, 5, Dir.top);
            createUnit(0, 2, 6, Dir.top);
            createUnit(0, 3, 100, Dir.top);
            createUnit(5, 3, 105, Dir.top);
        }
        else if (currentStage == 16)
        {
            createUnit(0, 5, 1, Dir.right);
            createUnit(2, 2, 2, Dir.top);
            createUnit(5, 5, 3, Dir.left);
            createUnit(4, 3, 4, Dir.top);
            createUnit(3, 0, 5, Dir.top);
            createUnit(5, 4, 6, Dir.top);
            createUnit(0, 1, 100, Dir.top);
            createUnit(1, 1, 105, Dir.top);
            createUnit(4, 2, 101, Dir.top);
            // A code can repeat within a stage: (4, 2) and (5, 2) both get spriteList[11], at idx
            // 16 and 17.
            createUnit(5, 2, 101, Dir.top);
        }
        else if (currentStage == 17)
        {
            createUnit(0, 0, 1, Dir.right);
            createUnit(3, 3, 2, Dir.top);
            createUnit(0, 5, 3, Dir.right);
            createUnit(3, 2, 4, Dir.top);
            createUnit(4, 5, 5, Dir.left);
            createUnit(2, 3, 6, Dir.top);
            createUnit(4, 4, 105, Dir.top);
            createUnit(5, 4, 105, Dir.top);
        }
        else if (currentStage == 18)
        {
            createUnit(3, 0, 1, Dir.top);
            createUnit(4, 1, 2, Dir.top);
            createUnit(0, 2, 3, Dir.right);
            createUnit(0, 1, 4, Dir.top);
            createUnit(1, 1, 5, Dir.right);
            createUnit(1, 3, 6, Dir.top);
            createUnit(5, 3, 101, Dir.top);
        }
        else if (currentStage == 19)
        {
            createUnit(4, 1, 1, Dir.left);
            createUnit(1, 0, 2, Dir.top);
            createUnit(0, 5, 3, Dir.right);
            createUnit(0, 0, 4, Dir.top);
            createUnit(5, 1, 5, Dir.left);
            createUnit(3, 3, 6, Dir.top);
            createUnit(1, 4, 104, Dir.top);
            createUnit(2, 4, 100, Dir.top);
            createUnit(4, 4, 101, Dir.top);
            createUnit(5, 4, 100, Dir.top);
        }
        else if (currentStage == 20)
        {
            createUnit(2, 3, 1, Dir.bottom);
            createUnit(2, 4, 2, Dir.top);
            createUnit(1, 3, 3, Dir.bottom);
            createUnit(0, 0, 4, Dir.top);
            createUnit(3, 3, 5, Dir.bottom);
            createUnit(5, 3, 6, Dir.top);
            createUnit(3, 0, 104, Dir.top);
            createUnit(0, 4, 100, Dir.top);
        }
        else if (currentStage == 21)
        {
            // Codes 7 and 8 show spriteList[6] and spriteList[7]. (0, 3) is idx 18 and (5, 3) is
            // idx 23.
            createUnit(0, 3, 7, Dir.right);
            createUnit(5, 3, 8, Dir.top);
        }
        else if (currentStage == 22)
        {
            createUnit(0, 2, 7, Dir.right);
            createUnit(3, 5, 8, Dir.top);
            createUnit(5, 2, 1, Dir.left);
            createUnit(4, 0, 2, Dir.top);
        }
        else if (currentStage == 23)
        {
            createUnit(2, 3, 1, Dir.right);
            createUnit(2, 4, 2, Dir.top);
            createUnit(3, 1, 3, Dir.right);
            createUnit(5, 1, 4, Dir.top);
            // (4, 5) is idx 34, and bottom turns spriteList[6] by 180 degrees.
            createUnit(4, 5, 7, Dir.bottom);
            createUnit(4, 0, 8, Dir.top);
        } 
        else if (currentStage == 24)
        {
            createUnit(4, 3, 1, Dir.right);
            createUnit(2, 3, 2, Dir.top);
            createUnit(0, 3, 3, Dir.right);
            createUnit(2, 1, 4, Dir.top);
            createUnit(5, 0, 7, Dir.left);
            createUnit(2, 2, 8, Dir.top);
        }
        else if (currentStage == 25)
        {
            createUnit(5, 0, 1, Dir.top);
            createUnit(4, 0, 2, Dir.top);
            createUnit(0, 0, 3, Dir.right);
            createUnit(2, 4, 4, Dir.top);
            createUnit(3, 2, 7, Dir.right);
            createUnit(3, 5, 8, Dir.top);
            createUnit(2, 0, 101, Dir.top);
            createUnit(0, 3, 100, Dir.top);
            createUnit(5, 4, 100, Dir.top);
        }
        else if (currentStage == 26)
        {
            createUnit(4, 3, 3, Dir.left);
            createUnit(0, 3, 4, Dir.top);
            createUnit(2, 0, 7, Dir.top);
            createUnit(2, 5, 8, Dir.top);
            // First code-102 placement. No other piece in this stage lands on (2, 3), so its image
            // is still off from the reset and gets spriteList[14].
            createUnit(2, 3, 102, Dir.top);
        }
        else if (currentStage == 27)
        {
            createUnit(2, 4, 1, Dir.bottom);
            createUnit(2, 5, 2, Dir.top);
            createUnit(3, 0, 3, Dir.top);
            createUnit(1, 0, 4, Dir.top);
            createUnit(1, 3, 5, Dir.right);
            createUnit(3, 5, 6, Dir.top);
            createUnit(5, 2, 7, Dir.left);
            createUnit(5, 4, 8, Dir.top);
            // None of the earlier placements in this stage land on (2, 2), (2, 3), (3, 2) or (3,
            // 3), so each of these four 102 calls fills its cell.
            createUnit(2, 2, 102, Dir.top);
            createUnit(2, 3, 102, Dir.top);
            createUnit(3, 2, 102, Dir.top);
            createUnit(3, 3, 102, Dir.top);
        }
        else if (currentStage == 28)
        {
            createUnit(2, 4, 1, Dir.right);
            createUnit(2, 5, 2, Dir.top);
            createUnit(0, 3, 3, Dir.right);
            createUnit(5, 5, 4, Dir.top);
            createUnit(3, 0, 5, Dir.right);
            createUnit(1, 4, 6, Dir.top);
            createUnit(4, 0, 7, Dir.right);
            createUnit(4, 4, 8, Dir.top);
        }
        else if (currentStage == 29)
        {
            createUnit(4, 2, 1, Dir.left);
            createUnit(5, 3, 2, Dir.top);
            createUnit(2, 3, 3, Dir.bottom);
            // From this stage on, x reaches 6. With size 6, (6, 3) gives idx 24, the same image as
            // (0, 4); with size 7 it gives 27, a cell of its own.
            createUnit(6, 3, 4, Dir.top);
            // (5, 6) gives idx 41 with size 6 and 47 with size 7. If that is at or past
            // ImageList.Length, createUnit returns and the piece is not shown.
            createUnit(5, 6, 5, Dir.bottom);
            createUnit(3, 4, 6, Dir.top);
            createUnit(5, 5, 7, Dir.left);
            createUnit(0, 6, 8, Dir.top);
        }
        else if (currentStage == 30)
        {
            createUnit(2, 6, 1, Dir.bottom);
            createUnit(4, 6, 2, Dir.top);
            createUnit(1, 5, 3, Dir.right);
            createUnit(3, 0, 4, Dir.top);
            createUnit(6, 3, 5, Dir.left);
            createUnit(6, 1, 6, Dir.top);
            createUnit(4, 0, 7, Dir.top);
            createUnit(6, 4, 8, Dir.top);
            createUnit(2, 4, 101, Dir.top);
            createUnit(3, 4, 101, Dir.top);
            createUnit(2, 3, 101, Dir.top);
            createUnit(3, 3, 105, Dir.top);
        }
        else if (currentStage == 31)
        {
            createUnit(6, 3, 1, Dir.left);
            createUnit(3, 2, 2, Dir.top);
            createUnit(0, 2, 3, Dir.right);
            createUnit(1, 3, 4, Dir.top);
            createUnit(6, 4, 5, Dir.left);
            createUnit(0, 4, 6, Dir.top);
            createUnit(4, 0, 7, Dir.top);
            createUnit(3, 6, 8, Dir.top);
            createUnit(3, 3, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(3, 4, 102, Dir.top);
            createUnit(4, 4, 102, Dir.top);
        }
        else if (currentStage == 32)
        {
            // (6, 5) gives idx 36 with size 6 and 41 with size 7, so it is shown only if ImageList
            // has more entries than that index.
            createUnit(6, 5, 1, Dir.bottom);
            createUnit(5, 5, 2, Dir.top);
            createUnit(2, 2, 3, Dir.top);
            createUnit(1, 5, 4, Dir.top);
            createUnit(4, 2, 5, Dir.left);
            createUnit(0, 4, 6, Dir.top);
            createUnit(6, 0, 7, Dir.top);
            createUnit(5, 1, 8, Dir.top);
            // (2, 2) already holds code 3 from above, so this 102 returns early and code 3 stays.
            // The 102 at (4, 2) likewise leaves code 5 in place. The other 102 cells were empty,
            // and (3, 3) gets code 104 instead.
            createUnit(2, 2, 102, Dir.top);
            createUnit(2, 3, 102, Dir.top);
            createUnit(2, 4, 102, Dir.top);
            createUnit(3, 2, 102, Dir.top);
            createUnit(3, 3, 104, Dir.top);
            createUnit(3, 4, 102, Dir.top);
            createUnit(4, 2, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(4, 4, 102, Dir.top);
        }
        else if (currentStage == 33)
        {
            createUnit(1, 6, 1, Dir.right);
            createUnit(2, 5, 2, Dir.top);
            createUnit(3, 1, 3, Dir.right);
            createUnit(3, 0, 4, Dir.top);
            createUnit(4, 0, 5, Dir.top);
            createUnit(0, 2, 6, Dir.top);
            createUnit(6, 6, 7, Dir.left);
            createUnit(6, 4, 8, Dir.top);
            createUnit(2, 3, 100, Dir.top);
            createUnit(2, 2, 104, Dir.top);
            createUnit(4, 2, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(4, 4, 102, Dir.top);
        }
        else if (currentStage == 34)
        {
            createUnit(1, 4, 1, Dir.bottom);
            createUnit(2, 4, 2, Dir.top);
            createUnit(0, 6, 3, Dir.right);
            createUnit(2, 3, 4, Dir.top);
            createUnit(1, 5, 5, Dir.bottom);
            createUnit(3, 3, 6, Dir.top);
            createUnit(3, 0, 7, Dir.right);
            createUnit(3, 4, 8, Dir.top);
            createUnit(1, 2, 102, Dir.top);
            createUnit(1, 3, 102, Dir.top);
            // (1, 4) holds code 1 and (1, 5), on the next call, holds code 5, so these two 102
            // calls change nothing. The other 102 calls fill the rest of the border of the block
            // from x 1 to 4 and y 2 to 5.
            createUnit(1, 4, 102, Dir.top);
            createUnit(1, 5, 102, Dir.top);
            createUnit(2, 2, 102, Dir.top);
            createUnit(2, 5, 102, Dir.top);
            createUnit(3, 2, 102, Dir.top);
            createUnit(3, 5, 102, Dir.top);
            createUnit(4, 2, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(4, 4, 102, Dir.top);
            createUnit(4, 5, 102, Dir.top);
        }
        else if (currentStage == 35)
        {
            createUnit(3, 4, 1, Dir.right);
            createUnit(4, 5, 2, Dir.top);
            createUnit(5, 2, 3, Dir.top);
            createUnit(3, 6, 4, Dir.top);
            createUnit(2, 5, 5, Dir.bottom);
            createUnit(0, 5, 6, Dir.top);
            createUnit(4, 0, 7, Dir.top);
            createUnit(1, 2, 8, Dir.top);
            createUnit(0, 3, 102, Dir.top);
            createUnit(1, 3, 102, Dir.top);
            createUnit(2, 3, 102, Dir.top);
            createUnit(3, 3, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(5, 3, 102, Dir.top);
            createUnit(6, 3, 102, Dir.top);
        }
        else if (currentStage == 36)
        {
            createUnit(5, 4, 1, Dir.right);
            createUnit(4, 6, 2, Dir.top);
            createUnit(4, 0, 3, Dir.top);
            createUnit(5, 0, 4, Dir.top);
            createUnit(0, 1, 5, Dir.right);
            createUnit(0, 5, 6, Dir.top);
            createUnit(6, 0, 7, Dir.top);
            createUnit(1, 6, 8, Dir.top);
            // The diagonal from (0, 0) to (6, 6) alternates fixed-slot codes with 102. No earlier
            // piece in this stage sits on any of these cells.
            createUnit(0, 0, 100, Dir.top);
            createUnit(1, 1, 102, Dir.top);
            createUnit(2, 2, 101, Dir.top);
            createUnit(3, 3, 102, Dir.top);
            createUnit(4, 4, 104, Dir.top);
            createUnit(5, 5, 102, Dir.top);
            createUnit(6, 6, 105, Dir.top);
        }
        else if (currentStage == 37)
        {
            createUnit(2, 3, 1, Dir.top);
            createUnit(1, 0, 2, Dir.top);
            createUnit(3, 3, 3, Dir.top);
            createUnit(6, 6, 4, Dir.top);
            createUnit(3, 4, 5, Dir.bottom);
            createUnit(1, 4, 6, Dir.top);
            createUnit(4, 3, 7, Dir.bottom);
            createUnit(4, 5, 8, Dir.top);
            // None of these fourteen cells holds an earlier piece in this stage, so every 102 call
            // here fills its cell.
            createUnit(0, 3, 102, Dir.top);
            createUnit(0, 4, 102, Dir.top);
            createUnit(1, 2, 102, Dir.top);
            createUnit(1, 5, 102, Dir.top);
            createUnit(2, 1, 102, Dir.top);
            createUnit(2, 6, 102, Dir.top);
            createUnit(3, 0, 102, Dir.top);
            createUnit(3, 5, 102, Dir.top);
            createUnit(4, 1, 102, Dir.top);
            createUnit(4, 6, 102, Dir.top);
            createUnit(5, 2, 102, Dir.top);
            createUnit(5, 5, 102, Dir.top);
            createUnit(6, 3, 102, Dir.top);
            createUnit(6, 4, 102, Dir.top);
        }
        else if (currentStage == 38)
        {
            createUnit(4, 4, 1, Dir.bottom);
            createUnit(6, 6, 2, Dir.top);
            createUnit(2, 4, 3, Dir.top);
            createUnit(1, 1, 4, Dir.top);
            createUnit(2, 2, 5, Dir.right);
            createUnit(4, 0, 6, Dir.top);
            createUnit(3, 3, 7, Dir.left);
            createUnit(3, 5, 8, Dir.top);
            createUnit(3, 0, 102, Dir.top);
            createUnit(2, 1, 102, Dir.top);
            createUnit(4, 1, 102, Dir.top);
            createUnit(1, 2, 102, Dir.top);
            createUnit(5, 2, 102, Dir.top);
            createUnit(0, 3, 102, Dir.top);
            createUnit(6, 3, 102, Dir.top);
            createUnit(1, 4, 102, Dir.top);
            createUnit(5, 4, 102, Dir.top);
            createUnit(2, 5, 102, Dir.top);
            createUnit(4, 5, 102, Dir.top);
            createUnit(3, 6, 102, Dir.top);
        }
        else if (currentStage == 39)
        {
            createUnit(0, 0, 1, Dir.right);
            createUnit(0, 1, 2, Dir.top);
            createUnit(6, 0, 3, Dir.top);
            createUnit(0, 3, 4, Dir.top);
            createUnit(0, 6, 5, Dir.right);
            createUnit(4, 4, 6, Dir.top);
            createUnit(6, 6, 7, Dir.left);
            createUnit(2, 0, 8, Dir.top);
            createUnit(3, 2, 102, Dir.top);
            createUnit(2, 3, 102, Dir.top);
            createUnit(3, 3, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(3, 4, 102, Dir.top);
            createUnit(0, 2, 100, Dir.top);
            createUnit(3, 0, 101, Dir.top);
            createUnit(2, 5, 104, Dir.top);
            createUnit(6, 4, 100, Dir.top);
        }
        else if (currentStage == 40)
        {
            createUnit(3, 1, 1, Dir.top);
            createUnit(6, 6, 2, Dir.top);
            createUnit(0, 0, 3, Dir.top);
            createUnit(1, 0, 4, Dir.top);
            createUnit(6, 3, 5, Dir.left);
            createUnit(4, 1, 6, Dir.top);
            createUnit(2, 6, 7, Dir.bottom);
            createUnit(3, 6, 8, Dir.top);
            createUnit(0, 3, 102, Dir.top);
            createUnit(1, 4, 101, Dir.top);
            createUnit(2, 3, 102, Dir.top);
            createUnit(3, 4, 100, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(5, 4, 104, Dir.top);
            // (6, 3) already holds code 5 from above, so this call returns early.
            createUnit(6, 3, 102, Dir.top);
        }
        else if (currentStage == 41)
        {
            createUnit(6, 2, 1, Dir.left);
            createUnit(4, 4, 2, Dir.top);
            createUnit(0, 0, 3, Dir.top);
            createUnit(5, 1, 4, Dir.top);
            createUnit(1, 2, 5, Dir.right);
            createUnit(1, 4, 6, Dir.top);
            createUnit(3, 5, 7, Dir.bottom);
            createUnit(3, 3, 8, Dir.top);
            createUnit(3, 1, 102, Dir.top);
            createUnit(2, 5, 105, Dir.top);
            createUnit(5, 4, 104, Dir.top);
            createUnit(5, 3, 100, Dir.top);
            createUnit(6, 4, 100, Dir.top);
            createUnit(6, 3, 104, Dir.top);
        }
        else if (currentStage == 42)
        {
            createUnit(5, 5, 1, Dir.bottom);
            createUnit(5, 6, 2, Dir.top);
            createUnit(3, 4, 3, Dir.right);
            createUnit(2, 5, 4, Dir.top);
            createUnit(4, 2, 5, Dir.top);
            createUnit(0, 6, 6, Dir.top);
            createUnit(2, 1, 7, Dir.top);
            createUnit(4, 1, 8, Dir.top);
            createUnit(0, 4, 101, Dir.top);
            createUnit(0, 3, 105, Dir.top);
            createUnit(1, 4, 101, Dir.top);
            createUnit(1, 3, 101, Dir.top);
        }
        else if (currentStage == 43)
        {
            createUnit(4, 4, 1, Dir.right);
            createUnit(0, 6, 2, Dir.top);
            createUnit(5, 1, 3, Dir.top);
            createUnit(5, 0, 4, Dir.top);
            createUnit(6, 0, 5, Dir.top);
            createUnit(0, 4, 6, Dir.top);
            createUnit(0, 5, 7, Dir.right);
            createUnit(3, 4, 8, Dir.top);
            createUnit(1, 6, 102, Dir.top);
            createUnit(2, 6, 102, Dir.top);
            createUnit(3, 6, 102, Dir.top);
            createUnit(4, 6, 102, Dir.top);
            createUnit(5, 6, 102, Dir.top);
            createUnit(6, 6, 102, Dir.top);
            createUnit(5, 4, 102, Dir.top);
            createUnit(1, 1, 100, Dir.top);
            createUnit(2, 3, 101, Dir.top);
            createUnit(4, 1, 100, Dir.top);
        }
        else if (currentStage == 44)
        {
            createUnit(2, 3, 1, Dir.right);
            createUnit(1, 2, 2, Dir.top);
            createUnit(1, 4, 3, Dir.right);
            createUnit(0, 4, 4, Dir.top);
            createUnit(5, 1, 5, Dir.left);
            createUnit(3, 5, 6, Dir.top);
            createUnit(3, 3, 7, Dir.left);
            createUnit(6, 0, 8, Dir.top);
            // (2, 3) and (3, 3) already hold codes 1 and 7, so only (5, 3) gets the 102 sprite.
            createUnit(2, 3, 102, Dir.top);
            createUnit(3, 3, 102, Dir.top);
            createUnit(5, 3, 102, Dir.top);
            createUnit(0, 6, 101, Dir.top);
            createUnit(6, 4, 105, Dir.top);
        }
        else if (currentStage == 45)
        {
            createUnit(3, 4, 1, Dir.right);
            createUnit(1, 5, 2, Dir.top);
            createUnit(4, 3, 3, Dir.left);
            createUnit(4, 1, 4, Dir.top);
            createUnit(4, 4, 5, Dir.top);
            createUnit(2, 2, 6, Dir.top);
            createUnit(3, 3, 7, Dir.top);
            createUnit(6, 3, 8, Dir.top);
            // All four of these cells were filled above, by codes 7, 1, 3 and 5, so each 102 call
            // here returns early and changes nothing.
            createUnit(3, 3, 102, Dir.top);
            createUnit(3, 4, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(4, 4, 102, Dir.top);
            createUnit(1, 1, 104, Dir.top);
        }
        else if (currentStage == 46)
        {
            createUnit(3, 2, 1, Dir.top);
            // From this stage on, coordinates reach 7. With size 6, (7, 3) gives idx 25, the same
            // image as (1, 4); with size 8 it gives 31.
            createUnit(7, 3, 2, Dir.top);
            createUnit(5, 3, 3, Dir.left);
            createUnit(5, 2, 4, Dir.top);
            createUnit(0, 2, 5, Dir.top);
            createUnit(6, 0, 6, Dir.top);
            createUnit(7, 4, 7, Dir.left);
            createUnit(1, 7, 8, Dir.top);
        }
        else if (currentStage == 47)
        {
            createUnit(7, 2, 1, Dir.top);
            createUnit(5, 2, 2, Dir.top);
            createUnit(2, 6, 3, Dir.bottom);
            createUnit(7, 6, 4, Dir.top);
            createUnit(4, 5, 5, Dir.left);
            createUnit(2, 1, 6, Dir.top);
            createUnit(2, 3, 7, Dir.right);
            createUnit(4, 0, 8, Dir.top);
        }
        else if (currentStage == 48)
        {
            createUnit(4, 2, 1, Dir.right);
            createUnit(3, 5, 2, Dir.top);
            createUnit(7, 1, 3, Dir.left);
            createUnit(7, 4, 4, Dir.top);
            createUnit(4, 7, 5, Dir.left);
            createUnit(2, 3, 6, Dir.top);
            createUnit(2, 4, 7, Dir.top);
            createUnit(7, 6, 8, Dir.top);
        }
        else if (currentStage == 49)
        {
            createUnit(3, 3, 1, Dir.bottom);
            createUnit(4, 7, 2, Dir.top);
            createUnit(2, 4, 3, Dir.left);
            createUnit(6, 5, 4, Dir.top);
            createUnit(4, 4, 5, Dir.right);
            createUnit(2, 6, 6, Dir.top);
            createUnit(3, 5, 7, Dir.top);
            createUnit(6, 6, 8, Dir.top);
        }
        else if (currentStage == 50)
        {
            createUnit(2, 4, 1, Dir.top);
            createUnit(4, 4, 2, Dir.top);
            createUnit(7, 4, 3, Dir.top);
            createUnit(3, 7, 4, Dir.top);
            createUnit(2, 3, 5, Dir.top);
            createUnit(2, 7, 6, Dir.top);
            createUnit(1, 0, 7, Dir.right);
            createUnit(5, 1, 8, Dir.top);
            // Codes 100, 101, 104 and 105 sit at (0, 0), (7, 0), (0, 7) and (7, 7); with size 8
            // these are idx 0, 7, 56 and 63.
            createUnit(0, 0, 100, Dir.top);
            createUnit(7, 0, 101, Dir.top);
            createUnit(0, 7, 104, Dir.top);
            createUnit(7, 7, 105, Dir.top);
        }
        else if (currentStage == 51)
        {
            createUnit(4, 1, 1, Dir.left);
            createUnit(6, 1, 2, Dir.top);
            createUnit(0, 3, 3, Dir.top);
            createUnit(2, 2, 4, Dir.top);
            createUnit(5, 2, 5, Dir.left);
            createUnit(3, 4, 6, Dir.top);
            createUnit(1, 1, 7, Dir.top);
            // (7, 7) gives idx 49 with size 6 and 63 with size 8, and it is skipped whenever that
            // index is at or past ImageList.Length.
            createUnit(7, 7, 8, Dir.top);
            createUnit(2, 5, 104, Dir.top);
            createUnit(2, 4, 101, Dir.top);
            createUnit(2, 3, 100, Dir.top);
            createUnit(3, 3, 100, Dir.top);
            createUnit(3, 5, 100, Dir.top);
            createUnit(4, 5, 101, Dir.top);
            createUnit(4, 4, 100, Dir.top);
            createUnit(4, 3, 104, Dir.top);
        }
        else if (currentStage == 52)
        {
            createUnit(0, 1, 1, Dir.right);
            createUnit(2, 0, 2, Dir.top);
            createUnit(3, 4, 3, Dir.bottom);
            createUnit(1, 7, 4, Dir.top);
            createUnit(7, 2, 5, Dir.left);
            createUnit(7, 4, 6, Dir.top);
            createUnit(7, 1, 7, Dir.left);
            createUnit(4, 7, 8, Dir.top);
            createUnit(0, 7, 104, Dir.top);
            createUnit(2, 7, 100, Dir.top);
            createUnit(3, 7, 105, Dir.top);
            createUnit(5, 7, 100, Dir.top);
            createUnit(6, 7, 104, Dir.top);
            createUnit(7, 7, 101, Dir.top);
        }
        else if (currentStage == 53)
        {
            createUnit(3, 3, 1, Dir.top);
            createUnit(4, 2, 2, Dir.top);
            createUnit(5, 5, 3, Dir.left);
            createUnit(7, 2, 4, Dir.top);
            createUnit(2, 3, 5, Dir.right);
            createUnit(2, 7, 6, Dir.top);
            createUnit(0, 5, 7, Dir.right);
            createUnit(1, 1, 8, Dir.top);
            createUnit(1, 2, 100, Dir.top);
            createUnit(5, 6, 101, Dir.top);
        }
        else if (currentStage == 54)
        {
            createUnit(2, 6, 1, Dir.bottom);
            createUnit(2, 2, 2, Dir.top);
            createUnit(6, 3, 3, Dir.left);
            createUnit(3, 0, 4, Dir.top);
            createUnit(4, 5, 5, Dir.left);
            createUnit(0, 3, 6, Dir.top);
            createUnit(5, 0, 7, Dir.top);
            createUnit(1, 6, 8, Dir.top);
            // Seven of these eight cells hold no earlier piece and get the 102 sprite. (6, 3)
            // already holds code 3, so the last call returns early.
            createUnit(1, 4, 102, Dir.top);
            createUnit(2, 4, 102, Dir.top);
            createUnit(1, 5, 102, Dir.top);
            createUnit(2, 5, 102, Dir.top);
            createUnit(5, 2, 102, Dir.top);
            createUnit(5, 3, 102, Dir.top);
            createUnit(6, 2, 102, Dir.top);
            createUnit(6, 3, 102, Dir.top);
        }

    }

}
