/*
 * Builds and runs one level screen: a 6 by 4 grid of cells, a 13 by 9 lattice of points, and the
 * halos, blocks and start point read from MapData for the current id. Open creates the panel and
 * stores the id. Awake then calls RefreshForm, which clears the old level through Reset, rebuilds
 * the grid and the points, and ends with LoadData. Each object placed on screen is also registered
 * with PlayManager. The rects, stars and halos dictionaries and the drags list are the lookups
 * that the drawing methods (DrawLine, DrawSun, DrawHalo, ClearDraw) and StepPass use afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

class MainUI : UILogicBase
{
    private static MainUI _instance;
    /// <summary>
    /// Current level number. It is set by Open, moved by NextForm, GoClick and BackClick, and used
    /// as the key into MapData and GameData.
    /// </summary>
    public int id = 0;
    /// <summary>
    /// Copied from the level's saved GameData entry in RefreshForm; a value of 1 hides the forward
    /// button. StepPass sets it to 2.
    /// </summary>
    int status = 0;
    int count = 0;
    /// <summary>
    /// Grid cells keyed by i * 4 + j (row times 4 plus column), so keys run from 0 to 23.
    /// </summary>
    Dictionary<int, GameObject> rects = new Dictionary<int, GameObject>();
    /// <summary>
    /// Lattice points keyed by column + row * 9. Only points whose row and column parity differ are
    /// created, so many keys in that range are absent.
    /// </summary>
    Dictionary<int, GameObject> stars = new Dictionary<int, GameObject>();
    List<GameObject> lines = new List<GameObject>();
    Dictionary<int, GameObject> halos = new Dictionary<int, GameObject>();
    List<GameObject> drags = new List<GameObject>();
    /// <summary>
    /// Local origin of the point lattice. DrawLine uses it with s2, which equals the 65-unit
    /// spacing of the lattice loop, so a line starts exactly on a point.
    /// </summary>
    float sx = -260;
    float sy = 390;

    float s1 = 60;
    float s2 = 65;

    LightLine start = new LightLine();

    public MainUI() { 

    }

    /// <summary>
    /// Created on first access and reused after that, so the registry in UILogicManager and the
    /// callers here share one object.
    /// </summary>
    public static MainUI Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MainUI();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The id is set after CreatePanel. Awake, which reads the id, depends on running after this
    /// assignment.
    /// </summary>
    public void Open(int id)
    {
        PanelManager.Instance.CreatePanel(EUILogicType.MainUI);
        this.id = id;
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        RefreshForm();
        TalkingDataManager.GetInstance().TDOnBegin(id.ToString());
    }

    /// <summary>
    /// Returns false, leaving PlayManager untouched, when MapData has no level for the id. It must
    /// run after RefreshForm has filled stars and rects, because halos and blocks whose keys are
    /// not in those lookups are skipped.
    /// </summary>
    public bool LoadData() {
        if (!Singleton<MapData>.Instance.Data.ContainsKey(id)) {
            return false;
        }
        MapLevel data = Singleton<MapData>.Instance.Data[id];

        Transform halostf = transform.Find("info/halos");

        foreach (int hk in data.Halos) {
            if (!stars.ContainsKey(hk)) {
                continue;
            }
            // Templates are switched on before cloning and off afterwards. Instantiate copies the
            // active flag, so the clone is visible while the template stays hidden.
            GameObject halo = transform.Find("info/cycle").gameObject;
            halo.SetActive(true);
            GameObject newobj = (GameObject)GameObject.Instantiate(halo);
            newobj.transform.parent = halostf;
            newobj.name = "cycle_" + hk.ToString();
            newobj.transform.localScale = Vector3.one;
            // The halo copies the position of the point with the same key, so halo keys share the
            // point numbering.
            newobj.transform.localPosition = stars[hk].transform.localPosition;
            halo.SetActive(false);
            halos.Add(hk, newobj);
            Singleton<PlayManager>.Instance.AddHalo(hk);
        }

        foreach (KeyValuePair<int,int> kv in data.Blocks) {
            if (!rects.ContainsKey(kv.Key)) {
                continue;
            }

            // Block value 0 hides the cell. Values 1 to 4 place a block with their own sprite and
            // tag. Only 1 and 3 get ItemDragDropItem, so only those blocks can be dragged. Any
            // other value still makes a block, with no sprite change and no tag.
            if (kv.Value == 0) {
                rects[kv.Key].SetActive(false);
            }
            else {
                GameObject drag = transform.Find("info/item").gameObject;
                drag.SetActive(true);
                GameObject newobj = (GameObject)GameObject.Instantiate(drag);
                newobj.transform.parent = rects[kv.Key].transform;
                newobj.name = "drag_" + kv.Key.ToString();
                newobj.transform.localScale = Vector3.one;
                newobj.transform.localPosition = Vector3.zero;
                UIPanel up = newobj.AddComponent<UIPanel>();
                // A separate panel with depth 5 draws the block above the grid cells.
                up.depth = 5;
                UISprite sp = newobj.transform.Find("bg").GetComponent<UISprite>();
                sp.color = new Color(0.9f, 0.9f, 0.9f, 0.9f);
                if (kv.Value == 1) {
                    sp.spriteName = "square2";
                    newobj.AddComponent<ItemDragDropItem>();
                    newobj.tag = "rect1";
                }
                else if (kv.Value == 2) {
                    sp.spriteName = "square4";
                    newobj.tag = "rect2";
                }
                else if (kv.Value == 3) {
                    sp.spriteName = "square6";
                    newobj.AddComponent<ItemDragDropItem>();
                    newobj.tag = "rect3";
                }
                else if (kv.Value == 4) {
                    sp.spriteName = "square5";
                    newobj.tag = "rect4";
                }
                drag.SetActive(false);
                drags.Add(newobj);
            }
            // Runs for each block key that exists in rects, including value 0, so PlayManager gets
            // every block type.
            Singleton<PlayManager>.Instance.UpdateRect(kv.Key,kv.Value);
        }

        this.start = new LightLine();
        start.Angle = data.Angle;
        start.X = data.X;
        start.Y = data.Y;
        // The start segment always has length 20, whatever the level data holds.
        start.Lenth = 20;
        Singleton<PlayManager>.Instance.Point = start;
        DrawSun(start.X,start.Y,start.Angle);
        // Runs last, after the start point and all blocks are registered, so the recalculated
        // lights see the full level.
        Singleton<PlayManager>.Instance.RefreshLights();
        
        return true;
    }

    /// <summary>
    /// Rebuilds the whole level screen. Reset destroys the old objects before the lookups are
    /// cleared, so the loops in Reset still find them. The PlayManager stores are emptied before
    /// being refilled.
    /// </summary>
    public void RefreshForm() {
        Singleton<ComputeManager>.Instance.GameStartSound();
        Reset();
        rects.Clear();
        stars.Clear();
        lines.Clear();
        halos.Clear();
        drags.Clear();
        Singleton<PlayManager>.Instance.ClearLight();
        Singleton<PlayManager>.Instance.ClearRect();
        Singleton<PlayManager>.Instance.ClearStar();
        Singleton<PlayManager>.Instance.ClearHalo();
        Singleton<PlayManager>.Instance.ClearResult();
        // Assumes that GameData already has an entry for the id.
        status = Singleton<GameData>.Instance.Datas[id].status;

        mono.AddClick(transform.Find("btnBack").gameObject, BackClick);
        mono.AddClick(transform.Find("btnMenu").gameObject, MenuClick);
        mono.AddClick(transform.Find("btnGo").gameObject, GoClick);

        transform.Find("head/value").GetComponent<UILabel>().text = id.ToString();
        // Level 1 hides Back. Level 40 hides Go and leaves Back as it was. Every other level shows
        // both. The status check below can still hide Go.
        if (id == 1) {
            transform.Find("btnBack").gameObject.SetActive(false);
            transform.Find("btnGo").gameObject.SetActive(true);
        }
        else if (id == 40) {
            transform.Find("btnGo").gameObject.SetActive(false);
        }
        else {
            transform.Find("btnBack").gameObject.SetActive(true);
            transform.Find("btnGo").gameObject.SetActive(true);
        }

        if (status == 1) {
            transform.Find("btnGo").gameObject.SetActive(false);
        }

        // The board keeps one container across level changes, emptied of the old level's cells.
        ItemDragContainer container = transform.Find("info/rects").gameObject.GetComponent<ItemDragContainer>();
        if (container == null) {
            container = transform.Find("info/rects").gameObject.AddComponent<ItemDragContainer>();
        }
        if(container==null){
			return ;
		}
        container.cells.Clear();

        float startX = -200;
        float startY = 330;
        Transform rectstf = transform.Find("info/rects");

        for (int i = 0; i < 6; i++) {
            for (int j = 0; j < 4; j++) {
                // Worked example: for row i = 1 and column j = 2, x = -200 + 5 + 260 = 65, y = 330
                // - 5 - 130 = 195, and the key is 6.
                float x = startX + 5 + 130 * j;
                float y = startY - 5 - 130 * i;
                int ri = i * 4 + j;
                GameObject rect = transform.Find("info/item").gameObject;
                rect.SetActive(true);
                GameObject newobj = (GameObject)GameObject.Instantiate(rect);
                newobj.transform.parent = rectstf;
                // The cell's name is its key as text, and the same string keys the container, so
                // dragged items can be matched back to the grid.
                newobj.name = ri.ToString();
                newobj.transform.localScale = Vector3.one;
                newobj.transform.localPosition = new Vector3(x,y,0);
                newobj.transform.Find("bg").GetComponent<UISprite>().color = new Color(0.549f, 0.549f, 0.549f, 0.784f);
                newobj.tag = "cell";
                newobj.GetComponent<BoxCollider>().isTrigger = false;
                rect.SetActive(false);
                rects.Add(ri, newobj);
                container.cells.Add(newobj.name, newobj);
                // Every cell starts in PlayManager as an empty reflect of type 0. LoadData later
                // overwrites the cells that hold blocks.
                Singleton<PlayManager>.Instance.AddRect(ri, new Reflect(ri, 0));

                newobj.transform.Find("value").GetComponent<UILabel>().text = ri.ToString();
            }
        }

        // These locals hide the fields with the same values. DrawLine uses the fields, so both
        // place points the same way.
        float sx = -260;
        float sy = 390;
        Transform starstf = transform.Find("info/stars");
        int xx = 0;
        int yy = 0;

        for (int i = 0; i < 13; i++) {
            for (int j = 0; j < 9; j++) {
                // Even columns get a 50 by 100 sprite and odd columns a 100 by 50 sprite.
                if (j % 2 == 0) {
                    xx = 50;
                    yy = 100;
                }
                else 
                {
                    xx = 100;
                    yy = 50;
                }

                // Keeps only points where the row and column parity differ. For example, row 0
                // column 1 is kept at (-195, 390) with key 1, and row 0 column 0 is skipped.
                if (j % 2 != i % 2) {
                    float x = sx + 65 * j;
                    float y = sy - 65 * i;
                    GameObject star = transform.Find("info/point").gameObject;
                    GameObject newobj = (GameObject)GameObject.Instantiate(star);
                    newobj.transform.parent = starstf;
                    newobj.name = "l_" + i.ToString() + "_" + j.ToString();
                    newobj.transform.localScale = Vector3.one;
                    newobj.transform.localPosition = new Vector3(x, y, 0);
                    newobj.GetComponent<UISprite>().width = xx;
                    newobj.GetComponent<UISprite>().height = yy;
                    // The key is column + row * 9, which is the same formula DrawLine and DrawSun
                    // use as y * 9 + x.
                    stars.Add(j + i * 9, newobj);
                    // The point template is never switched on here, so each clone starts in the
                    // template's state. Points are shown only when drawing methods activate them.
                    star.SetActive(false);
                    Singleton<PlayManager>.Instance.AddStar(j,i);

                    newobj.transform.Find("value").GetComponent<UILabel>().text = (j + i * 9).ToString();
                }
            }
        }

        LoadData();
    }

    public void NextForm() {
        id++;
        RefreshForm();
    }

	void Update () {
	
	}

    void ShowTarget(List<string> targets) {
        
    }

    void ShowResult(int index,string sign,string result) {
        
    }

    public void BackClick(GameObject go) {
        // Clamped at 1, so Back on level 1 reloads the same level.
        id--;
        if (id < 1) {
            id = 1;
        }
        RefreshForm();
    }

    public void BtnClick(GameObject go) {
    }

    public void MenuClick(GameObject go) {
        RecordUI.Instance.Open();
        CloseUI();
    }

    public void GoClick(GameObject go) {
        // Clamped at 40, the last level.
        id++;
        if (id > 40) {
            id = 40;
        }
        Singleton<ComputeManager>.Instance.Advertising();
        RefreshForm();
    }

    public void ItemDrag(GameObject go) { 
        
    }

    /// <summary>
    /// Places one line sprite at lattice point (x, y) and shows that point. The rotation (angle -
    /// 1) * 90 + 45 gives 45 degrees for angle 1 and 135 for angle 2. The width is 130 * len *
    /// 1.414 / 2, so len 1 gives 91.91, stored as 91.
    /// </summary>
    public void DrawLine(int id,int x,int y,int len,int angle) {
        Transform lines = transform.Find("info/lines");
        UISprite line = transform.Find("info/line").gameObject.GetComponent<UISprite>();
        if (line == null) {
            return;
        }
        line.gameObject.SetActive(true);

        float x1 = sx + s2 * x;
        float y1 = sy - s2 * y;

        UISprite sprite = (UISprite)GameObject.Instantiate(line);
        sprite.transform.parent = lines;
        sprite.gameObject.transform.localPosition = new Vector3(x1,y1,0);
        sprite.gameObject.transform.localRotation = Quaternion.Euler(0, 0, (angle - 1) * 90 + 45);
        sprite.gameObject.transform.localScale = Vector3.one;
        sprite.name = id.ToString();
		float xx = 130 * len * 1.414f / 2;
        sprite.height = 40;
        sprite.width = (int)xx;
        line.gameObject.SetActive(false);

        int skey = y * 9 + x;
        if (stars.ContainsKey(skey)) {
            stars[skey].SetActive(true);
        }
    }

    /// <summary>
    /// Shows the start point and the light sprite at it, and hides the grid cell under it. The cell
    /// is found by halving the point coordinates and clamping them to the grid: point (8, 3) gives
    /// rx 4, clamped to 3, and ry 1, so cell key 7. Angles 1 and 3 use light1; angles 2 and 4 use
    /// light2.
    /// </summary>
    public void DrawSun(int x,int y,int angle) {
        int skey = y * 9 + x;
        if (!stars.ContainsKey(skey)) {
            return;
        }
        stars[skey].SetActive(true);
        GameObject light = null;

        int rx = x / 2;
        int ry = y / 2;

        if (rx >= 4) {
            rx = 3;
        }
        if (ry >= 6) {
            ry = 5;
        }


        if (angle == 2 || angle == 4) {
            light = transform.Find("info/light2").gameObject;
        }
        else if(angle == 1 || angle == 3) {
            light = transform.Find("info/light1").gameObject;
        }
        light.SetActive(true);
        light.transform.localPosition = stars[skey].transform.localPosition;
        int rkey = rx + ry * 4;
        rects[rkey].SetActive(false);
    }

    /// <summary>
    /// Shows the inner bg of the halo placed for this key. Keys with no halo are ignored.
    /// </summary>
    public void DrawHalo(int key) {
        if (!halos.ContainsKey(key)) {
            return;
        }
        GameObject halo = halos[key].transform.Find("bg").gameObject;
        halo.SetActive(true);
    }

    /// <summary>
    /// Hides every point and halo highlight and destroys all drawn line sprites, while leaving the
    /// grid and the blocks in place.
    /// </summary>
    public void ClearDraw() {
        foreach (KeyValuePair<int,GameObject> kv in stars) {
            kv.Value.SetActive(false);
        }
        Transform linestf = transform.Find("info/lines");
        if (linestf) {
            NGUITools.DestroyChildren(linestf);
        }
        foreach (GameObject kv in lines) {
            GameObject.Destroy(kv);
        }
        lines.Clear();

        foreach (KeyValuePair<int, GameObject> kv in halos) {
            GameObject halo = kv.Value.transform.Find("bg").gameObject;
            halo.SetActive(false);
        }
    }

    /// <summary>
    /// Freezes the board by removing each placed block's collider, and swaps rect1 blocks to their
    /// finished sprite. It then shows the result and unlocks the next level. When the next level
    /// has no GameData entry, one is created with status 1. GameData is saved only when something
    /// changed.
    /// </summary>
    public void StepPass() {
        Singleton<ComputeManager>.Instance.GameWinSound();
        foreach (GameObject drag in drags) {
            BoxCollider bc = drag.GetComponent<BoxCollider>();
            GameObject.Destroy(bc);
            if (drag.tag == "rect1") {
                drag.transform.Find("bg").GetComponent<UISprite>().spriteName = "square3";
            }
        }
        transform.Find("result").gameObject.SetActive(true);
        status = 2;
        if (status == 2 && id < 40) {
            transform.Find("btnGo").gameObject.SetActive(true);
        }
        TalkingDataManager.GetInstance().TDOnCompleted(id.ToString());
        bool change = false;
        if (Singleton<GameData>.Instance.Datas.ContainsKey(id)) {
            if (Singleton<GameData>.Instance.Datas[id].status == 1) {
                Singleton<GameData>.Instance.Datas[id].status = 2;
                change = true;
            }
            if (id < 40) {
                if (Singleton<GameData>.Instance.Datas.ContainsKey(id + 1)) {
                    if (Singleton<GameData>.Instance.Datas[id].status == 1) {
                        Singleton<GameData>.Instance.Datas[id].status = 2;
                        change = true;
                    }
                }
                else {
                    DataBase data = new DataBase(id + 1);
                    data.status = 1;
                    Singleton<GameData>.Instance.Datas.Add(data.id,data);
                    change = true;
                }
            }
        }
        if (change) {
            Singleton<GameData>.Instance.Save();
        }
    }

    /// <summary>
    /// Destroys the halos, cells and points from the previous build through both their parent
    /// containers and the lookups. It then hides the light sprites and restarts the result panel's
    /// tween from its beginning.
    /// </summary>
    public void Reset() {
        Transform halostf = transform.Find("info/halos");
        if (halostf != null) {
            NGUITools.DestroyChildren(halostf);
            foreach (KeyValuePair<int,GameObject> kv in halos) {
                GameObject.Destroy(kv.Value);
            }
        }
        halostf = transform.Find("info/rects");
        if (halostf != null) {
            NGUITools.DestroyChildren(halostf);
            foreach (KeyValuePair<int, GameObject> kv in rects) {
                GameObject.Destroy(kv.Value);
            }
        }
        halostf = transform.Find("info/stars");
        if (halostf != null) {
            NGUITools.DestroyChildren(halostf);
            foreach (KeyValuePair<int, GameObject> kv in stars) {
                GameObject.Destroy(kv.Value);
            }
        }
        transform.Find("info/light1").gameObject.SetActive(false);
        transform.Find("info/light2").gameObject.SetActive(false);
        transform.Find("result").gameObject.SetActive(false);
        transform.Find("result").gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        transform.Find("result").gameObject.GetComponent<TweenPosition>().PlayForward();
    }
}
