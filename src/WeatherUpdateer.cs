using UnityEngine;

/// <summary> While in use, holds the sky at the weather that the admin panel sets. </summary>
public class WeatherUpdateer : MonoBehaviour
{
    public bool use;
    public bool isRainNow;
    public TOD_WeatherType Weather;
    public TOD_CloudType Clouds;

    public GameObject rain;

    void Update()
    {
        if (!use) return;

        rain.SetActive(isRainNow);
        TOD_Sky.Instance.Weather = Weather;
        TOD_Sky.Instance.Clouds = Clouds;
    }
}
