// Stand-in for the maker's framework bit helpers (bririlin.unity.util.BitUtil).
namespace bririlin.unity.util
{
    public class BitUtil
    {
        /// <summary>
        /// Whether all the bits of the mask are set
        /// </summary>
        public static bool Check(int bits, int mask)
        {
            return (bits & mask) == mask;
        }
        
        /// <summary>
        /// Splits two 16-bit values packed into one int: {upper, lower}
        /// </summary>
        public static int[] Split(int packed)
        {
            return new int[] {packed >> 16, packed & 65535};
        }
    }
}
