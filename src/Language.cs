/*
 * Static text lookup for three language settings held in Type. GetLanguage(int) reads one row from
 * DataManager and returns its column for Type, while ChangLanguage walks a transform tree and
 * CheckLabel rewrites any UILabel whose text equals the simplified Chinese column of a cached row.
 * The class also holds fixed UI strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Language
{
    public static string LanguageTag = "Language";
    public static int Type = 1;
    // 1 简体 2繁体 3英语
    public static int[] HouseTipLabel = new int[6];

    static List<LanguageConfig> changList = new List<LanguageConfig>();

    public static void Init()
    {

    }

    /// <summary>
    /// Id 0 and ids with no row both yield an empty string, the latter also logging an error; any
    /// Type other than 2 or 3 falls back to the simplified Chinese column. Literal backslash-n
    /// pairs in the data become real line breaks.
    /// </summary>
    public static string GetLanguage(int iID)
    {
        if (iID == 0)
        {
            return string.Empty;
        }

        LanguageConfig _config = Singleton<DataManager>.Instance.GetLanguageConfig(iID);
        if (_config == null)
        {
            Debug.LogError("GetLanguage config=null id=" + iID);
            return string.Empty;
        }
        string _text = _config.Zhcn_language;
        if (Type == 2)
            _text = _config.Zhhk_language;
        else if (Type == 3)
            _text = _config.En_language;
        _text = _text.Replace("\\n", "\n");
        return _text;
    }

    public static void ChangLanguage(Transform trans)
    {
        // With Type 1 CheckLabel would change nothing, so the walk is skipped.
        if (trans == null || Type == 1)
            return;
        CheckLabel(trans);
        for (int index = 0; index < trans.childCount; ++index)
        {
            Transform child = trans.GetChild(index);
            CheckLabel(child);
            if (child.childCount > 0)
            {
                ChangLanguage(child);
            }
        }
    }

    public static void CheckLabel(Transform trans)
    {
        if (trans == null)
            return;
        UILabel label = trans.gameObject.GetComponent<UILabel>();
        if (label == null || string.IsNullOrEmpty(label.text))
            return;
        // Rows with id 400 or above are copied once, on the first label checked, and reused for
        // all later calls.
        if (changList.Count == 0)
        {
            var dataList = Singleton<DataManager>.Instance.GetLanguageTable();
            for (int i = 0; i < dataList.Data.Count; ++i)
            {
                if (dataList.Data[i].Id >= 400)
                    changList.Add(dataList.Data[i]);
            }
        }
        for (int i = 0; i < changList.Count; ++i)
        {
            if (label.text.Equals(changList[i].Zhcn_language))
            {
                if (Type == 2)
                {
                    label.text = changList[i].Zhhk_language;
                }
                else if (Type == 3)
                {
                    label.text = changList[i].En_language;
                }
            }
        }
    }

    public static string GetLanguage(string sid)
    {
        return sid;
    }

    #region 部分文字
    /// <summary>
    /// Indexed by Type with no bounds check; values 1 to 3 pick the last three names.
    /// </summary>
    public static string GetLanguageName()
    {
        string[] _names = { "简体中文", "简体中文", "繁体中文", "English" };
        return _names[Type];
    }

    #region 经典版
    public static int youxishezhi = 308;
    public static string guangbi = "关闭";
    public static string kaiqi = "开启";
    public static string yinyue = "音乐";
    public static string yinxiao = "音效";
    public static string BackTip = "返回主菜单？";
    public static string xuanze = "选择";
    public static string yixuanze = "已选择";
    public static string choiceskilltip = "最多只能选择3个技能";
    public static string shengjichenggong = "升级成功";
    #endregion

    #region 正式版
    static string[] chengjiu = { "击杀5000只怪物", "解锁5个关卡", "在一局游戏中创造30个红宝石",
    "解锁全部角色", "连续攻击6只蝙蝠","打开5000个幸运宝箱",
    "解锁全部技能","拥有30000金币","在一局游戏中得到9000分"};

    /// <summary>
    /// Valid ids are 0 to 8, one per array entry.
    /// </summary>
    public static string GetChegnjiuTip(int id)
    {
        return Language.chengjiu[id];
    }
    public static string liliang = "力量";
    public static string nengliang = "能量";
    public static string SkillTip =
            "这些是您的技能，可以再技能菜单中选择之多三种不同的技能。\n每个技能都有一个充能倒计时，倒计时达到0时可以发动该技能。";
    #endregion
    #endregion
}
