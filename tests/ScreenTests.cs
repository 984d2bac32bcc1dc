/*
 * Plays the menu, level list, level board and editor through the host, checking sprites, sounds,
 * saved lines, ad requests and the drawn beam. Beam reads each segment's width under
 * MainUI/info/lines. OpenSunLevel puts a hand-made level into MapData, so a block type or a sun
 * position can be tested alone.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    const string Grid = "RecordUI/info/ScrollView/Grid/";

    static AudioSource Music
    {
        // First throws if no AudioTools root exists, so the game must be started before this is
        // read.
        get { return Host.Roots.First(go => go.name == "AudioTools").GetComponent<AudioSource>(); }
    }

    // Width of each drawn beam segment, in drawing order.
    static List<int> Beam()
    {
        Transform lines = Host.Find("MainUI/info/lines").transform;
        return Enumerable.Range(0, lines.childCount).Select(i => lines.GetChild(i).GetComponent<UISprite>().width).ToList();
    }

    [Fact]
    public void The_start_opens_the_menu_with_the_sound_icon_and_music()
    {
        StartGame();

        Assert.True(Shown("LoginUI/btnplay"));
        Assert.False(Shown("LoginUI/edit"));
        Assert.Equal("sound", Widget<UISprite>("LoginUI/sound/bg").spriteName);
        Assert.True(Music.isPlaying);
        Assert.Equal("bg_soundpkg", Music.clip.name);
    }

    [Fact]
    public void The_sound_toggle_is_saved_and_read_back_at_the_next_start()
    {
        StartGame();
        Click("LoginUI/sound");

        Assert.Equal("nosound", Widget<UISprite>("LoginUI/sound/bg").spriteName);
        Assert.False(Music.isPlaying);
        // The first save line holds the sound setting.
        Assert.Equal("False", SavedLines()[0]);

        Restart();
        // Restart keeps the save folder. Clearing played lets the next assert show that the new
        // start plays no music.
        AudioSource.played.Clear();
        StartGame();
        Assert.Equal("nosound", Widget<UISprite>("LoginUI/sound/bg").spriteName);
        Assert.Empty(AudioSource.played);
    }

    [Fact]
    public void Options_asks_for_an_ad_one_click_in_three_and_help_clicks()
    {
        StartGame();
        UnityEngine.Random.InitState(11);
        // Range(1, 10) draws 1 to 9, so 1 to 3 asks for an ad, one click in three. Reseeding makes
        // the thirty clicks draw these same values, and InRange proves seed 11 gives both
        // outcomes.
        int expected = Enumerable.Range(0, 30).Count(click => UnityEngine.Random.Range(1, 10) <= 3);
        UnityEngine.Random.InitState(11);
        int before = Ads;
        for (int click = 0; click < 30; click++)
            Click("LoginUI/btnother");
        Assert.Equal(expected, Ads - before);
        Assert.InRange(expected, 1, 29);

        AudioSource.played.Clear();
        Click("LoginUI/help");
        Assert.Equal(new[] { "btn_soundpkg" }, AudioSource.played);
    }

    [Fact]
    public void Play_lists_the_levels_by_progress_and_back_returns_to_the_menu()
    {
        // Level 1 is saved with state 2 and level 2 with state 1; level 3 has no record yet is
        // still listed.
        Save("True", "1 2", "2 1");
        StartGame();
        Click("LoginUI/btnplay");

        Assert.False(Shown("LoginUI"));
        Assert.Equal(3, Children("RecordUI/info/ScrollView/Grid"));
        Assert.Equal("3", Widget<UISprite>(Grid + "3/lv1").spriteName);
        // Level 1 keeps no bg sprite at full alpha, while level 2 and the unrecorded level 3 get
        // their own sprites at half alpha.
        Assert.Null(Widget<UISprite>(Grid + "1/bg").spriteName);
        Assert.Equal(1f, Widget<UISprite>(Grid + "1/bg").color.a);
        Assert.Equal("06", Widget<UISprite>(Grid + "2/bg").spriteName);
        Assert.Equal(0.5f, Widget<UISprite>(Grid + "2/bg").color.a);
        Assert.Equal("07", Widget<UISprite>(Grid + "3/bg").spriteName);
        Assert.Equal(0.5f, Widget<UISprite>(Grid + "3/bg").color.a);

        Click("RecordUI/btnBack");
        Assert.True(Shown("LoginUI/btnplay"));
        Assert.Null(Host.Find("RecordUI"));
    }

    [Fact]
    public void A_click_on_a_locked_level_does_nothing()
    {
        StartGame();
        Click("LoginUI/btnplay");
        // The fresh save folder has no record for level 2, so its button opens nothing.
        Click(Grid + "2");

        Assert.True(Shown("RecordUI"));
        Assert.Null(Host.Find("MainUI"));
    }

    [Fact]
    public void A_level_opens_with_its_board_sun_beam_and_unlit_ring()
    {
        PlayLevel(1);

        Assert.Equal("1", Widget<UILabel>("MainUI/head/value").text);
        Assert.Equal(24, Children("MainUI/info/rects"));
        Assert.Equal(58, Children("MainUI/info/stars"));
        Assert.False(Shown("MainUI/info/rects/0"));
        Assert.True(Shown("MainUI/info/light2"));
        Assert.Equal("square2", Widget<UISprite>("MainUI/info/rects/23/drag_23/bg").spriteName);
        // The unobstructed beam is one segment at 315 degrees. Ring 19 is shown, but its bg, the
        // lit mark, is hidden.
        Assert.Equal(new[] { 1838 }, Beam());
        Assert.Equal(315f, Host.Find("MainUI/info/lines").transform.GetChild(0).localRotation.eulerAngles.z);
        Assert.True(Shown("MainUI/info/halos/cycle_19"));
        Assert.False(Shown("MainUI/info/halos/cycle_19/bg"));
        Assert.False(Shown("MainUI/btnGo"));
        Assert.False(Shown("MainUI/result"));
    }

    [Fact]
    public void Dragging_a_block_onto_a_cell_that_lights_every_ring_passes_the_level()
    {
        PlayLevel(1);
        AudioSource.played.Clear();
        Drag("MainUI/info/rects/23/drag_23", "MainUI/info/rects/1");

        // The block in cell 1 adds a short first segment before the long one and lights ring 19.
        Assert.Equal(new[] { 91, 1838 }, Beam());
        Assert.True(Shown("MainUI/info/halos/cycle_19/bg"));
        Assert.Contains("gamewin_soundpkg", AudioSource.played);
        Assert.True(Shown("MainUI/result"));
        Assert.True(Shown("MainUI/btnGo"));
        Assert.Equal("square3", Widget<UISprite>("MainUI/info/rects/1/drag_23/bg").spriteName);
        // A placed block on a passed level can no longer be dragged.
        Assert.False(Host.Drag("MainUI/info/rects/1/drag_23", "MainUI/info/rects/5"));
        // Passing writes state 2 for level 1 and opens level 2 with state 1, and the list read
        // after Restart shows this.
        Assert.Equal(new[] { "True", "1 2", "2 1" }, SavedLines());

        Restart();
        StartGame();
        Click("LoginUI/btnplay");
        Assert.Null(Widget<UISprite>(Grid + "1/bg").spriteName);
        Assert.Equal("06", Widget<UISprite>(Grid + "2/bg").spriteName);
    }

    [Fact]
    public void A_drop_off_a_cell_puts_the_block_back()
    {
        Save("True", "1 1", "2 1");
        PlayLevel(2);
        Drag("MainUI/info/rects/14/drag_14", "MainUI/btnMenu");
        // Neither the drop on a button nor the one on cell 23 moves the block; it returns to its
        // place under cell 14.
        Drag("MainUI/info/rects/14/drag_14", "MainUI/info/rects/23");

        Assert.Equal(Vector3.zero, Host.Find("MainUI/info/rects/14/drag_14").transform.localPosition);
        Assert.Equal(new[] { 275, 91 }, Beam());
        Assert.False(Shown("MainUI/info/halos/cycle_61/bg"));

        // Cell 0 takes the drop here and lights ring 61.
        Drag("MainUI/info/rects/14/drag_14", "MainUI/info/rects/0");
        Assert.True(Shown("MainUI/info/halos/cycle_61/bg"));
    }

    [Fact]
    public void Back_Go_and_Menu_change_the_level_screen()
    {
        Save("True", "1 2", "2 1");
        PlayLevel(2);
        Click("MainUI/btnBack");
        Assert.Equal("1", Widget<UILabel>("MainUI/head/value").text);
        Assert.False(Shown("MainUI/btnBack"));
        Assert.True(Shown("MainUI/btnGo"));

        int before = Ads;
        // Go moves to level 2, asks for one ad and rebuilds its 24-cell board.
        Click("MainUI/btnGo");
        Assert.Equal("2", Widget<UILabel>("MainUI/head/value").text);
        Assert.Equal(before + 1, Ads);
        Assert.Equal(24, Children("MainUI/info/rects"));

        Click("MainUI/btnMenu");
        Assert.Null(Host.Find("MainUI"));
        Assert.Equal(3, Children("RecordUI/info/ScrollView/Grid"));
    }

    [Fact]
    public void The_editor_opens_from_the_menu_when_the_save_holds_more_than_40_records()
    {
        // Forty-one records after the sound line pass the more-than-40 check that reveals the edit
        // button.
        Save(new[] { "True" }.Concat(Enumerable.Range(1, 41).Select(id => id + " 2")).ToArray());
        StartGame();
        Click("LoginUI/edit");

        Assert.Null(Host.Find("LoginUI"));
        Assert.Equal(24, Children("EditUI/info/rects"));
        Assert.Equal(58, Children("EditUI/info/stars"));
        Assert.Equal("cell", Host.Find("EditUI/info/rects/23").tag);
    }

    // A level with one sun, one ring and the given blocks, opened as the list opens a level.
    static void OpenSunLevel(int x, int y, int angle, int ring, Dictionary<int, int> blocks)
    {
        // The record unlocks level 90, whose data is put into MapData before Open so MainUI builds
        // from it.
        Save("True", "90 1");
        MapLevel level = new MapLevel { X = x, Y = y, Angle = angle, Blocks = blocks };
        level.Halos.Add(ring);
        Singleton<MapData>.Instance.Data[90] = level;
        MainUI.Instance.Open(90);
        Host.Frame(FrameTime);
    }

    [Theory]
    [InlineData(1, new[] { 91, 1838 }, true)]
    [InlineData(2, new[] { 91, 1838 }, true)]
    [InlineData(3, new[] { 91 }, false)]
    [InlineData(4, new[] { 91 }, false)]
    [InlineData(0, new[] { 1838 }, false)]
    public void Blocks_1_and_2_reflect_3_and_4_stop_and_0_lets_the_beam_pass(int block, int[] beam, bool lit)
    {
        // The sun sits at (1, 0) with angle 4, and the block under test is in cell 1, the same
        // cell the level 1 solution uses.
        OpenSunLevel(1, 0, 4, 19, new Dictionary<int, int> { { 1, block } });

        Assert.Equal(beam, Beam());
        Assert.Equal(lit, Shown("MainUI/info/halos/cycle_19/bg"));
    }

    [Fact]
    public void A_ring_is_lit_only_when_the_beam_crosses_it()
    {
        Save("True", "3 1");
        PlayLevel(3);

        // Level 3's beam crosses ring 59 but not ring 43, and the one unlit ring keeps the result
        // hidden.
        Assert.True(Shown("MainUI/info/halos/cycle_59/bg"));
        Assert.False(Shown("MainUI/info/halos/cycle_43/bg"));
        Assert.False(Shown("MainUI/result"));
    }

    // Each ring sits where the beam would come back in on the other side if it wrapped.
    [Theory]
    [InlineData(7, 2, 1, 9)]
    [InlineData(7, 0, 4, 27)]
    [InlineData(1, 4, 2, 17)]
    [InlineData(1, 0, 3, 17)]
    public void The_beam_leaves_the_board_in_each_direction_without_wrapping(int x, int y, int angle, int ring)
    {
        // With no blocks, the beam is a single segment that stops at the edge, leaving the ring on
        // the far side unlit.
        OpenSunLevel(x, y, angle, ring, new Dictionary<int, int>());

        Assert.Equal(new[] { 1838 }, Beam());
        Assert.False(Shown("MainUI/info/halos/cycle_" + ring + "/bg"));
    }
}
