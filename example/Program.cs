using Newtonsoft.Json;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts ClodeMessageInit on a new object, waits until A is true and
/// prints the settings it ended with.
/// </summary>
public class Program
{
    static void Main()
    {
        ClodeMessageInit init = new GameObject().AddComponent<ClodeMessageInit>();
        while (!init.A)
        {
            Thread.Sleep(100);
        }
        Debug.Log(JsonConvert.SerializeObject(init.waterParkMessage, Formatting.Indented));
    }
}
