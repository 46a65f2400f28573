// Stand-in for the maker's NORVAVAN base library: temperatures and their units.
using System;

namespace NORVAVAN
{
    public enum TemperatureUnit { C, F, K }

    /// <summary>
    /// A temperature, held in kelvin.
    /// </summary>
    public class NORVAVANTemperature
    {
        private float _Kelvin;

        /// <summary>
        /// The unit shown to the user (default ℃).
        /// </summary>
        public static TemperatureUnit Unit { get; set; }

        /// <summary>
        /// Decimals shown (default 1).
        /// </summary>
        public static int Decimal { get; set; } = 1;

        /// <summary>
        /// Number format for Decimal, e.g. "F1".
        /// </summary>
        public static string DecimalFormat => "F" + Decimal;

        public NORVAVANTemperature(float value, TemperatureUnit unit)
        {
            _Kelvin = unit == TemperatureUnit.C ? CelsiurToKelvin(value) : unit == TemperatureUnit.F ? CelsiurToKelvin((value - 32f) * 5f / 9f) : value;
        }

        public float Kelvin => _Kelvin;

        /// <summary>
        /// The temperature in the current Unit.
        /// </summary>
        public float CurTemperature => Unit == TemperatureUnit.C ? _Kelvin - 273.15f : Unit == TemperatureUnit.F ? (_Kelvin - 273.15f) * 9f / 5f + 32f : _Kelvin;

        public static float CelsiurToKelvin(float celsius) => celsius + 273.15f;

        /// <summary>
        /// The sign of a unit: ℃, ℉ or K.
        /// </summary>
        public static string ToString(TemperatureUnit unit) => unit == TemperatureUnit.C ? "℃" : unit == TemperatureUnit.F ? "℉" : "K";
    }
}
