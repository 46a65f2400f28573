// Stand-in for the maker's NORVAVAN base library: float comparison with a tolerance.
using System;

namespace NORVAVAN
{
    public static class NORVAVANMath
    {
        /// <summary>
        /// True when a and b differ by less than 1e-4.
        /// </summary>
        public static bool Equals(float a, float b) => Math.Abs(a - b) < 1e-4f;
    }
}
