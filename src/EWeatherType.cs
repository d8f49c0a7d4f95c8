/// <summary>
/// A weather of the world light (WeatherLightCtrl.WeatherData, SetWeatherOption); the weathers
/// themselves are set up in the scene and the module configs by number.
/// </summary>
public enum EWeatherType
{
}
