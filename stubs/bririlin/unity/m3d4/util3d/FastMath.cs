// Stand-in for the maker's framework fast math (bririlin.unity.m3d4.util3d.FastMath).
namespace bririlin.unity.m3d4.util3d
{
    public class FastMath
    {
        public static float Sqrt(float value)
        {
            return (float) System.Math.Sqrt(value);
        }
        
        public static float Sin(int degrees)
        {
            return (float) System.Math.Sin(degrees * System.Math.PI / 180);
        }
        
        public static float Abs(float value)
        {
            return System.Math.Abs(value);
        }
    }
}
