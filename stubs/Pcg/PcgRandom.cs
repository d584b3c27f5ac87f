// Stand-in for the PCG random number library (Pcg.PcgRandom): the PCG32 generator (XSH-RR output on a
// 64-bit linear congruential state), so one seed always gives the same sequence.
using System;

namespace Pcg
{
    public class PcgRandom
    {
        const ulong Multiplier = 6364136223846793005UL, Increment = 1442695040888963407UL;
        ulong m_state;

        public PcgRandom() { SetSeed((int)DateTime.Now.Ticks); }

        public void SetSeed(int seed)
        {
            m_state = 0;
            NextUInt();
            m_state += (ulong)seed;
            NextUInt();
        }

        uint NextUInt()
        {
            ulong old = m_state;
            m_state = old * Multiplier + Increment;
            uint xorShifted = (uint)(((old >> 18) ^ old) >> 27);
            int rot = (int)(old >> 59);
            return (xorShifted >> rot) | (xorShifted << (-rot & 31));
        }

        /// <summary>An integer from minInclusive up to maxExclusive, without modulo bias.</summary>
        public int Next(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            uint range = (uint)(maxExclusive - minInclusive);
            uint threshold = (uint)(-range) % range;
            while (true)
            {
                uint r = NextUInt();
                if (r >= threshold) return (int)(minInclusive + r % range);
            }
        }
    }
}
