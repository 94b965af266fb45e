// Stand-in for the Time of Day sky asset (TOD_Sky, TOD_Weather, TOD_CloudType): a sky that keeps
// its hour and the weather and clouds it is handed; nothing is drawn.
using UnityEngine;

public enum TOD_WeatherType { Clear, Rain, Storm, Fog }

public enum TOD_CloudType { None, Light, Cloudy, Overcast }

public class TOD_CycleParameters
{
    public float Hour = 12;
}

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance;

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
    public TOD_WeatherType Weather;
    public TOD_CloudType Clouds;

    void Awake()
    {
        Instance = this;
    }
}

/// <summary> A weather preset; the admin dropdown lists them in this order. </summary>
public class TOD_Weather
{
    public static TOD_Weather[] weathers =
    {
        new TOD_Weather { Weather = TOD_WeatherType.Clear },
        new TOD_Weather { Weather = TOD_WeatherType.Rain },
        new TOD_Weather { Weather = TOD_WeatherType.Storm },
        new TOD_Weather { Weather = TOD_WeatherType.Fog }
    };

    public TOD_WeatherType Weather;
}
