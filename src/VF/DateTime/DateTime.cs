/*
 * Keeps a single minute counter and converts it to a day number, hour and minute on each read.
 * Alongside it, a weather manager starts on the first configured weather and switches when asked.
 */
using UnityEngine;

namespace ElleLia.VF.DateTime.Logic
{
    public record GameTime(int Hour, int Minute);

    public record GameDay(int Number, GameTime Time);

    public class DateTimeSceneManager
    {
        private const int MINUTES_IN_DAY = 24 * 60;

        private int _totalMinutes;

        /// <summary>
        /// Days count from 0. For 1,500 minutes this gives day 1 (1500 / 1440), hour 1 (1500 % 1440
        /// is 60, and 60 / 60 is 1) and minute 0.
        /// </summary>
        public GameDay Day => new GameDay(_totalMinutes / MINUTES_IN_DAY, new GameTime(_totalMinutes % MINUTES_IN_DAY / 60, _totalMinutes % 60));

        public DateTimeSceneManager(int p_startMinutes) => _totalMinutes = p_startMinutes;

        /// <summary>
        /// Moves the clock forward, rolling over days.
        /// </summary>
        public void TimeLapse(int p_days, int p_hours, int p_minutes) => _totalMinutes += p_days * MINUTES_IN_DAY + p_hours * 60 + p_minutes;
    }

    public class WeatherDefinitionSO : ScriptableObject { }

    public class WeatherConfigSO : ScriptableObject
    {
        public WeatherDefinitionSO[] Weathers { get; set; }
    }

    public interface IWeatherSceneManager
    {
        WeatherConfigSO Config { get; }

        void SetWeather(WeatherDefinitionSO p_weather);
    }

    public class WeatherSceneManager : IWeatherSceneManager
    {
        public WeatherConfigSO Config { get; }

        public WeatherDefinitionSO CurrentWeather { get; private set; }

        public WeatherSceneManager(WeatherConfigSO p_config)
        {
            Config = p_config;
            // The config must list at least one weather, because an empty array makes this index
            // throw.
            CurrentWeather = p_config.Weathers[0];
        }

        public void SetWeather(WeatherDefinitionSO p_weather) => CurrentWeather = p_weather;
    }
}
