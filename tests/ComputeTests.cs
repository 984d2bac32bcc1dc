/*
 * Tests arithmetic rounds of ComputeManager. Play starts a round with two targets, queues the
 * operations, and runs enough half-second frames for each result and the outcome to arrive through
 * ShowResult.
 */
using System.Collections.Generic;
using Xunit;

public class ComputeTests : GameTest
{
    // In a started game, a caller starts a round, sends its operations and runs frames, which the open
    // menu hands on to the engine; each result arrives through ShowResult as "index sign result".
    static List<string> Play(int target1, int target2, params string[] signs)
    {
        List<string> shown = new List<string>();
        ComputeManager.Instance.ShowResult = (index, sign, result) => shown.Add(index + " " + sign + " " + result);
        ComputeManager.Instance.Start(target1, target2);
        ComputeManager.Instance.Calculate(new List<string>(signs));
        for (int frame = 0; frame < 2 * signs.Length + 3; frame++)
            Host.Frame(0.5f);
        return shown;
    }

    [Fact]
    public void A_round_shows_each_value_one_per_interval_and_then_the_outcome()
    {
        StartGame();
        // Operations alternate between value 0 and value 1, both starting at 0. Value 0 goes 1, 2,
        // 8 and value 1 goes 1, 1, matching targets 8 and 1. The last line gives the operation
        // count and the outcome.
        Assert.Equal(new[] { "0 +1 1", "1 +1 1", "0 x2 2", "1 平方 1", "0 立方 8", "5  win" },
            Play(8, 1, "+1", "+1", "x2", "平方", "立方"));
        Assert.Equal(new[] { "0 -1 -1", "1  not" }, Play(1, 0, "-1"));
        Click("LoginUI/btnplay");
        // Once play leaves the menu, frames no longer reach the engine, so nothing is shown.
        Assert.Empty(Play(1, 0, "-1"));
    }

    [Theory]
    [InlineData("saturation shows Infinity and stays", 2, 0, new[] { "+1", "+1", "平方", "平方", "平方", "平方", "平方", "-1" },
        "0 +1 1|0 +1 2|0 平方 4|0 平方 16|0 平方 256|0 平方 65536|0 平方 Infinity|0 -1 Infinity|8  not")]
    [InlineData("%2 truncates toward zero", 2, 0, new[] { "-1", "-1", "-1", "%2" }, "0 -1 -1|0 -1 -2|0 -1 -3|0 %2 -1|4  not")]
    [InlineData("an unknown key is skipped and takes no slot", 1, 1, new[] { "+1", "÷3", "+1" }, "0 +1 1|1 +1 1|3  win")]
    [InlineData("a zero target ends the check", 0, 5, new[] { "+1", "+1" }, "0 +1 1|1 +1 1|2  win")]
    public void Operation_rules(string rule, int target1, int target2, string[] signs, string expected)
    {
        StartGame();
        Assert.True(expected == string.Join("|", Play(target1, target2, signs)), rule);
    }
}
