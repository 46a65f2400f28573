// Stand-in for the maker's NORVAVAN base library: distances and their units.
using System;

namespace NORVAVAN
{
    public enum DistanceUnit { Meter, Foot }

    public class NORVAVANDistance
    {
        public static DistanceUnit Unit { get; set; }

        public NORVAVANDistance(float value, DistanceUnit unit) => throw new NotImplementedException();
        public float Meter => throw new NotImplementedException();
        public float CurDistance => throw new NotImplementedException();
        public static string ToString(DistanceUnit unit) => throw new NotImplementedException();
    }
}
