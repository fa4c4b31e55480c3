/*
 * Runs a grid puzzle game. At startup it builds three boards (6x6, 7x7 and 8x8) and restores stage
 * progress. From then on the current stage number decides which board is active, how large units
 * are drawn and which hard-coded layout is placed. Units are made from TableManager rows,
 * registered with BattleLib and bound to grid cells. A finished touch is raycast to a cell, and
 * that cell's unit is moved in a coroutine that blocks further input; BattleLib's end check then
 * advances the stage. Progress is kept in PlayerPrefs under the stage number as a string, with the
 * value "Open" or "Clear", and a counter spaces out calls to AdmobManager.AdForGameOver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Utilities;
using GameCore;
using GoogleMobileAds.Api;

public class GameManager : SingletonClassWithoutDontDestroy<GameManager>
{

    public static int distance = 2;

    [SerializeField] GameObject _optionPanel;
    public Sprite[] _PreviewSpriteList;

    /// <summary>
    /// The three boards are indexed [x, y] with x as the column and y as the row. Each is filled
    /// once by its Create method, and GetCurrentGrid picks one by currentStage, so code should
    /// reach cells through GetCurrentGrid rather than a fixed array.
    /// </summary>
    public Grid[,] gridNode;
    public Grid[,] grid7x7Node;
    public Grid[,] grid8x8Node;
    public GameObject gridBox;
    public GameObject grid7X7Box;
    public GameObject grid8X8Box;
    /// <summary>
    /// Set by GotoNextStage to match the active board. UpdateGridInit and UpdateGridEffect loop
    /// over exactly gridWidth by gridHeight cells, so these must never exceed the array that
    /// GetCurrentGrid returns for the same stage.
    /// </summary>
    public int gridWidth;
    public int gridHeight;
    /// <summary>
    /// Overwritten by each Create method as the cell spacing for its board. Because InitGrid calls
    /// Create8x8Grid last, the value left after startup is 0.9.
    /// </summary>
    public float gridSize;

    public GUIStyle lblStyle;
    public static string distanceType;
    /// <summary>
    /// Reused hit buffer, filled by the raycast in OnTouchEnded on every accepted touch.
    /// </summary>
    private RaycastHit Tclick;
    /// <summary>
    /// Pumped once per frame from LateUpdate; its EndedDelegate is wired to OnTouchEnded in Awake,
    /// so touches do nothing before Awake has run.
    /// </summary>
    private GameCore.TouchDispatcher touchDispatcher = new GameCore.TouchDispatcher();

    /// <summary>
    /// Cleared while a move coroutine is running and restored when it ends, so taps that arrive
    /// during a move or the clear animation are dropped in OnTouchEnded.
    /// </summary>
    public bool InputEnable = true;
    /// <summary>
    /// One-based stage number. It selects the board (up to 27 is 6x6, up to 45 is 7x7, above that
    /// 8x8), the unit scale and the layout in CreateUnitList. It is also the PlayerPrefs key for
    /// that stage's progress.
    /// </summary>
    public int currentStage = 1;
    public Text stageText;

    public GameObject StageList;
    public GameObject ContensRoot;
    /// <summary>
    /// Filled in Awake from the StageObject components under ContensRoot, in hierarchy order; entry
    /// i stands for stage i + 1.
    /// </summary>
    public StageObject[] StageObjectList;

    public GameObject[] TutorialObjectList;

    public GameObject GridRoot;
    public GameObject Grid7x7Root;
    public GameObject Grid8x8Root;

    /// <summary>
    /// Counts toward the next AdForGameOver call. Awake seeds it with Random.Range(0, 4), an
    /// integer from 0 to 3, so the first call comes after two to five AddAdValue calls and every
    /// later one after five.
    /// </summary>
    int adValue;

    /// <summary>
    /// Highest stage number. It matches the last layout in CreateUnitList, and Next wraps back to 1
    /// once currentStage passes it.
    /// </summary>
    int maxStage = 54;

    protected override void Awake()
    {
        // The base singleton setup runs first, and the table is loaded before InitGrid or any
        // createUnit call reads animal rows.
        base.Awake();
        TableManager.LoadTable();
        InitGrid();
        // Upper bound is exclusive for the int overload, so the counter starts between 0 and 3
        // inclusive.
        adValue = UnityEngine.Random.Range(0, 4);
        touchDispatcher.EndedDelegate = OnTouchEnded;

        StageObjectList = ContensRoot.GetComponentsInChildren<StageObject>();
        // Stage 1 is always made playable on first launch, so ShowStageList has at least one open
        // entry and the loop below has a stage to settle on.
        if (!PlayerPrefs.HasKey("1"))
        {
            PlayerPrefs.SetString("1", "Open");
            PlayerPrefs.Save();
        }

        // Numbers every stage entry and locks it visually. Both branches assign currentStage, and
        // the loop runs upward, so the result is the highest stage whose save is "Clear" or
        // "Open". For example, stages 1 to 3 "Clear" and stage 4 "Open" leave currentStage at 4.
        // Missing keys read back as an empty string and match neither branch.
        for (int i = 0; i < StageObjectList.Length; i++)
        {
            StageObjectList[i].StageIndex = (i + 1);
            StageObjectList[i].SetLock(true);
            StageObjectList[i].stageText.text = (i + 1).ToString();
            string saveStorage = PlayerPrefs.GetString((i + 1).ToString());

            if (saveStorage == "Clear")
            {
                currentStage = i + 1;
            }
            else if (saveStorage == "Open")
            {
                currentStage = i + 1;
            }
        }
    }

    void Start() {
        // Starts the banner coroutine on the AdmobManager singleton, which must already exist when
        // Start runs.
        StartCoroutine(AdmobManager.s_Instance._BannerShow());
    }

    /// <summary>
    /// Writes keys "0" through "53" as "Clear", saving after each one, and then writes key "54" as
    /// "Open". As a result stage 54 ends up "Open" rather than "Clear".
    /// </summary>
    public void LockFree() {
        for (int i = 0; i < maxStage; i++)
        {
            PlayerPrefs.SetString(i.ToString(), "Clear");
            PlayerPrefs.Save();
        }

        PlayerPrefs.SetString(maxStage.ToString(), "Open");
        PlayerPrefs.Save();
    }

    void InitGrid() {
        // All three boards are built up front and only switched on and off later, so a stage
        // change never instantiates cells. The call order leaves gridSize at the 8x8 spacing.
        CreateGrid();

        Create7x7Grid();

        Create8x8Grid();
    }

    IEnumerator _BannerShow() {
        string AdUnitID = "ca-app-pub-0000000000000000/0000000000";
        // Loads a standard-size banner anchored to the bottom of the screen and shows it two
        // seconds after the load request is issued. The wait is fixed and does not depend on
        // whether the load has finished.
        BannerView _banner = new BannerView(AdUnitID, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder()
                                .Build();

        // Load the banner with the request.
        _banner.LoadAd(request);

        yield return new WaitForSeconds(2.0f);
        _banner.Show();
    }

    public void ShowRewardedAd()
    {
        // If the "rewardedVideo" placement is not ready, nothing is shown and HandleShowResult is
        // never called.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        // Only logs the outcome; none of the three results changes game state here.
        switch (result)
        {
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void AddAdValue() {
        adValue++;

        // When the counter reaches 5 the ad is requested and the counter restarts at 0. For
        // example, a counter at 3 reaches 5 on the second call.
        if (adValue >= 5) {
            AdmobManager.s_Instance.AdForGameOver();
            adValue = 0;
        }
    }


    public void Reset()
    {       
        // Counts one ad step, then rebuilds the board from the unchanged currentStage, so this
        // restarts the same stage rather than moving on.
        AddAdValue();
        GotoNextStage();
    }


    public void Next()
    {
        // Called after BattleLib reports the game is over. The stage just finished is marked
        // "Clear" before the number moves on.
        PlayerPrefs.SetString(currentStage.ToString(), "Clear");

        currentStage++;

        // Only unlocks a stage that has no key yet, so a stage already marked "Clear" is not
        // downgraded to "Open" when it is replayed.
        if (!PlayerPrefs.HasKey(currentStage.ToString()))
        {
            PlayerPrefs.SetString(currentStage.ToString(), "Open");
            PlayerPrefs.Save();
        }

        // The wrap check comes after the key write, so clearing stage 54 also stores key "55" as
        // "Open" before currentStage returns to 1. The board is not rebuilt here; GotoStage or
        // Reset must run GotoNextStage for the new stage.
        if (currentStage > maxStage)
        {
            currentStage = 1;
        }
    }

    public void GotoStage()
    {
        // The board and units are built for currentStage before the game panel is shown.
        GotoNextStage();
        MenuManager.s_Instance.ShowGamePanel();
    }

    public void SelectStage(int stageIndex) {
        // Only records the choice and switches menus; the board for this stage is built later by
        // GotoStage.
        currentStage = stageIndex;
        MenuManager.s_Instance.StageToLobbyPanel();
    }
    
    public void GotoLobby() {
        MenuManager.s_Instance.GameToLobbyPanel();
    }

    public void ShowStageList() {
        MenuManager.s_Instance.ShowStagePanel();

        // Refreshes each entry from its saved state. "Clear" shows the clear mark with a usable
        // button, "Open" shows a usable button with no mark, and anything else, including a
        // missing key that reads back as an empty string, shows the lock and hides the button.
        for (int i = 0; i < StageObjectList.Length; i++)
        {
            StageObjectList[i].stageText.text = (i + 1).ToString();
            string saveStorage = PlayerPrefs.GetString((i + 1).ToString());

            if (saveStorage == "Clear")
            {
                StageObjectList[i].stageClear.gameObject.SetActive(true);
                StageObjectList[i].stageLock.gameObject.SetActive(false);
                StageObjectList[i].button.SetActive(true);
            }
            else if(saveStorage == "Open")
            {
                StageObjectList[i].stageClear.gameObject.SetActive(false);
                StageObjectList[i].stageLock.gameObject.SetActive(false);
                StageObjectList[i].button.SetActive(true);
            }
            else
            {
                StageObjectList[i].stageLock.gameObject.SetActive(true);
                StageObjectList[i].stageClear.gameObject.SetActive(false);
                StageObjectList[i].button.SetActive(false);
            }
        }
    }

    public void HideStageList() {
        MenuManager.s_Instance.ShowGamePanel();
    }

    public void ShowOptionPopup() {
        _optionPanel.SetActive(true);
    }

    public void HideOptionPopup() {
        _optionPanel.SetActive(false);
    }

    public void ExitGame() {
        Application.Quit();
    }

    void createUnit(int x, int y, int index, Dir dir)
    {
        Debug.Log("create  index: " + index);

        // An index with no table row places nothing, so a layout entry with an unknown index is
        // silently skipped.
        var animal = TableManager.GetAnimalBase(index);
        if (animal == null)
            return;
        

        Vector3 pos = GetCurrentGrid(x, y).transform.position;
        // The prefab is loaded from Resources under Prefab/Unit/ by the row's Prefab_Name and
        // spawned at the world position of the target cell on the current board.
        GameObject unit = (Resources.Load("Prefab/Unit/" + animal.Prefab_Name) as GameObject).Spawn(pos);

        // Scale bands use the same stage thresholds as GetCurrentGrid and GotoNextStage (27 and
        // 45), which keeps units in step with the smaller cells: 1 on 6x6, 0.8 on 7x7, 0.7 on 8x8.
        // Changing a threshold in one place means changing all three.
        if (currentStage <= 27)
        {
            unit.transform.localScale = new Vector3(1, 1, 1);
        }
        else if (currentStage <= 45)
        {
            unit.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else
        {
            unit.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
                
        Debug.Log("prefab: " + animal.Prefab_Name);

        if (unit == null)
        {
            Debug.Log("create  index: " + index);
            return;
        }

        Entity entity = unit.GetComponent<Entity>();
        entity.SetDir(dir);
        // The entity is registered before the cell stores its ObjId, so BattleLib.GetEntity can
        // later turn the id held by the cell back into this entity.
        BattleLib.Instance.AddEntity(entity);

        // Several layouts place two units on one cell; stage 32, for example, puts index 3 and
        // then 102 on (2,2). The later call reassigns Common and the grid type for that cell.
        GetCurrentGrid(x, y).Common = entity.Common;

        if (!entity.Common)
        {
            GetCurrentGrid(x, y).SetChildUnit(entity.ObjId);
            GetCurrentGrid(x, y).SetChildFootPrint(entity.ObjId);
        }

        // Goal units mark their cell as a goal of their Type and are made immovable, so EntityMove
        // returns at once when such a cell is tapped.
        if (entity.Goal)
        {
            GetCurrentGrid(x, y).GoalGridType(entity.Type);
            entity.move = false;
        }
        else
        {
            GetCurrentGrid(x, y).SetGridType(entity.Type);
            GetCurrentGrid(x, y).UpdateGridEffect();
        }
    }
    
    void OnTouchEnded(Vector3 pos)
    {
        // Touches are dropped while a move or the clear sequence is in progress.
        if(!InputEnable)
        {
            return;
        }

        // The ray is built from Input.mousePosition, not from the pos argument. The result stays
        // in Tclick, and a miss leaves its collider null.
        Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out Tclick);
        if (Tclick.collider != null)
        {
            // The hit collider is expected to carry a Grid component, which is how a tap is turned
            // into board coordinates.
            int x = Tclick.collider.GetComponent<Grid>().X;
            int y = Tclick.collider.GetComponent<Grid>().Y;

            //말 무빙 사전 바인딩 후 bool 순서보장
            StartCoroutine(WaitUntilEntityMove(x, y));
        }
    }

    IEnumerator WaitUntilEntityMove(int x, int y) {
        bool moveComplete = false;
        // Input is disabled before the move starts, so no second tap can begin another move while
        // this one is still animating.
        InputEnable = false;
        // EntityMove calls the callback either straight away (empty cell, immovable unit or goal
        // unit) or when the entity finishes moving. If the callback never runs, WaitUntil never
        // passes and InputEnable stays false.
        EntityMove(x, y, () => { moveComplete = true;  });

        yield return new WaitUntil(() => (moveComplete == true));

        // Only a move that ends the game plays the clear sequence: half a second, the clear
        // object, another half second, the clear effect, and then Next advances the saved progress
        // and currentStage.
        if (BattleLib.Instance.CheckGameEnd())
        {
            yield return new WaitForSeconds(0.5f);

            MenuManager.s_Instance.GetGamePanel().ShowClearObject();
            yield return new WaitForSeconds(0.5f);
            MenuManager.s_Instance.GetGamePanel().ShowClearEffect();
            Next();
        }

        InputEnable = true;
    }

    void EntityMove(int x,  int y, System.Action callback)
    {
        long uniqueId = GetCurrentGrid(x, y).GetChildUnit();
        // A child unit id of zero or less means the cell holds no unit.
        if (uniqueId <= 0)
        {
            callback?.Invoke();
            return;
        }
            

        Entity entity = BattleLib.Instance.GetEntity(uniqueId);
        if (entity.move == false)
        {
            callback?.Invoke();
            return;
        }
            

        if (entity.Goal == true)
        {
            callback?.Invoke();
            return;
        }

        // The tutorial overlay is hidden only once a real move is about to start, not on taps that
        // do nothing.
        EndTutorial();

        entity.MoveEnitity(x, y, callback );
    }

    public void GotoNextStage()
    {        

      
        // The stage number shown is the one about to be built; Next must already have advanced
        // currentStage when this is used to go forward.
        stageText.text = currentStage.ToString();


        // BattleLib is reset before CreateUnitList registers the new stage's entities.
        BattleLib.Instance.Init();
        InputEnable = true;

        // Board size and the active root are chosen with the same thresholds as GetCurrentGrid, so
        // the loops in UpdateGridInit cover exactly the array that GetCurrentGrid returns. For
        // stage 30, for example, the loops run over 7 by 7 cells of grid7x7Node.
        if (currentStage <= 27)
        {
            gridWidth = 6;
            gridHeight = 6;
            
            GridRoot.SetActive(true);
            Grid7x7Root.SetActive(false);
            Grid8x8Root.SetActive(false);
            
        }
        else if (currentStage <= 45) //7x7
        {
            gridWidth = 7;
            gridHeight = 7;

            GridRoot.SetActive(false);
            Grid7x7Root.SetActive(true);
            Grid8x8Root.SetActive(false);
        }
        else
        {
            gridWidth = 8;
            gridHeight = 8;

            GridRoot.SetActive(false);
            Grid7x7Root.SetActive(false);
            Grid8x8Root.SetActive(true);

        }
        
        

        // Cells are reset before units are placed, since createUnit writes unit ids and types into
        // them. EndTutorial runs before CheckTutorial so that at most the current stage's overlay
        // is left showing.
        UpdateGridInit();
        CreateUnitList();
        EndTutorial();
        CheckTutorial();
    }

    /// <summary>
    /// Returns true, and plays the unit's goal effect, only when the cell holds a unit flagged as
    /// Goal; an empty cell or a non-goal unit gives false.
    /// </summary>
    public bool CheckGoalEntity(int x, int y)
    {
        long uniqueId = GetCurrentGrid(x, y).GetChildUnit();
        if (uniqueId <= 0)
            return false;

        Entity entity = BattleLib.Instance.GetEntity(uniqueId);

        if (entity.Goal == true)
        {
            entity.GoalEffect();
            return true;
        }

        return false;
    }

    void UpdateGridEffect()
    {
        // Visits every cell of the active board, column by column, and refreshes its effect.
        for (int i = 0; i < gridWidth; i++) //가로
        {
            for (int j = 0; j < gridHeight; j++)  //세로
            {
                GetCurrentGrid(i, j).UpdateGridEffect();
            }
        }
    }

    void UpdateGridInit()
    {
        for (int i = 0; i < gridWidth; i++) //가로
        {
            for (int j = 0; j < gridHeight; j++)  //세로
            {
                GetCurrentGrid(i, j).Init();
            }
        }
    }

  
    protected void LateUpdate()
    {

        // Drives touch handling once per frame; a finished touch reaches OnTouchEnded through the
        // delegate set in Awake.
        touchDispatcher.Update();


        if (Input.GetKeyUp(KeyCode.Escape))
        {
        }
    }

    /// <summary>
    /// Picks the board array by stage and does no bounds check, so coordinates must fit that board.
    /// Stages 1 to 27 allow 0 to 5, stages 28 to 45 allow 0 to 6, and later stages allow 0 to 7. An
    /// (x, y) of (7, 3) is valid only from stage 46 on.
    /// </summary>
    public Grid GetCurrentGrid(int x, int y) {
        if (currentStage <= 27)
        {
            return gridNode[x, y];
        }
        else if(currentStage <= 45)
        {
            return grid7x7Node[x, y];
        }
        else
        {
            return grid8x8Node[x, y];
        }
    }

    public void CheckTutorial() {
        // Stages 1, 2 and 3 map to TutorialObjectList entries 0, 1 and 2, so the list needs at
        // least three entries when those stages are loaded. Other stages show no tutorial.
        if (currentStage == 1) {
            TutorialObjectList[0].SetActive(true);
        } else if (currentStage == 2) {
            TutorialObjectList[1].SetActive(true);
        } else if (currentStage == 3) {
            TutorialObjectList[2].SetActive(true);
        }
    }

    public void EndTutorial()
    {
        // Hides every tutorial object that is active, whichever stage turned it on.
        for (int i = 0; i < TutorialObjectList.Length; i++)
        {
            if (TutorialObjectList[i].activeSelf)
            {
                TutorialObjectList[i].SetActive(false);
            }
        }
    }

    void CreateGrid() {
        gridSize = 1.2f;
        // Each cell is cloned from the gridBox template and placed at the template position plus
        // gridSize times (i, j), with z set to 0. With a spacing of 1.2, cell (5,5) sits 6.0 units
        // right of and above the template.
        gridNode = new Grid[6, 6];

        for (int j = 0; j < 6; j++) //세로
        {
            for (int i = 0; i < 6; i++) //가로
            {
                gridNode[i, j] = Instantiate(gridBox).GetComponent<Grid>();
                gridNode[i, j].transform.position = new Vector2(gridBox.transform.position.x + (gridSize * i), gridBox.transform.position.y + (gridSize * j));
                gridNode[i, j].name = i + "," + j;
                gridNode[i, j].X = i;
                gridNode[i, j].Y = j;
                // Parenting happens after positioning; assigning transform.parent keeps the world
                // position, so cells stay where they were placed.
                gridNode[i, j].gameObject.transform.parent = GridRoot.transform;
                gridNode[i, j].gameObject.SetActive(true);
            }
        }
    }

    void Create7x7Grid() {
        // A spacing of 1.05 puts cell (6,6) 6.3 units from the template on each axis.
        gridSize = 1.05f;
        grid7x7Node = new Grid[7, 7];

        for (int j = 0; j < 7; j++) //세로
        {
            for (int i = 0; i < 7; i++) //가로
            {
                grid7x7Node[i, j] = Instantiate(grid7X7Box).GetComponent<Grid>();
                grid7x7Node[i, j].transform.position = new Vector2(grid7X7Box.transform.position.x + (gridSize * i), grid7X7Box.transform.position.y + (gridSize * j));
                grid7x7Node[i, j].name = i + "," + j;
                grid7x7Node[i, j].X = i;
                grid7x7Node[i, j].Y = j;
                grid7x7Node[i, j].gameObject.transform.parent = Grid7x7Root.transform;
                grid7x7Node[i, j].gameObject.SetActive(true);
            }
        }
    }

    void Create8x8Grid() {
        // A spacing of 0.9 puts cell (7,7) 6.3 units from the template, the same span as the 7x7
        // board.
        gridSize = 0.9f;
        grid8x8Node = new Grid[8, 8];

        for (int j = 0; j < 8; j++) //세로
        {
            for (int i = 0; i < 8; i++) //가로
            {
                grid8x8Node[i, j] = Instantiate(grid8X8Box).GetComponent<Grid>();
                grid8x8Node[i, j].transform.position = new Vector2(grid8X8Box.transform.position.x + (gridSize * i), grid8X8Box.transform.position.y + (gridSize * j));
                grid8x8Node[i, j].name = i + "," + j;
                grid8x8Node[i, j].X = i;
                grid8x8Node[i, j].Y = j;
                grid8x8Node[i, j].gameObject.transform.parent = Grid8x8Root.transform;
                grid8x8Node[i, j].gameObject.SetActive(true);
            }
        }
    }

    void CreateUnitList()
    {
       #region STAGE1

        // Each stage has a fixed layout given as column, row, table index and starting direction.
        // Indices 1 to 8 and 100 and above are rows looked up through TableManager. A stage number
        // with no branch here places nothing. Call order matters where two calls share a cell,
        // because createUnit's later call overwrites the cell's settings.
        if (currentStage == 1) //lv1
        {
            //냠
            createUnit(1, 3, 1, Dir.right);

            //와그작 시작방향 dir고정
            createUnit(4, 3, 2, Dir.top);
        }

        //와그작 1
        else if (currentStage == 2)
        {
            createUnit(1, 2, 1, Dir.right);
            createUnit(3, 4, 2, Dir.top);

            //냠
            createUnit(4, 2, 100, Dir.top);
        }

        //와그작 2
        else if (currentStage == 3)
        {
            createUnit(5, 3, 1, Dir.left);
            createUnit(2, 3, 2, Dir.top);
            createUnit(4, 0, 3, Dir.top);
            createUnit(2, 2, 4, Dir.top);
        }

        //와그작 2
        else if (currentStage == 4)
        {
            createUnit(2, 1, 1, Dir.left);
            createUnit(4, 0, 2, Dir.top);
            createUnit(3, 2, 3, Dir.bottom);
            createUnit(5, 2, 4, Dir.top);

            //냠
            createUnit(0, 1, 100, Dir.top);
        }

        //와그작 2
        else if (currentStage == 5)
        {
            createUnit(0, 5, 1, Dir.right);
            createUnit(0, 4, 2, Dir.top);
            createUnit(4, 2, 3, Dir.top);
            createUnit(3, 2, 4, Dir.top);
        }

        //와그작 3
        else if (currentStage == 6)
        {
            createUnit(4, 3, 1, Dir.bottom);
            createUnit(2, 3, 2, Dir.top);
            createUnit(1, 3, 3, Dir.top);
            createUnit(3, 3, 4, Dir.top);

            createUnit(0, 1, 100, Dir.top);
            createUnit(4, 1, 101, Dir.top);
            createUnit(5, 5, 104, Dir.top);
        }

        //와그작 4th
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

        //와그작 5
        else if (currentStage == 8)
        {
            createUnit(3, 0, 1, Dir.top);
            createUnit(4, 5, 2, Dir.top);
            createUnit(3, 5, 3, Dir.bottom);
            createUnit(2, 2, 4, Dir.top);

            createUnit(1, 3, 100, Dir.top);
            createUnit(2, 3, 104, Dir.top);
        }

        //와그작 6
        else if (currentStage == 9)
        {
            createUnit(2, 3, 1, Dir.bottom);
            createUnit(0, 5, 2, Dir.top);
            createUnit(1, 0, 3, Dir.right);
            createUnit(4, 2, 4, Dir.top);


            createUnit(0, 1, 101, Dir.top);
            createUnit(1, 2, 105, Dir.top);
            createUnit(4, 0, 100, Dir.top);
            createUnit(3, 5, 104, Dir.top);
        }

        //와그작 7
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

        //와그작 1
        else if (currentStage == 11)
        {
            createUnit(4, 3, 1, Dir.left);
            createUnit(2, 4, 2, Dir.top);
            createUnit(0, 3, 3, Dir.right);
            createUnit(2, 5, 4, Dir.top);
        }

        //와그작 2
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

        //와그작 1
        else if (currentStage == 13)
        {
            createUnit(4, 2, 1, Dir.left);
            createUnit(1, 2, 2, Dir.top);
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

        //와그작 2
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

        //와그작 3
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
            createUnit(5, 2, 101, Dir.top);
        }

        //와그작 4th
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

        //와그작 5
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

        //와그작 6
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

        //와그작 7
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

        #endregion
        #region STAGE2

        //해바라기 1
        else if (currentStage == 21)
        {
            // Stage 21 is the first layout that uses table indices 7 and 8; stages 22 to 27 mix
            // them with indices 1 to 6.
            createUnit(0, 3, 7, Dir.right);
            createUnit(5, 3, 8, Dir.top);
        }


        //해바라기 1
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

            createUnit(2, 2, 102, Dir.top);
            createUnit(2, 3, 102, Dir.top);
            createUnit(3, 2, 102, Dir.top);
            createUnit(3, 3, 102, Dir.top);
        }

        #endregion

        #region STGAE3

        else if(currentStage == 28) //격
        {
            // Stage 28 is the first stage on the 7x7 board, although its coordinates stay within 0
            // to 5; units here are drawn at 0.8 scale.
            createUnit(2, 4, 1, Dir.right);
            createUnit(2, 5, 2, Dir.top);
            createUnit(0, 3, 3, Dir.right);
            createUnit(5, 5, 4, Dir.top);
            createUnit(3, 0, 5, Dir.right);
            createUnit(1, 4, 6, Dir.top);
            createUnit(4, 0, 7, Dir.right);
            createUnit(4, 4, 8, Dir.top);
        }

        else if (currentStage == 29) //격
        {
            createUnit(4, 2, 1, Dir.left);
            createUnit(5, 3, 2, Dir.top);
            createUnit(2, 3, 3, Dir.bottom);
            // Column 6 exists only on the 7x7 and 8x8 boards, so this layout depends on the stage
            // being above 27.
            createUnit(6, 3, 4, Dir.top);
            createUnit(5, 6, 5, Dir.bottom);
            createUnit(3, 4, 6, Dir.top);           
            createUnit(5, 5, 7, Dir.left);
            createUnit(0, 6, 8, Dir.top);
        }

        else if (currentStage == 30) //격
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

        else if (currentStage == 31) //격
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

        else if (currentStage == 32) //격
        {
            createUnit(6, 5, 1, Dir.bottom);
            createUnit(5, 5, 2, Dir.top);
            // (2,2) also receives index 102 further down this branch, so the cell ends up with the
            // second unit's Common flag and grid type.
            createUnit(2, 2, 3, Dir.top);
            createUnit(1, 5, 4, Dir.top);
            createUnit(4, 2, 5, Dir.left);
            createUnit(0, 4, 6, Dir.top);
            createUnit(6, 0, 7, Dir.top);
            createUnit(5, 1, 8, Dir.top);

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

        else if (currentStage == 33) //격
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

        else if (currentStage == 34) //격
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

        else if (currentStage == 35) //격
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

        else if (currentStage == 36) //격
        {
            createUnit(5, 4, 1, Dir.right);
            createUnit(4, 6, 2, Dir.top);
            createUnit(4, 0, 3, Dir.top);
            createUnit(5, 0, 4, Dir.top);
            createUnit(0, 1, 5, Dir.right);
            createUnit(0, 5, 6, Dir.top);
            createUnit(6, 0, 7, Dir.top);
            createUnit(1, 6, 8, Dir.top);

            createUnit(0, 0, 100, Dir.top);
            createUnit(1, 1, 102, Dir.top);
            createUnit(2, 2, 101, Dir.top);
            createUnit(3, 3, 102, Dir.top);
            createUnit(4, 4, 104, Dir.top);
            createUnit(5, 5, 102, Dir.top);
            createUnit(6, 6, 105, Dir.top);

        }

        //이게 번호순서라는 것 기억해둘 것
        else if (currentStage == 37) //격
        {
            createUnit(2, 3, 1, Dir.top);
            createUnit(1, 0, 2, Dir.top);
            createUnit(3, 3, 3, Dir.top);
            createUnit(6, 6, 4, Dir.top);
            createUnit(3, 4, 5, Dir.bottom);
            createUnit(1, 4, 6, Dir.top);
            createUnit(4, 3, 7, Dir.bottom);
            createUnit(4, 5, 8, Dir.top);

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

        else if (currentStage == 38) //격 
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

        else if (currentStage == 39) //격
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

        else if (currentStage == 40) //격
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
            createUnit(6, 3, 102, Dir.top);
        }

        else if (currentStage == 41) //격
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

        else if (currentStage == 42) //격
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

        else if(currentStage == 43) //격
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

        else if (currentStage == 44) //격
        {
            createUnit(2, 3, 1, Dir.right);
            createUnit(1, 2, 2, Dir.top);
            createUnit(1, 4, 3, Dir.right);
            createUnit(0, 4, 4, Dir.top);
            createUnit(5, 1, 5, Dir.left);
            createUnit(3, 5, 6, Dir.top);
            createUnit(3, 3, 7, Dir.left);
            createUnit(6, 0, 8, Dir.top);

            // (2,3) and (3,3) already hold indices 1 and 7 from above; these index 102 calls land
            // on the same cells and are applied after them.
            createUnit(2, 3, 102, Dir.top);
            createUnit(3, 3, 102, Dir.top);
            createUnit(5, 3, 102, Dir.top);

            createUnit(0, 6, 101, Dir.top);
            createUnit(6, 4, 105, Dir.top);
        }

        else if (currentStage == 45) //격
        {
            createUnit(3, 4, 1, Dir.right);
            createUnit(1, 5, 2, Dir.top);
            createUnit(4, 3, 3, Dir.left);
            createUnit(4, 1, 4, Dir.top);
            createUnit(4, 4, 5, Dir.top);
            createUnit(2, 2, 6, Dir.top);
            createUnit(3, 3, 7, Dir.top);
            createUnit(6, 3, 8, Dir.top);

            // All four of these cells already hold a unit from the first block, (3,3), (3,4),
            // (4,3) and (4,4) carrying indices 7, 1, 3 and 5, and index 102 is applied over each.
            createUnit(3, 3, 102, Dir.top);
            createUnit(3, 4, 102, Dir.top);
            createUnit(4, 3, 102, Dir.top);
            createUnit(4, 4, 102, Dir.top);
            createUnit(1, 1, 104, Dir.top);
        }
        #endregion

        #region STAGE4

        else if (currentStage == 46) //국
        {
            // Stage 46 is the first stage on the 8x8 board, where column and row 7 become valid
            // and units are drawn at 0.7 scale.
            createUnit(3, 2, 1, Dir.top);
            createUnit(7, 3, 2, Dir.top);
            createUnit(5, 3, 3, Dir.left);
            createUnit(5, 2, 4, Dir.top);
            createUnit(0, 2, 5, Dir.top);
            createUnit(6, 0, 6, Dir.top);
            createUnit(7, 4, 7, Dir.left);
            createUnit(1, 7, 8, Dir.top);
        }

        else if (currentStage == 47) //국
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

        else if (currentStage == 48) //국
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

        else if (currentStage == 49) //국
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

        //해바라기
        else if (currentStage == 50) //격
        {
            createUnit(2, 4, 1, Dir.top);
            createUnit(4, 4, 2, Dir.top);
            createUnit(7, 4, 3, Dir.top);
            createUnit(3, 7, 4, Dir.top);
            createUnit(2, 3, 5, Dir.top);
            createUnit(2, 7, 6, Dir.top);
            createUnit(1, 0, 7, Dir.right);
            createUnit(5, 1, 8, Dir.top);

            createUnit(0, 0, 100, Dir.top);
            createUnit(7, 0, 101, Dir.top);
            createUnit(0, 7, 104, Dir.top);
            createUnit(7, 7, 105, Dir.top);
        }

        //구멍
        else if (currentStage == 51) //격
        {
            createUnit(4, 1, 1, Dir.left);
            createUnit(6, 1, 2, Dir.top);
            createUnit(0, 3, 3, Dir.top);
            createUnit(2, 2, 4, Dir.top);
            createUnit(5, 2, 5, Dir.left);
            createUnit(3, 4, 6, Dir.top);
            createUnit(1, 1, 7, Dir.top);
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
        else if (currentStage == 52) //국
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

        //해바라기 2 꽉 찼을 때 보여지는 것
        else if (currentStage == 53) //격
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

        //구멍1
        else if (currentStage == 54) //격
        {
            // Stage 54 equals maxStage and is the last layout; clearing it makes Next wrap
            // currentStage back to 1.
            createUnit(2, 6, 1, Dir.bottom);
            createUnit(2, 2, 2, Dir.top);
            createUnit(6, 3, 3, Dir.left);
            createUnit(3, 0, 4, Dir.top);
            createUnit(4, 5, 5, Dir.left);
            createUnit(0, 3, 6, Dir.top);
            createUnit(5, 0, 7, Dir.top);
            createUnit(1, 6, 8, Dir.top);

            createUnit(1, 4, 102, Dir.top);
            createUnit(2, 4, 102, Dir.top);
            createUnit(1, 5, 102, Dir.top);
            createUnit(2, 5, 102, Dir.top);

            createUnit(5, 2, 102, Dir.top);
            createUnit(5, 3, 102, Dir.top);
            createUnit(6, 2, 102, Dir.top);
            createUnit(6, 3, 102, Dir.top);
        }

        #endregion


    }
}
