/*
 * Drives the result panel, the language table, panel lookup, random map building and timers
 * through the host. Ad requests are counted as the change in Ads across a click. Random outcomes
 * are predicted by seeding UnityEngine.Random and drawing the same ranges the game draws, then
 * reseeding so the game replays that sequence.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CallTests : GameTest
{
    /// <summary>
    /// Opens the result panel on the BattleEnd singleton and runs one frame, so its labels and
    /// signs are set before a test reads them.
    /// </summary>
    static void OpenResult(int step, int count, bool tar1, bool tar2)
    {
        BattleEnd.Instance.Open(step, count, tar1, tar2);
        Host.Frame(FrameTime);
    }

    [Fact]
    public void The_result_panel_shows_success_and_next_moves_the_level_screen_on()
    {
        // Level 1 is saved as passed and level 2 as open, so next has a level to move on to.
        Save("True", "1 2", "2 1");
        PlayLevel(1);
        OpenResult(5, 1, true, true);

        Assert.Equal("AWESOME!", Widget<UILabel>("BattleEndUI/info/title").text);
        Assert.Equal("5", Widget<UILabel>("BattleEndUI/info/step").text);
        Assert.True(Shown("BattleEndUI/info/step"));
        Assert.False(Shown("BattleEndUI/sign1") || Shown("BattleEndUI/sign2") || Shown("BattleEndUI/sign3"));

        int before = Ads;
        Click("BattleEndUI/info/next");
        Assert.Null(Host.Find("BattleEndUI"));
        Assert.Equal("2", Widget<UILabel>("MainUI/head/value").text);
        Assert.Equal(before + 1, Ads);
    }

    [Fact]
    public void Back_refreshes_the_level_and_main_lists_the_levels_each_asking_for_an_ad_one_time_in_two()
    {
        PlayLevel(1);
        Drag("MainUI/info/rects/23/drag_23", "MainUI/info/rects/1");
        UnityEngine.Random.InitState(2);
        // Range(1, 5) draws 1 to 4, so a draw of 1 or 2 asks for an ad, one time in two. Seed 2 is
        // checked to give one ad and one none, and the reseed makes back and main draw these same
        // two values.
        bool[] ads = { UnityEngine.Random.Range(1, 5) <= 2, UnityEngine.Random.Range(1, 5) <= 2 };
        Assert.NotEqual(ads[0], ads[1]);
        UnityEngine.Random.InitState(2);

        int before = Ads;
        OpenResult(0, 1, false, true);
        Click("BattleEndUI/info/back");
        Assert.Null(Host.Find("BattleEndUI"));
        Assert.False(Shown("MainUI/result"));
        Assert.True(Shown("MainUI/info/rects/23/drag_23"));
        Assert.Equal(before + (ads[0] ? 1 : 0), Ads);

        before = Ads;
        OpenResult(0, 1, false, true);
        Click("BattleEndUI/info/main");
        Assert.Null(Host.Find("MainUI"));
        Assert.True(Shown("RecordUI/btnBack"));
        Assert.Equal(before + (ads[1] ? 1 : 0), Ads);
    }

    /// <summary>
    /// With count 2, sign1 marks a missed tar1 and sign2 a missed tar2. With count 1 only tar1
    /// counts, a miss shows sign3, and tar2 is ignored.
    /// </summary>
    [Theory]
    [InlineData(2, false, true, "sign1")]
    [InlineData(2, true, false, "sign2")]
    [InlineData(2, false, false, "sign1 sign2")]
    [InlineData(1, false, false, "sign3")]
    [InlineData(1, true, false, "")]
    public void The_failure_layout_marks_the_missed_targets(int count, bool tar1, bool tar2, string signs)
    {
        OpenResult(0, count, tar1, tar2);

        Assert.Equal("SORRY!", Widget<UILabel>("BattleEndUI/info/title").text);
        Assert.Equal("答案与目标不匹配！", Widget<UILabel>("BattleEndUI/info/des").text);
        Assert.Equal(signs, string.Join(" ", new[] { "sign1", "sign2", "sign3" }.Where(sign => Shown("BattleEndUI/" + sign))));
        Assert.False(Shown("BattleEndUI/info/step"));
        Assert.False(Shown("BattleEndUI/info/next"));
        Assert.Equal(-93f, Host.Find("BattleEndUI/info/main").transform.localPosition.x);
        Assert.Equal(93f, Host.Find("BattleEndUI/info/back").transform.localPosition.x);
    }

    [Fact]
    public void Texts_come_from_the_language_table_in_the_chosen_language()
    {
        // Type 1, set by GameTest, reads the first text column; Types 2 and 3 read others, with 3
        // being English.
        Assert.Equal("游戏设置", Language.GetLanguage(Language.youxishezhi));
        Language.Type = 2;
        Assert.Equal("遊戲設置", Language.GetLanguage(Language.youxishezhi));
        Language.Type = 3;
        Assert.Equal("Game Settings", Language.GetLanguage(Language.youxishezhi));
        Assert.Equal("English", Language.GetLanguageName());
        // These two stay in the first column even under Type 3, so here they do not follow Type.
        Assert.Equal("解锁5个关卡", Language.GetChegnjiuTip(1));
        Assert.Equal("向左\r\n速度-", Singleton<LanguageManager>.Instance.LeftName);

        OpenResult(0, 1, true, true);
        Language.ChangLanguage(Host.Find("BattleEndUI").transform);
        Assert.Equal("The answer does not match the target!", Widget<UILabel>("BattleEndUI/info/des").text);
    }

    /// <summary>
    /// Under Type 3, id 0 and the unknown id 399 both give an empty string. Type 4 has no column of
    /// its own and reads the Type 1 text.
    /// </summary>
    [Theory]
    [InlineData(0, 3, "")]
    [InlineData(399, 3, "")]
    [InlineData(308, 4, "游戏设置")]
    public void An_id_of_0_or_unknown_gives_nothing_and_another_type_reads_simplified(int id, int type, string text)
    {
        Language.Type = type;
        Assert.Equal(text, Language.GetLanguage(id));
    }

    [Fact]
    public void Only_labels_of_rows_from_400_are_relabelled_and_not_in_simplified()
    {
        OpenResult(0, 1, true, true);
        Widget<UILabel>("BattleEndUI/info/title").text = "游戏设置";
        Transform panel = Host.Find("BattleEndUI").transform;

        // Under Type 1 des keeps its text. Under Type 2 des is relabelled, but the title, which
        // holds the text of a row below 400, is not.
        Language.ChangLanguage(panel);
        Assert.Equal("答案与目标不匹配！", Widget<UILabel>("BattleEndUI/info/des").text);
        Language.Type = 2;
        Language.ChangLanguage(panel);
        Assert.Equal("答案與目標不匹配！", Widget<UILabel>("BattleEndUI/info/des").text);
        Assert.Equal("游戏设置", Widget<UILabel>("BattleEndUI/info/title").text);
    }

    [Fact]
    public void Panel_logic_is_found_by_name_and_by_type()
    {
        Assert.Same(MainUI.Instance, UILogicManager.GetUILogic("MainUI"));
        Assert.Same(BattleEnd.Instance, UILogicManager.GetUILogic(EUILogicType.BattleEndUI));
        Assert.Same(GMUI.Instance, UILogicManager.GetUILogic(EUILogicType.GMUI));
        Assert.Null(UILogicManager.GetUILogic(""));
        Assert.Null(UILogicManager.GetUILogic("NoSuchUI"));
    }

    [Fact]
    public void BuildMap_draws_a_random_beam_from_a_random_source_within_its_bounds_on_a_level_without_data()
    {
        // Level 50 is unlocked but has no map data, so opening it draws no beam until BuildMap
        // makes one.
        Save("True", "50 1");
        MainUI.Instance.Open(50);
        Host.Frame(FrameTime);
        Assert.Equal(0, Children("MainUI/info/lines"));

        // Pairs of cells around (0,12), (8,12), (8,0) and (0,0), each with one diagonal angle for
        // the first segment.
        var sources = new[] { (0, 11, 45f), (1, 12, 45f), (8, 11, 135f), (7, 12, 135f), (7, 0, 225f), (8, 1, 225f), (1, 0, 315f), (0, 1, 315f) };
        var seen = new System.Collections.Generic.HashSet<(int, int, float)>();
        for (int round = 0; round < 40; round++)
        {
            Singleton<PlayManager>.Instance.ClearLight();
            Singleton<PlayManager>.Instance.BuildMap();
            Transform lines = Host.Find("MainUI/info/lines").transform;
            Assert.True(lines.childCount >= 2);
            for (int i = 0; i < lines.childCount; i++)
            {
                Vector3 start = lines.GetChild(i).localPosition;
                // The cast comes before the integer division: a start at (-260, -325) gives x = 0
                // / 65 = 0 and y = 715 / 65 = 11, which is source (0, 11).
                int x = (int)(start.x + 260) / 65;
                int y = (int)(390 - start.y) / 65;
                var segment = (x, y, lines.GetChild(i).localRotation.eulerAngles.z);
                if (i == 0)
                {
                    Assert.Contains(segment, sources);
                    seen.Add(segment);
                }
                else
                    Assert.True(x >= 2 && x <= 7 && y >= 2 && y <= 11, x + "," + y);
            }
            Assert.Equal(1838, lines.GetChild(lines.childCount - 1).GetComponent<UISprite>().width);
        }
        // Forty rounds must hit more than one source, so the source is not fixed.
        Assert.True(seen.Count > 1);
    }

    [Fact]
    public void The_start_ticks_the_timer_that_closes_the_effect_panel_after_its_time()
    {
        StartGame();
        ChangeDayEffectUI.Instance.Open(0.6f);
        Host.Frame(0.25f);
        Host.Frame(0.25f);
        // Two quarter-second frames make 0.5 s, short of the panel's 0.6 s, so it is still shown.
        // The third frame passes 0.6 s.
        Assert.True(Shown("ChangeDayEffectUI/bg"));

        Host.Frame(0.25f);
        Assert.Null(Host.Find("ChangeDayEffectUI"));
    }

    [Fact]
    public void A_repeating_timer_ticks_every_interval_until_it_is_disposed()
    {
        StartGame();
        int ticks = 0;
        Singleton<TimerManager>.Instance.Schedule(0.2f, timer =>
        {
            if (++ticks == 3)
                Singleton<TimerManager>.Instance.Dispose(timer.onTimerTick);
        }, true);
        // Over five 0.1 s frames the 0.2 s timer ticks at 0.2 and 0.4 s. The third tick disposes
        // it by its callback, so twenty more frames add nothing.
        for (int frame = 0; frame < 5; frame++)
            Host.Frame(0.1f);
        Assert.Equal(2, ticks);
        for (int frame = 0; frame < 20; frame++)
            Host.Frame(0.1f);
        Assert.Equal(3, ticks);
    }
}
