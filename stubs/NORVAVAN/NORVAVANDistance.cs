// Stand-in for the maker's NORVAVAN base library: distances and their units.
using System;

namespace NORVAVAN
{
    public enum DistanceUnit { Meter, Foot }

    /// <summary>
    /// A distance, held in metres.
    /// </summary>
    public class NORVAVANDistance
    {
        private const float FOOT = 0.3048f;
        private float _Meter;

        /// <summary>
        /// The unit shown to the user (default metres).
        /// </summary>
        public static DistanceUnit Unit { get; set; }

        public NORVAVANDistance(float value, DistanceUnit unit)
        {
            _Meter = unit == DistanceUnit.Foot ? value * FOOT : value;
        }

        public float Meter => _Meter;

        /// <summary>
        /// The distance in the current Unit.
        /// </summary>
        public float CurDistance => Unit == DistanceUnit.Foot ? _Meter / FOOT : _Meter;

        /// <summary>
        /// The sign of a unit: m or ft.
        /// </summary>
        public static string ToString(DistanceUnit unit) => unit == DistanceUnit.Foot ? "ft" : "m";
    }
}
