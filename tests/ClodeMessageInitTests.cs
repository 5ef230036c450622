/*
 * Each test writes a JSON params file named by TJCFG_PARAMS, starts ClodeMessageInit through
 * AddComponent, which runs Awake, and then checks the fields of waterParkMessage against the
 * defaults or the file's values. The test also checks what Debug.LogError wrote.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts ClodeMessageInit as the engine does, on a params file each test writes; kept in one class
/// because the instance, the reachability and the environment are shared.
/// </summary>
public class ClodeMessageInitTests : IDisposable
{
    /// <summary>
    /// Path.GetTempFileName already creates an empty file, so the path exists before StartWith
    /// writes to it.
    /// </summary>
    readonly string paramsPath = Path.GetTempFileName();
    readonly StringWriter errors = new StringWriter();

    public ClodeMessageInitTests()
    {
        Environment.SetEnvironmentVariable("TJCFG_PARAMS", paramsPath);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Sends Debug.LogError output into errors, which the assertions below read.
        Console.SetError(errors);
    }

    public void Dispose()
    {
        File.Delete(paramsPath);
    }

    ClodeMessageInit StartWith(string insertADParam)
    {
        // The payload is wrapped as {"insertADParam": value}, so the payload travels as a JSON
        // string inside the params file.
        File.WriteAllText(paramsPath, JsonConvert.SerializeObject(new { insertADParam }));
        return new GameObject().AddComponent<ClodeMessageInit>();
    }

    static string Waterpark(params string[] entryValues)
    {
        // Reflection sets every public field of an entry to one value. For example,
        // Waterpark("first", "last") gives two entries: one with every field "first" and one with
        // every field "last".
        ClodeController[] entries = Array.ConvertAll(entryValues, value =>
        {
            ClodeController entry = new ClodeController();
            foreach (FieldInfo field in typeof(ClodeController).GetFields())
            {
                field.SetValue(entry, value);
            }
            return entry;
        });
        return JsonConvert.SerializeObject(new { waterpark = entries });
    }

    static void AssertDefaults(ClodeController message)
    {
        Assert.Equal("90", message.superBox);
        Assert.Equal("0.4", message.normalYanchi);
        Assert.Equal("10", message.UpgradeTime);
    }

    [Fact]
    public void WaterparkEntriesOverrideEveryDefaultAndTheLastWins()
    {
        ClodeController message = StartWith(Waterpark("first", "last")).waterParkMessage;

        // Every field must equal "last", which shows that a later entry overrides an earlier one.
        Assert.All(typeof(ClodeController).GetFields(), field => Assert.Equal("last", field.GetValue(message)));
    }

    [Theory]
    [InlineData("", "使用本地")]
    [InlineData("{not json", "解析数据失败")]
    public void AnEmptyOrInvalidParamKeepsTheDefaults(string insertADParam, string logged)
    {
        ClodeMessageInit init = StartWith(insertADParam);

        AssertDefaults(init.waterParkMessage);
        Assert.Contains(logged, errors.ToString());
    }

    [Fact]
    public void APayloadWithoutWaterparkKeepsTheDefaultsWithoutAnError()
    {
        ClodeMessageInit init = StartWith("{\"gameState\":\"on\"}");

        AssertDefaults(init.waterParkMessage);
        Assert.Empty(errors.ToString());
    }

    [Fact]
    public void AnOfflineDeviceKeepsTheDefaultsAndIsReadyAfterLoadsWait()
    {
        // This has to be set before StartWith, because Awake runs inside AddComponent.
        Application.internetReachability = NetworkReachability.NotReachable;
        ClodeMessageInit init = StartWith(Waterpark("remote"));
        Assert.False(init.A);

        // The deadline stops the poll after 30 seconds if A never turns true.
        DateTime deadline = DateTime.Now.AddSeconds(30);
        while (!init.A && DateTime.Now < deadline)
        {
            Thread.Sleep(50);
        }
        Assert.True(init.A);
        AssertDefaults(init.waterParkMessage);
    }
}
