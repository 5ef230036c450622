/*
 * Holds one shared set of string settings, seeded with local defaults in Awake and, when the
 * device reports network reachability, replaced by values from a remote parameter fetched through
 * TJCfg. The remote value arrives as JSON text inside OnlineString. It is deserialized into
 * OwnOnlineParam, and its waterpark entries are copied field by field into waterParkMessage. Other
 * code reaches that object through the static _instance. A is set false by Load at startup and
 * true three seconds later, and it is also set true when parsing finishes or when the defaults are
 * kept.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain string fields that serve both as the live settings object and as the shape of each
/// waterpark entry in the remote JSON. Newtonsoft matches JSON keys to these field names, and a key
/// missing from an entry leaves that field null.
/// </summary>
public class ClodeController
{
    public string clodeOnOrOff;
    public string speddAdd;
    public string gameSucced;
    public string failgame;
    public string changeNum;
    public string randomName;
    public string superBox;
    public string changewindow;
    public string shockNum;
    public string tryAdshow;
    public string tryAdNormal;
    public string Guide;
    public string NameCreat;
    public string normalYanchi;
    public string NormalVideoChange;
    public string UpgradeTime;
}

/// <summary>
/// Shape of each bigIcon and smallIcon entry in the remote JSON. ParseCombineGameConfig
/// deserializes these arrays but does not read them.
/// </summary>
class CombineGameMenuItem
{
    public string id { get; set; }
    public string name { get; set; }
    public string type { get; set; }
    public string state { get; set; }
    public string sort { get; set; }
    public string tag { get; set; }
    public string des { get; set; }
    public string icon { get; set; }
}

/// <summary>
/// Root object of the JSON text carried in insertADParam.
/// </summary>
class OwnOnlineParam
{
    public string gameState;
    public CombineGameMenuItem[] bigIcon;
    public CombineGameMenuItem[] smallIcon;
    public ClodeController[] waterpark;
}

/// <summary>
/// Typed object returned by TJCfg.GetOnlineParam. Its insertADParam holds JSON text that is
/// deserialized a second time.
/// </summary>
class OnlineString
{
    public string insertADParam;
}
public  class ClodeMessageInit : MonoBehaviour
{
    public bool A;
    /// <summary>
    /// Assigned in Awake, so if several instances awake, static callers reach the last one.
    /// </summary>
    public static ClodeMessageInit _instance;
    public ClodeController waterParkMessage;
    private string CombineGameMenuGameState;
    List<ClodeController> waterparkControllersList;
    /// <summary>
    /// Defaults are filled before ReadOnlineParams runs, so the offline, empty-parameter and
    /// exception paths all leave these values in place.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        waterParkMessage = new ClodeController();
        waterParkMessage.clodeOnOrOff = "0";
        waterParkMessage.speddAdd = "0";
        waterParkMessage.gameSucced ="1" ;
        waterParkMessage.failgame = "1";
        waterParkMessage.changeNum ="2";
        waterParkMessage.randomName ="2";
        waterParkMessage.superBox = "90";
        waterParkMessage.changewindow ="3";
        waterParkMessage.shockNum = "60";
        waterParkMessage.tryAdshow = "2";
        waterParkMessage.tryAdNormal = "0";
        waterParkMessage.Guide = "1";
        waterParkMessage.normalYanchi = "0.4";
        waterParkMessage.NormalVideoChange = "0";
        waterParkMessage.NameCreat= "2";

        waterParkMessage.UpgradeTime = "10";

        ReadOnlineParams();

    }

    void ReadOnlineParams()//获取参数，调用parse解析
    {
        CombineGameMenuGameState = "on";
        Debug.Log("开始解析");
        // With no network the fetch is skipped and only the Load coroutine below runs.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            try
            {
                
                    TJCfg.WaitForData(() => { 
                                
                                OnlineString onlineString = TJCfg.GetOnlineParam<OnlineString>();
                                Debug.Log("WaitfortData"+ onlineString);

                        string total = onlineString.insertADParam;
                        Debug.Log("参数：" + total);
                        // A null or empty parameter keeps the local defaults and sets A to true
                        // without parsing.
                        if (string.IsNullOrEmpty(total))
                        {
                            Debug.LogError("使用本地");
                            A = true;
                            return;
                        }
                        ParseCombineGameConfig(total);
                        if (CombineGameMenuGameState.Contains("on"))
                        {
                            Debug.Log("CombineGameMenuGameState on");
                        }
                        if(CombineGameMenuGameState.Contains("off"))
                        {
                            Debug.Log("CombineGameMenuGameState off");
                        }

                    });
               
            }
            catch (System.Exception)
            {

                Debug.LogError("解析数据失败");
                A = true;
            }
        }
        // Started by name on every path. StartCoroutine runs Load up to its first yield at once,
        // so A becomes false here even if the callback has already set it true, and it turns true
        // three seconds later.
        StartCoroutine("Load");

    }

    IEnumerator Load()
    {
        A = false;
        yield return new WaitForSeconds(3);
        A = true;
    }
    void ParseCombineGameConfig(string parseString, bool UseLocalConfig = false)//添加参数
    {
        OwnOnlineParam onlineParam=  JsonConvert.DeserializeObject<OwnOnlineParam>(parseString);
        // Every entry overwrites all fields, so with several entries the last one wins; an empty
        // or missing array leaves the defaults.
        ClodeController[] waterpark = onlineParam.waterpark ?? new ClodeController[0];
        foreach(ClodeController c in waterpark)
        {
            // Assignments are unconditional, so a field absent from an entry overwrites its
            // default with null. For example, an entry holding only superBox leaves every other
            // setting null.
            waterParkMessage.clodeOnOrOff = c.clodeOnOrOff;
            Debug.Log("waterParkMessage.clodeOnOrOff" + waterParkMessage.clodeOnOrOff);
            waterParkMessage.speddAdd = c.speddAdd;
            waterParkMessage.gameSucced = c.gameSucced;
            waterParkMessage.failgame = c.failgame;
            waterParkMessage.changeNum = c.changeNum;
            waterParkMessage.randomName = c.randomName;
            waterParkMessage.superBox = c.superBox;
            waterParkMessage.changewindow = c.changewindow;
            waterParkMessage.shockNum = c.shockNum;
            waterParkMessage.tryAdshow = c.tryAdshow;
            waterParkMessage.tryAdNormal = c.tryAdNormal;
            waterParkMessage.Guide = c.Guide;
            waterParkMessage.normalYanchi = c.normalYanchi;
            waterParkMessage.NameCreat = c.NameCreat;
            waterParkMessage.NormalVideoChange = c.NormalVideoChange;
            waterParkMessage.UpgradeTime = c.UpgradeTime;
        }
        Debug.Log("数据解析完毕"+waterParkMessage.superBox);
        // Set after copying, so A is true once the remote values are in waterParkMessage.
        A= true;
    }
}
