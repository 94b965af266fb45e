using UnityEngine;

public static class MyGameManager
{
    /// <summary> End of the purchase offer's window in Unix seconds, 0 when none was stored. </summary>
    public static long offerTime
    {
        get { return long.Parse(PlayerPrefs.GetString("offerTime", "0")); }
        set { PlayerPrefs.SetString("offerTime", value.ToString()); }
    }
}
