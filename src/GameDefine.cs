using System;

/// <summary>
/// Server addresses and build switches. Each value comes from the environment variable of the same
/// name, with a default on this machine.
/// </summary>
public class GameDefine : Singleton<GameDefine>
{
    public string GATE_IP = Setting("GATE_IP", "127.0.0.1");
    public int GATE_PORT = int.Parse(Setting("GATE_PORT", "13010"));
    public string AUTH_IP = Setting("AUTH_IP", "127.0.0.1");
    public int AUTH_PORT = int.Parse(Setting("AUTH_PORT", "13012"));
    public string[] BUNDLE_SERVER_PATH_ROOT_LIST = Setting("BUNDLE_SERVER", "http://127.0.0.1:18080/").Split(',');
    public string DMP_HOST = Setting("DMP_HOST", "127.0.0.1:18080");
    public bool MOBAGE = Setting("MOBAGE", "0") == "1";
    public bool SHOW_CHEAT = Setting("SHOW_CHEAT", "0") == "1";
    public bool SHOW_CKDEBUG = Setting("SHOW_CKDEBUG", "0") == "1";
    public bool LOCAL_MODE = Setting("LOCAL_MODE", "0") == "1";

    private static string Setting(string name, string defaultValue)
    {
        string value = Environment.GetEnvironmentVariable(name);
        return string.IsNullOrEmpty(value) ? defaultValue : value;
    }
}
