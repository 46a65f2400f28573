// Stand-in for the maker's NORVAVAN base library: temperatures and their units.
using System;

namespace NORVAVAN
{
    public enum TemperatureUnit { C, F, K }

    public class NORVAVANTemperature
    {
        public static TemperatureUnit Unit { get; set; }
        public static int Decimal { get; set; }
        public static string DecimalFormat => throw new NotImplementedException();

        public NORVAVANTemperature(float value, TemperatureUnit unit) => throw new NotImplementedException();

        public float Kelvin => throw new NotImplementedException();
        public float CurTemperature => throw new NotImplementedException();

        public static float CelsiurToKelvin(float celsius) => throw new NotImplementedException();
        public static string ToString(TemperatureUnit unit) => throw new NotImplementedException();
    }
}
