using System;
using SimpleJson;
using UnityEngine;

/// <summary>
/// Reads the error code "_c" (200 is success) and typed values from a server reply.
/// </summary>
public static class ErrorCodeExtension
{
    public const int SUCCESS = 200;

    public static int GetErrorCode(this JsonObject data)
    {
        return data.TryGetInt("_c", SUCCESS);
    }

    public static bool IsError(this JsonObject data)
    {
        return data.GetErrorCode() != SUCCESS;
    }

    /// <summary>
    /// Returns true when the reply is missing or an error, after showing its message
    /// ("ERR_" + code) and running onError when the box closes.
    /// </summary>
    public static bool StandardErrorHandler(this JsonObject data, Action onError)
    {
        if (data != null && !data.IsError()) {
            return false;
        }
        string key = data == null ? "ERR_Timeout" : "ERR_" + data.GetErrorCode();
        Singleton<MenuMessageBox>.ins.Show(Localization.instance.TryGet(key, "ERR_Session"), string.Empty, UIWidget.Pivot.Center, onError, 10, E_ModalLayer.System);
        return true;
    }

    public static bool StandardErrorHandler(this JsonObject data)
    {
        return data.StandardErrorHandler(null);
    }

    public static int TryGetInt(this JsonObject data, string key, int defaultValue)
    {
        object value;
        try {
            return data.TryGetValue(key, out value) ? Convert.ToInt32(value) : defaultValue;
        }
        catch (Exception) {
            return defaultValue;
        }
    }

    public static uint TryGetUInt(this JsonObject data, string key, uint defaultValue)
    {
        object value;
        try {
            return data.TryGetValue(key, out value) ? Convert.ToUInt32(value) : defaultValue;
        }
        catch (Exception) {
            return defaultValue;
        }
    }
}
