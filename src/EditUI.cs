/*
 * Builds and drives an edit board: a 6 by 4 grid of numbered cells and a 13 by 9 lattice of points
 * between them, each cloned from a hidden template under "info" and mirrored into PlayManager.
 * Awake calls RefreshForm, which destroys the previous board through Reset, empties the local maps
 * and PlayManager state, and lays everything out again. DrawLine, DrawSun and DrawHalo reveal or
 * add sprites, finding points by y * 9 + x and cells by row * 4 + column, and ClearDraw hides or
 * removes what they showed.
 */
using UnityEngine;
using System.Collections.Generic;

class EditUI : UILogicBase
{
    #region 全局配置
    static EditUI _instance;

    Dictionary<int, GameObject> rects = new Dictionary<int, GameObject>();
    Dictionary<int, GameObject> stars = new Dictionary<int, GameObject>();
    List<GameObject> lines = new List<GameObject>();
    Dictionary<int, GameObject> halos = new Dictionary<int, GameObject>();
    List<GameObject> drags = new List<GameObject>();
    LightLine start = new LightLine();
    /// <summary>
    /// Lattice origin used by DrawLine; with s2 as spacing these match the -260, 390 origin and 65
    /// step RefreshForm uses for points, so a line drawn at (x, y) sits on point (x, y).
    /// </summary>
    float sx = -260f;
    float sy = 390f;
    float s1 = 60f;
    float s2 = 65f;

    public static EditUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new EditUI();
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.EditUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        RefreshForm();
    }
    #endregion

    #region 窗口初始化
    public void RefreshForm()
    {
        Singleton<ComputeManager>.Instance.GameStartSound();
        // Reset walks these maps to destroy their objects, so it has to run before they are
        // cleared below.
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

        // Cells are also registered in this component's cells map under their name, which is the
        // decimal index.
        ItemDragContainer container = transform.Find("info/rects").gameObject.AddComponent<ItemDragContainer>();
        if (container == null)
            return;
        float x = -200f, y = 330f;
        Transform parent = transform.Find("info/rects");
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                // Cells sit 130 apart from (-195, 325); for row i = 1, column j = 2 this gives
                // (65, 195) and index 6.
                float _x = x + 5f + 130 * j, _y = y - 5f - 130 * i;
                int index = i * 4 + j;
                GameObject child = transform.Find("info/item").gameObject;
                // The template is switched on only while it is cloned so the copy starts active,
                // then hidden again at the end of the pass.
                child.SetActive(true);
                GameObject rect = (GameObject)GameObject.Instantiate(child);
                rect.transform.parent = parent;
                rect.name = index.ToString();
                rect.transform.localScale = Vector3.one;
                rect.transform.localPosition = new Vector3(_x, _y, 0);
                UISprite bg = rect.transform.Find("bg").GetComponent<UISprite>();
                bg.color = new Color(0.549f, 0.549f, 0.549f, 0.784f);
                rect.tag = "cell";
                rect.GetComponent<BoxCollider>().isTrigger = false;
                child.SetActive(false);
                rects.Add(index, rect);
                container.cells.Add(rect.name, rect);
                Singleton<PlayManager>.Instance.AddRect(index, new Reflect(index, 0));
                rect.transform.Find("value").GetComponent<UILabel>().text = index.ToString();
                mono.AddPress(rect, RectPass);
            }
        }

        float _x2 = -260f, _y2 = 390f;
        parent = transform.Find("info/stars");
        int width = 0, height = 0;
        for (int i = 0; i < 13; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                // Even columns get an upright 50 by 100 sprite and odd columns a flat 100 by 50
                // one.
                if (j % 2 == 0)
                {
                    width = 50; height = 100;
                }
                else
                {
                    width = 100; height = 50;
                }
                // Only positions whose row and column parity differ get a point; row 0, column 1
                // lands at (-195, 390) with key 1, the same y * 9 + x key DrawLine and DrawSun
                // use.
                if (j % 2 != i % 2)
                {
                    float _x = _x2 + 65f * j, _y = _y2 - 65f * i;
                    GameObject child = transform.Find("info/point").gameObject;
                    child.SetActive(true);
                    GameObject star = (GameObject)GameObject.Instantiate(child);
                    star.transform.parent = parent;
                    star.name = "l_" + i + "_" + j;
                    star.transform.localScale = Vector3.one;
                    star.transform.localPosition = new Vector3(_x, _y, 0);
                    star.GetComponent<UISprite>().width = width;
                    star.GetComponent<UISprite>().height = height;
                    stars.Add(j + i * 9, star);
                    child.SetActive(false);
                    Singleton<PlayManager>.Instance.AddStar(j, i);
                    star.transform.Find("value").GetComponent<UILabel>().text = (j + i * 9).ToString();
                }
            }
        }
    }

    void Update()
    {

    }
    #endregion

    #region ui事件
    void ShowTarget(List<string> targets)
    {

    }

    void ShowResult(int index, string sign, string result)
    {

    }
    public void BackClick(GameObject go)
    {
    }

    public void BtnClick(GameObject go)
    {
    }

    public void MenuClick(GameObject go)
    {
        RecordUI.Instance.Open();
        CloseUI();
    }

    public void GoClick(GameObject go)
    {

    }

    public void ItemDrag(GameObject go)
    {
    }

    #endregion

    #region 主方法
    /// <summary>
    /// Clones the hidden line template into info/lines at lattice point (x, y) and reveals the
    /// point there if one exists; ClearDraw removes these lines by destroying the children of
    /// info/lines.
    /// </summary>
    public void DrawLine(int id, int x, int y, int len, int angle)
    {
        Transform parent = transform.Find("info/lines");
        UISprite child = transform.Find("info/line").gameObject.GetComponent<UISprite>();
        if (child == null)
            return;
        child.gameObject.SetActive(true);
        float _x = sx + s2 * x;
        float _y = sy - s2 * y;
        UISprite line = (UISprite)GameObject.Instantiate(child);
        line.transform.parent = parent;
        line.gameObject.transform.localPosition = new Vector3(_x, _y, 0);
        // Angle 1 turns the sprite 45 degrees and each further step adds 90, so angle 2 gives 135
        // and angle 4 gives 315.
        line.gameObject.transform.localRotation = Quaternion.Euler(0, 0, (angle - 1) * 90 + 45);
        line.gameObject.transform.localScale = Vector3.one;
        line.name = id.ToString();
        // Length scales a diagonal of 130-unit cells, halved: len 1 gives 130 * 1.414 / 2 = 91.91,
        // truncated to a width of 91.
        float w = 130 * len * 1.414f / 2f;
        line.height = 37;
        line.width = (int)w;
        child.gameObject.SetActive(false);
        int key = y * 9 + x;
        if (stars.ContainsKey(key))
        {
            stars[key].SetActive(true);
        }
    }

    /// <summary>
    /// Reveals point (x, y), moves one of the two light sprites onto it and hides the grid cell the
    /// point falls in; points off the lattice return without change.
    /// </summary>
    public void DrawSun(int x, int y, int angle)
    {
        int index = y * 9 + x;
        if (!stars.ContainsKey(index))
            return;
        stars[index].SetActive(true);
        GameObject light = null;
        // Halving maps the point to a cell, clamped to the last column and row: x = 8, y = 12
        // gives 4 and 6, clamped to 3 and 5, so cell 3 + 5 * 4 = 23 is hidden.
        int x2 = x / 2, y2 = y / 2;
        if (x2 >= 4)
            x2 = 3;
        if (y2 >= 6)
            y2 = 5;
        if (angle == 2 || angle == 4)
        {
            light = transform.Find("info/light2").gameObject;
        }
        else if (angle == 1 || angle == 3)
        {
            light = transform.Find("info/light1").gameObject;
        }
        light.SetActive(true);
        light.transform.localPosition = stars[index].transform.localPosition;
        index = x2 + y2 * 4;
        rects[index].SetActive(false);
    }

    /// <summary>
    /// Shows the bg child of the halo stored under key; unknown keys do nothing.
    /// </summary>
    public void DrawHalo(int key)
    {
        if (!halos.ContainsKey(key))
            return;
        GameObject halo = halos[key].transform.Find("bg").gameObject;
        halo.SetActive(true);
    }

    /// <summary>
    /// Undoes the drawing methods without rebuilding the board: points and halo backgrounds are
    /// only hidden, while line objects are destroyed.
    /// </summary>
    public void ClearDraw()
    {
        foreach (var store in stars)
        {
            GameObject star = store.Value;
            star.SetActive(false);
        }
        Transform parent = transform.Find("info/lines");
        if (parent)
            NGUITools.DestroyChildren(parent);
        foreach (var obj in lines)
        {
            GameObject.Destroy(obj);
        }
        lines.Clear();
        foreach (var store in halos)
        {
            GameObject halo = store.Value;
            halo.transform.Find("bg").gameObject.SetActive(false);
        }
    }
    #endregion


    #region 步骤
    public void StepPass()
    {

    }
    #endregion

    #region 辅助方法
    /// <summary>
    /// Destroys every object under info/halos, info/rects and info/stars plus the ones the maps
    /// still reference, and hides both lights; a missing container is skipped, but the two lights
    /// must exist.
    /// </summary>
    public void Reset()
    {
        Transform parent = transform.Find("info/halos");
        if (parent != null)
        {
            NGUITools.DestroyChildren(parent);
            foreach (var halo in halos)
            {
                GameObject.Destroy(halo.Value);
            }
        }

        parent = transform.Find("info/rects");
        if (parent != null)
        {
            NGUITools.DestroyChildren(parent);
            foreach (var rect in rects)
            {
                GameObject.Destroy(rect.Value);
            }
        }

        parent = transform.Find("info/stars");
        if (parent != null)
        {
            NGUITools.DestroyChildren(parent);
            foreach (var star in stars)
            {
                GameObject.Destroy(star.Value);
            }
        }
        transform.Find("info/light1").gameObject.SetActive(false);
        transform.Find("info/light2").gameObject.SetActive(false);
    }
    #endregion

    #region 事件回调
    void RectPass(GameObject go, bool state)
    {

    }
    #endregion
}
