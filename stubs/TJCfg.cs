// Stand-in for the online-parameter service: instead of a server, the parameters are one JSON
// object in the local file named by the environment variable TJCFG_PARAMS.
using Newtonsoft.Json;
using System;
using System.IO;

public static class TJCfg
{
    static string ParamsPath
    {
        get { return Environment.GetEnvironmentVariable("TJCFG_PARAMS"); }
    }

    /// <summary>
    /// Calls back when the parameters file exists; with none, no data ever arrives, as with a
    /// server that never answers.
    /// </summary>
    public static void WaitForData(Action onData)
    {
        if (File.Exists(ParamsPath))
        {
            onData();
        }
    }

    public static T GetOnlineParam<T>()
    {
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(ParamsPath));
    }
}
