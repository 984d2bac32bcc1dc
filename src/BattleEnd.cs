/*
 * Shows the end-of-round panel and sends the player on from it. Open creates the panel and stores
 * the round outcome. Awake reads that stored state to pick a layout: on success it shows the step
 * and hides all sign markers, and on failure it marks the unmet targets and hides the next button.
 * Each click handler plays the click sound when sound is on, closes the panel and hands control to
 * MainUI or RecordUI, and some of them request an ad.
 */
using UnityEngine;

internal class BattleEnd : UILogicBase
{
    static BattleEnd _instance;
    /// <summary>
    /// Created on first access and reused for the rest of the run.
    /// </summary>
    public static BattleEnd Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BattleEnd();
            }
            return _instance;
        }
    }

    int step;
    int count;
    bool tar1 = true;
    bool tar2 = true;

    /// <summary>
    /// A step above zero marks a passed round. count and the two flags say how many targets there
    /// were and which ones were met, and Awake reads all of them.
    /// </summary>
    public void Open(int step, int count, bool tar1, bool tar2)
    {
        PanelManager.Instance.CreatePanel(EUILogicType.BattleEndUI);
        this.step = step;
        this.count = count;
        this.tar1 = tar1;
        this.tar2 = tar2;
    }

    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        mono.AddClick(gameObject.transform.Find("info/back").gameObject, goback);
        mono.AddClick(gameObject.transform.Find("info/main").gameObject, gomain);
        mono.AddClick(gameObject.transform.Find("info/next").gameObject, gonext);
        // A positive step takes the success layout; zero or a negative step takes the failure
        // layout.
        if (step > 0)
        {
            GameObject obj = gameObject.transform.Find("info/title").gameObject;

            UILabel txt = obj.GetComponent<UILabel>();
            if (txt != null)
            {
                txt.text = "AWESOME!";
            }

            UILabel info = gameObject.transform.Find("info/step").GetComponent<UILabel>();
            if (info != null)
            {
                info.text = step.ToString();
            }
            info.gameObject.SetActive(true);

            gameObject.transform.Find("sign1").gameObject.SetActive(false);
            gameObject.transform.Find("sign2").gameObject.SetActive(false);
            gameObject.transform.Find("sign3").gameObject.SetActive(false);
        }
        else
        {
            GameObject obj = gameObject.transform.Find("info/title").gameObject;
            UILabel txt = obj.GetComponent<UILabel>();
            if (txt != null)
            {
                txt.text = "SORRY!";
            }
            UILabel info = gameObject.transform.Find("info/des").GetComponent<UILabel>();
            if (info != null)
            {
                info.text = "答案与目标不匹配！";
            }

            txt.applyGradient = false;
            txt.color = Color.white;

            // With two targets, each unmet one shows its own marker, sign1 or sign2. With any
            // other count only tar1 is checked, and it uses sign3.
            if (count == 2)
            {
                if (!tar1)
                {
                    gameObject.transform.Find("sign1").gameObject.SetActive(true);
                }
                if (!tar2)
                {
                    gameObject.transform.Find("sign2").gameObject.SetActive(true);
                }
            }
            else
            {
                if (!tar1)
                {
                    gameObject.transform.Find("sign3").gameObject.SetActive(true);
                }
            }
            // 按钮样式
            gameObject.transform.Find("info/next").gameObject.SetActive(false);
            // With the next button hidden, main and back sit side by side at y = -105, main at x =
            // -93 and back at x = 93.
            Vector3 vm = new Vector3(-93, -105, 0);
            Vector3 vb = new Vector3(93, -105, 0);
            gameObject.transform.Find("info/main").localPosition = vm;
            gameObject.transform.Find("info/back").localPosition = vb;
        }
    }


    void goback(GameObject obj)
    {
        if (GameData.Instance.sound)
        {
            ComputeManager.Instance.ClickSound();
        }
        CloseUI();
        MainUI.Instance.RefreshForm();
        // Random.Range with int bounds leaves out the upper bound, so num is 1 to 4. The early
        // return on 3 or 4 leaves an ad request on about half of these clicks.
        var num = UnityEngine.Random.Range(1, 5);
        if (num > 2)
        {
            return;
        }

        SDKManager.GetInstance().RequestAds();
    } 

    void gomain(GameObject obj)
    {
        if (GameData.Instance.sound)
        {
            ComputeManager.Instance.ClickSound();
        }
        CloseUI();
        MainUI.Instance.CloseUI();
        RecordUI.Instance.Open();
 
        // Same one-in-two ad chance as goback.
        var num = UnityEngine.Random.Range(1, 5);
        if (num > 2)
        {
            return;
        }

        SDKManager.GetInstance().RequestAds();
    }
    void gonext(GameObject obj)
    {
        if (GameData.Instance.sound)
        {
            ComputeManager.Instance.ClickSound();
        }
        CloseUI();
        MainUI.Instance.NextForm();

        // Unlike the other two handlers, moving on to the next level always requests an ad.
        SDKManager.GetInstance().RequestAds();
    }
}
