/*
 * Shows every level in MapData as an item in a scrolling grid, loading MapData first if it is
 * empty. Each level number is drawn as digit sprites, and each item is styled from its GameData
 * entry. A click on a level that has saved data opens MainUI for that id and closes this screen.
 * refreshPos scrolls the list toward the first level with status 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

class RecordUI : UILogicBase
{
    private static RecordUI _instance;
  public RecordUI() { 

  }

  public static RecordUI Instance
  {
      get
      {
          if (_instance == null)
          {
              _instance = new RecordUI();
          }
          return _instance;
      }
  }

    public void Open() {
        PanelManager.Instance.CreatePanel(EUILogicType.RecordUI);
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        mono.AddClick(transform.Find("btnBack").gameObject, BackClick);

        LoadData();
    }

    public void BackClick(GameObject go) {
        // The click sound plays only while the sound setting is on.
        if (Singleton<GameData>.Instance.sound) {
            Singleton<ComputeManager>.Instance.ClickSound();
        }
        LoginUI.Instance.Open();
        CloseUI();
    }

    public void LoadData() {
        // Loads MapData only when it is empty, so it is not loaded a second time.
        if (Singleton<MapData>.Instance.Data.Count == 0) {
            Singleton<MapData>.Instance.Load();
        }

        Transform templateTotalItem = transform.Find("info/ScrollView/Grid");
        foreach (KeyValuePair<int, MapLevel> kv in Singleton<MapData>.Instance.Data) {
            GameObject obj = transform.Find("info/item").gameObject;
            obj.SetActive(true);
            GameObject newobj = (GameObject)GameObject.Instantiate(obj);
            newobj.name = kv.Key.ToString();
            newobj.transform.parent = templateTotalItem;
            newobj.transform.localScale = Vector3.one;
            newobj.transform.localPosition = Vector3.zero;

            // Levels above 9 use two digit sprites; for example, 27 sets lv2 to "2" and lv3 to
            // "7". Levels up to 9 use lv1 alone.
            if (kv.Key > 9) {
                newobj.transform.Find("lv1").gameObject.SetActive(false);
                newobj.transform.Find("lv2").GetComponent<UISprite>().spriteName = (kv.Key / 10).ToString();
                newobj.transform.Find("lv3").GetComponent<UISprite>().spriteName = (kv.Key % 10).ToString();
            }
            else {
                newobj.transform.Find("lv1").GetComponent<UISprite>().spriteName = (kv.Key).ToString();
                newobj.transform.Find("lv2").gameObject.SetActive(false);
                newobj.transform.Find("lv3").gameObject.SetActive(false);
            }
            mono.AddClick(newobj, ItemClick);
            // Status 1 gets sprite "06" at half alpha. A level with no saved entry gets "07" at
            // half alpha. Any other status keeps the template's look.
            if (Singleton<GameData>.Instance.Datas.ContainsKey(kv.Key)) {
                if (Singleton<GameData>.Instance.Datas[kv.Key].status == 1) {
                    newobj.transform.Find("bg").GetComponent<UISprite>().spriteName = "06";
                    newobj.transform.Find("bg").GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
                }
            }
            else {
                newobj.transform.Find("bg").GetComponent<UISprite>().spriteName = "07";
                newobj.transform.Find("bg").GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
            }
            

            obj.SetActive(false);
        }
        // Asks the grid to lay out the new children, since they were all placed at the origin.
        templateTotalItem.gameObject.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// The item's name holds its level key, so it parses back to the level id. A locked level has
    /// no saved entry, and a click on it does nothing.
    /// </summary>
    public void ItemClick(GameObject go) {
        int id = Convert.ToInt32(go.name);
        if (!Singleton<GameData>.Instance.Datas.ContainsKey(id)) {
            return;
        }
        if (Singleton<GameData>.Instance.sound) {
            Singleton<ComputeManager>.Instance.ClickSound();
        }
        MainUI.Instance.Open(id);
        
        CloseUI();
    }

    /// <summary>
    /// Finds the first level with status 1 in dictionary order, or 0 if there is none. Each level
    /// past the third moves the view down one cell height, so id 7 moves it 4 cells.
    /// </summary>
    private void refreshPos() {
        int id = 0;
        foreach (KeyValuePair<int,DataBase> kv in Singleton<GameData>.Instance.Datas) {
            if (kv.Value.status == 1) {
                id = kv.Key;
                break;
            }
        }
        int offset = 0;
        if (id > 3) {
            offset = id - 3;
        }
        UIScrollView sv = transform.Find("info/ScrollView").GetComponent<UIScrollView>();

        if (sv == null) {
            return;
        }
        UIGrid g = sv.transform.Find("Grid").GetComponent<UIGrid>();
        if (g == null) {
            return;
        }
        Vector3 vp = sv.transform.localPosition;
        vp.y += offset * g.cellHeight;
        sv.transform.localPosition = vp;

        Vector2 offsetV = sv.panel.clipOffset;
        // Setting the clip offset to the negative of the panel's y keeps the clipped area over the
        // same content after the panel moves.
        offsetV.y = -vp.y;
        sv.panel.clipOffset = offsetV;
    }
}
