/*
 * Checks the script engine end to end. Each test writes a script into a fresh temporary folder and
 * loads it as an Engine's config on a new GameObject. After one loop step, it reads globals with
 * GetObject or calls script functions with CallFunction. The engine collection keeps these tests
 * from running in parallel, since EventCenter is shared.
 */
using System;
using System.IO;
using EventCenter = Fish.EventCenter;
using Fish.CS;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// FishLang: a script from an Engine's TextAsset config, parsed in Awake and run on the engine loop
[Collection("engine")]
public class FishLangTests
{
    // the config comes from a bundle, as the game's prefabs get it
    static Engine Run(string script, Action<GameObject> build = null)
    {
        // A GUID folder per run keeps repeated runs from reading each other's script.
        string dir = Path.Combine(Path.GetTempPath(), "config_fishlang_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "script.txt"), script);
        var go = new GameObject("fishlang");
        // The object stays inactive until the config is set and the build hook has added children,
        // so Awake parses the complete setup.
        go.SetActive(false);
        build?.Invoke(go);
        var engine = go.AddComponent<Engine>();
        engine.config = (TextAsset)AssetBundle.LoadFromFile(dir).LoadAsset("script");
        go.SetActive(true);
        // One 0.02 s step lets the engine loop run the script's Start before the test reads any
        // value.
        EngineLoop.Step(0.02f);
        return engine;
    }

    [Fact]
    public void VariablesArithmeticAndFunctions()
    {
        // Traced: sum = (2+3)*2 = 10, 7/2 = 3 as integers, 7%3 = 1, 7/2.0 = 3.5 and (1+2)*3-4 = 5.
        // big is (10>9 && 7<7) || 7<8, which is true.
        var e = Run(@"
int a = 7;
int sum = Add(2, 3) * 2; // 函数先登记后执行
int quot = a / 2;
int rest = a % 3;
float half = a / 2.0;
int prec = (1 + 2) * 3 - 4;
bool big = sum > 9 && a < 7 || a < 8; // 赋值右边不能有 =
string label = ""n:"" + sum;
Add(int x, int y)
{
    return x + y;
}
");
        Assert.Equal(10, e.GetObject("sum"));
        Assert.Equal(3, e.GetObject("quot"));
        Assert.Equal(1, e.GetObject("rest"));
        Assert.Equal(3.5f, e.GetObject("half"));
        Assert.Equal(5, e.GetObject("prec"));
        Assert.Equal(true, e.GetObject("big"));
        Assert.Equal("n:10", e.GetObject("label"));
        // a function's parameters live in its own scope; an assignment reaches the global that holds the name
        Assert.Null(e.GetObject("x"));
        // Arguments travel as text and are evaluated in the script: a is 7, so Add gives 9.
        Assert.Equal(9, e.CallFunction("Add", "a, 2"));
    }

    [Fact]
    public void ForWhileIfParagraphs()
    {
        // Traced: total = 1+2+3+4 = 10. n steps 20, 17, 14, 11, 8 and breaks below 10. total == 10
        // picks "b". The inner breaks still let the for add 3, and the if adds 10 after its loop
        // breaks, giving 13.
        var e = Run(@"
int total = 0;
int n = 0;
int after = 0;
string grade = """";
Start()
{
    total = 0;
    for (int i = 1; i <= 4; i = i + 1)
    {
        total = total + i;
    }
    n = 20;
    while (n > 0)
    {
        n = n - 3;
        if (n < 10)
        {
            break;
        }
    }
    if (total > 20)
    {
        grade = ""a"";
    }
    else if (total == 10)
    {
        grade = ""b"";
    }
    else
    {
        grade = ""c"";
    }
    // a break leaves its own loop only: the paragraph around the loop goes on
    after = 0;
    for (int k = 0; k < 3; k = k + 1)
    {
        while (true)
        {
            break;
        }
        after = after + 1;
    }
    if (after == 3)
    {
        for (int m = 0; m < 5; m = m + 1)
        {
            break;
        }
        after = after + 10;
    }
}
");
        Assert.Equal(10, e.GetObject("total"));
        Assert.Equal(8, e.GetObject("n"));
        Assert.Equal("b", e.GetObject("grade"));
        Assert.Equal(13, e.GetObject("after"));
        // run again: the break of the last run does not stick to the paragraphs
        e.SetObject("n", 0);
        e.CallFunction("Start");
        Assert.Equal(8, e.GetObject("n"));
    }

    // a return inside a loop gives its value; two ifs one after another are two paragraphs; a name holding "return" is a name
    [Fact]
    public void ReturnInALoopAndIfsOneAfterAnother()
    {
        var e = Run(@"
int c = 0;
int returnValue = 0;
Find(int k)
{
    for (int i = 0; i < 5; i = i + 1)
    {
        if (i == k)
        {
            return i * 10;
        }
    }
    return -1;
}
Start()
{
    if (c == 0)
    {
        c = c + 1;
    }
    if (c == 1)
    {
        c = c + 10;
    }
    returnValue = 5;
}
");
        // Find(3) returns from inside the loop at i == 3, giving 3*10 = 30 and skipping the
        // trailing -1.
        Assert.Equal(30, e.CallFunction("Find", "3"));
        Assert.Equal(11, e.GetObject("c"));
        Assert.Equal(5, e.GetObject("returnValue"));
    }

    [Fact]
    public void EventsButtonsAndJObjectsReachScriptHandlers()
    {
        GameObject btn = null;
        var e = Run(@"
int got = 0;
int clicks = 0;
Start()
{
    CS_ListenEvent(""fishlang_evt"", ""OnEvt"");
}
OnEvt(int v)
{
    got = got + v;
}
btnOk.onClick = OnOk;
OnOk()
{
    clicks = clicks + 1;
    int lv = CS_JObjectGetValue(initData, ""user/level"");
    CS_JObjectSetParam(initData, ""next"", lv + 1);
    CS_JObjectSetParam(initData, ""name"", ""v"" + lv);
}
", go =>
        {
            // The child is named btnOk so the script's btnOk.onClick line can find its Button.
            btn = new GameObject("btnOk");
            btn.transform.SetParent(go.transform);
            btn.AddComponent<Button>();
        });
        var data = JObject.Parse("{\"user\":{\"level\":4},\"params\":{}}");
        // Init hands data to the script as initData, and the handlers write into that same
        // JObject.
        e.Init(data);
        EventCenter.Trigger("fishlang_evt", 5);
        EventCenter.Trigger("fishlang_evt", 2);
        Assert.Equal(7, e.GetObject("got"));

        // The click reads level 4 from user/level, then writes next = 5 and name = "v4" under
        // params.
        btn.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, e.GetObject("clicks"));
        Assert.Equal(5, (int)data["params"]["next"]);
        Assert.Equal("v4", (string)data["params"]["name"]);

        // destroyed: the engine stops listening
        UnityEngine.Object.Destroy(e.gameObject);
        // Destroy takes effect at the end of a frame, so a step is needed before the listener is
        // gone.
        EngineLoop.Step(0.02f);
        EventCenter.Trigger("fishlang_evt", 100);
        Assert.Equal(7, e.GetObject("got"));
    }

    [Fact]
    public void UnknownCallsAndBadArithmetic()
    {
        var e = Run(@"
int r = Missing(1);
string s = nobody;
Div(int d)
{
    return 1 / d;
}
");
        // an undefined function gives nothing, an unknown name is its own text
        Assert.Null(e.GetObject("r"));
        Assert.Equal("nobody", e.GetObject("s"));
        // With 2.0 the division is float and gives 0.5; with 0 the exception reaches the caller of
        // CallFunction.
        Assert.Equal(0.5f, e.CallFunction("Div", "2.0"));
        Assert.Throws<DivideByZeroException>(() => e.CallFunction("Div", "0"));
    }
}
