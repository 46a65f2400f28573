// Stand-in for the maker's NORVAVAN base library: float comparison with a tolerance.
using System;

namespace NORVAVAN
{
    public static class NORVAVANMath
    {
        public static bool Equals(float a, float b) => throw new NotImplementedException();
    }
}
