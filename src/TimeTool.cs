using System;

/// <summary>
/// 時間の取得。秒単位のUnix時間と、最後に保存した時間からの経過秒数
/// </summary>
public static class TimeTool
{
    public static int getNowUnixTime()
    {
        return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// DATAKEY_INT_LASTUNIXTIMEからの経過秒数。保存がなければ0
    /// </summary>
    public static int getTimeProgress()
    {
        if (!ES2.Exists(DataKey.DATAKEY_INT_LASTUNIXTIME))
        {
            return 0;
        }
        return getNowUnixTime() - ES2.Load<int>(DataKey.DATAKEY_INT_LASTUNIXTIME);
    }
}
