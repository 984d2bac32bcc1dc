/*
 * Runs the title panel: Awake binds its play, options, sound, help and edit buttons, matches the
 * sound icon to the saved sound flag and shows the edit button only once GameData holds more than
 * 40 entries. Handlers play a click, flip and save the sound flag, or close this panel and open
 * RecordUI or EditUI. The other methods update labels and sprites under "ground" and track one
 * start-sound handle in boosStartSound, and Update forwards each frame to ComputeManager.
 */
using UnityEngine;
using System;

public class LoginUI : UILogicBase
{
    #region 配置参数

    static LoginUI _instance;
    protected float now_timestamp = 1f;
    protected float now_timepoint;
    private int boosStartSound;
    public static LoginUI Instance
    {
        get
        {
            if (_instance == null)
                _instance = new LoginUI();
            return _instance;
        }
    }

    public void Open()
    {
        PanelManager.Instance.CreatePanel(EUILogicType.LoginUI);
    }

    #endregion

    #region 窗口初始化
    public override void Awake(UIMonoBehaviourBase uibase)
    {
        base.Awake(uibase);
        mono.AddClick(transform.Find("btnplay").gameObject, StartClick);
        mono.AddClick(transform.Find("btnother").gameObject, OptionClick);
        mono.AddClick(transform.Find("sound").gameObject, SoundClick);
        mono.AddClick(transform.Find("help").gameObject, HelpClick);
        transform.Find("edit").gameObject.SetActive(false);
        UISprite sound = transform.Find("sound/bg").GetComponent<UISprite>();
        // With sound off at load, any playing audio is stopped as well as the icon switched.
        if (Singleton<GameData>.Instance.sound)
        {
            if (sound != null)
                sound.spriteName = "sound";
        }
        else
        {
            Singleton<ComputeManager>.Instance.StopAllSound();
            if (sound != null)
                sound.spriteName = "nosound";
        }
        if (Singleton<GameData>.Instance.Datas.Count > 40)
        {
            transform.Find("edit").gameObject.SetActive(true);
            mono.AddClick(transform.Find("edit").gameObject, EditClick);
        }
    }

    private void HelpClick(GameObject obj)
    {
        if (Singleton<GameData>.Instance.sound)
        {
            Singleton<ComputeManager>.Instance.ClickSound();
        }
    }

    /// <summary>
    /// The new flag is saved before the icon changes; turning sound on plays a click as feedback,
    /// turning it off stops all audio.
    /// </summary>
    private void SoundClick(GameObject obj)
    {
        Singleton<GameData>.Instance.sound = !Singleton<GameData>.Instance.sound;
        Singleton<GameData>.Instance.Save();
        UISprite sound = transform.Find("sound/bg").GetComponent<UISprite>();
        if (Singleton<GameData>.Instance.sound)
        {
            if (sound != null)
                sound.spriteName = "sound";
            Singleton<ComputeManager>.Instance.ClickSound();
        }
        else
        {
            Singleton<ComputeManager>.Instance.StopAllSound();
            if (sound != null)
                sound.spriteName = "nosound";
        }
    }
    #endregion

    #region ui事件
    private void StartClick(GameObject obj)
    {
        if (Singleton<GameData>.Instance.sound)
        {
            Singleton<ComputeManager>.Instance.ClickSound();
        }
        RecordUI.Instance.Open();
        CloseUI();
    }
    private void OptionClick(GameObject obj)
    {
        // Random.Range with ints excludes the upper bound, so it returns 1 to 9 and an advert is
        // requested only on 1, 2 or 3, a one in three chance.
        if (UnityEngine.Random.Range(1, 10) > 3)
            return;
        Singleton<ComputeManager>.Instance.Advertising();
    }

    private void EditClick(GameObject obj)
    {
        // Guards the handler on its own: counts below 40 return without closing this panel.
        if (Singleton<GameData>.Instance.Datas.Count < 40)
            return;
        CloseUI();
        EditUI.Instance.Open();
    }
    #endregion

    #region 主方法
    void UpdateLevel(int level, int type)
    {
        UILabel label = transform.Find("ground/level/value").GetComponent<UILabel>();
        if (label == null)
            return;
        label.text = level.ToString();
    }

    void UpdateSpeed(int speed, int type)
    {
        UILabel label = transform.Find("ground/speed/value").GetComponent<UILabel>();
        if (label == null)
            return;
        label.text = speed.ToString();
    }

    /// <summary>
    /// Stops the stored handle only if it is positive and zeroes it, so repeat calls do nothing.
    /// </summary>
    void ClearPlaySound()
    {
        if (boosStartSound > 0)
        {
            AudioTools.StopSound(boosStartSound);
            Debug.LogError("clear sound id=" + boosStartSound);
            boosStartSound = 0;
        }
    }

    void GameLoadSound()
    {
        // Clearing first keeps at most one start sound tracked; the sound sprite is dimmed to
        // alpha 0.3 while it plays and set opaque when sound is off.
        ClearPlaySound();
        if (Singleton<GameData>.Instance.sound)
        {
            boosStartSound = AudioTools.PlaySound("start_soundpkg", 1f, 1f);
            UISprite sprite = transform.Find("ground/sound").gameObject.GetComponent<UISprite>();
            sprite.color = new Color(0f, 0f, 0f, 0.3f);
            Debug.LogError("play sound id=" + boosStartSound);
        }
        else
        {
            UISprite sprite = transform.Find("ground/sound").gameObject.GetComponent<UISprite>();
            sprite.color = new Color(0f, 0f, 0f, 1f);
        }
    }

    void ShowHearten(int index, Color col)
    {
        UISprite sprite = transform.Find("ground/action").gameObject.GetComponent<UISprite>();
        if (sprite == null)
            return;
        // Even indexes show sprite 01 and odd ones 02, alternating the frame as the index counts
        // up.
        if (index % 2 == 0)
        {
            sprite.spriteName = "01";
        }
        else
        {
            sprite.spriteName = "02";
        }
    }

    void UpdateGameOver(int index, Color col)
    {
        UILabel label = transform.Find("ground/gameover/value").gameObject.GetComponent<UILabel>();
        if (label)
            label.color = col;
    }

    void UpdateStopStatus(int status, int type)
    {
        // Status 1 sets the stop sprite opaque and 0 dims it to alpha 0.3; other values leave it
        // unchanged.
        if (status == 1) {
            UISprite sprite = transform.Find("ground/stop").gameObject.GetComponent<UISprite>();
            sprite.color = new Color(0f, 0f, 0f, 1f);
        }
        else if (status == 0) {
            UISprite sprite = transform.Find("ground/stop").gameObject.GetComponent<UISprite>();
            sprite.color = new Color(0f, 0f, 0f, 0.3f);
        }
    }

    void CreateGroup()
    {
        CloseUI();
    }

    void startGame()
    {
        ChangeDayEffectUI.Instance.Open(0.6f);
        // The scheduled callback disposes its own timer when it fires, 0.2 seconds after the
        // effect opens.
        Singleton<TimerManager>.Instance.Schedule(0.2f, (timer) =>
        {
            Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
        }, true);
    }
    #endregion

    #region
    void updateDateTime()
    {
        if (now_timestamp <= 0)
            return;
        // Once the point passes the period it grows by the remainder: with a period of 1 and a
        // point of 1.5 it becomes 2, before the frame time is added. The label shows the wall
        // clock, not this counter.
        if (now_timepoint > now_timestamp)
        {
            now_timepoint += now_timepoint % now_timestamp;
        }
        now_timepoint += Time.deltaTime;
        UILabel label = transform.Find("ground/time/value").gameObject.GetComponent<UILabel>();
        if (label)
            label.text = System.DateTime.Now.ToShortTimeString();
    }

    static TimerTickCallback fl;
    void Update()
    {
        Singleton<ComputeManager>.Instance.Update();
    }
    #endregion
}
