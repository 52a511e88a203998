/*
 * Checks Utils helpers with fixed inputs and outputs: money amounts shortened to 万 and 亿,
 * countdown and clock strings, a server clock held in shared state, phone, code, ID-card and
 * name-length checks, vector geometry and URL parameter strings.
 */
using Fish;
using UnityEngine;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void NumberAbbreviations()
    {
        Assert.Equal("999999", Utils.AbbrWan(999999));
        // 1234567 / 10000 = 123.4567, which is shown rounded to two decimals.
        Assert.Equal("123.46万", Utils.AbbrWan(1234567));
        Assert.Equal("1.5亿", Utils.AbbrWan(150000000));
        Assert.Equal("9999", Utils.AbbrWanGreatThan10000(9999));
        Assert.Equal("1.2万", Utils.AbbrWanGreatThan10000(12000));
        // 不超过 maxLen 时原样；超过时缩写且不超长
        Assert.Equal("123456789", Utils.MoneyFormat(123456789, 9));
        // Eight digits exceed maxLen 6, so the amount is given in 万; 1234.5678 keeps no decimals.
        Assert.Equal("1234万", Utils.MoneyFormat(12345678, 6));
        Assert.Equal("1.23亿", Utils.MoneyFormat(123456789, 7));
        Assert.Equal("12.34亿", Utils.MoneyFormat(1234567890, 9));
        Assert.Equal("1,234,567", Utils.GetGainNumberString(1234567));
    }

    [Fact]
    public void TimeFormatsAndServerClock()
    {
        // 93784 seconds is 26 h 3 min 4 s; hours are not wrapped at 24.
        Assert.Equal("26:03:04", Utils.FormatCountdown(26 * 3600 + 184));
        Assert.Equal("00:00:00", Utils.FormatCountdown(-5));
        Assert.Equal("02:05", Utils.FormatTime(125));
        // The two following asserts read the clock set here, so they must come after this call;
        // their ranges allow one second of run time.
        Utils.SetServerTime(1000000, 999900);
        Assert.InRange(Utils.GetTimeStamp(), 1000000, 1000001);
        Assert.InRange(Utils.GetServerTimeElapse(0), 100, 101);
        // 冰冻时游戏时间停在冰冻时刻
        Assert.Equal(50, Utils.GetServerTimeElapse(999950));
    }

    [Fact]
    public void FormatChecks()
    {
        Assert.True(Utils.CheckPhoneNumberFormat("13812345678"));
        Assert.False(Utils.CheckPhoneNumberFormat("12812345678"));
        Assert.True(Utils.CheckVerificationCodeFormat("123456"));
        Assert.False(Utils.CheckVerificationCodeFormat("12a456"));
        Assert.True(Utils.CheckIDCard18("11010519491231002X"));
        // Differs from the valid number above only in its last character.
        Assert.False(Utils.CheckIDCard18("110105194912310021"));
        Assert.True(Utils.CheckIDCard15("110105491231002"));
        Assert.Equal("张三李四...", Utils.CheckUserNameLengthLimit("张三李四王五", 8));
    }

    [Fact]
    public void GeometryAndSigning()
    {
        var v = new Vector2(1, 0);
        // Rotating (1, 0) a quarter turn about the origin gives (0, 1); floats are compared to 4
        // decimals.
        Utils.Rotate(ref v, Vector2.zero, Mathf.PI / 2);
        Assert.Equal(0f, v.x, 4);
        Assert.Equal(1f, v.y, 4);
        var p = Vector2.zero;
        // The two diagonals of the square from (0, 0) to (2, 2) cross at (1, 1).
        Assert.True(Utils.GetIntersectPoint(new Vector2(0, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(2, 0), ref p));
        Assert.Equal(1f, p.x, 4);
        var d = new System.Collections.Generic.SortedDictionary<string, string> { { "b", "2 3" }, { "a", "1" } };
        // Keys come out in sorted order, and the space is encoded as %20.
        Assert.Equal("a=1&b=2%203", Utils.GetUrlParamsWithoutNicai(d));
        Assert.StartsWith("a=1&b=2%203&code=", Utils.GetUrlParamsWithCode(d));
    }
}
