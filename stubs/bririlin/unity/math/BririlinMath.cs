// Stand-in for the maker's framework geometry (bririlin.unity.math.BririlinMath): the circles of a triangle ABC.
namespace bririlin.unity.math
{
    public class BririlinMath
    {
        /// <summary>
        /// The inscribed circle: result = {centre x, centre y, radius}
        /// </summary>
        public static float[] GetInscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, float[] result)
        {
            return GetTangentCircle(ax, ay, bx, by, cx, cy, -1, result);
        }
        
        /// <summary>
        /// The escribed circle tangent to side BC (0), CA (1) or AB (2)
        /// </summary>
        public static float[] GetEscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, int side, float[] result)
        {
            return GetTangentCircle(ax, ay, bx, by, cx, cy, side, result);
        }
        
        public static float[] GetCircumscribedCircle(float ax, float ay, float bx, float by, float cx, float cy, float[] result)
        {
            float a2 = ax * ax + ay * ay;
            float b2 = bx * bx + by * by;
            float c2 = cx * cx + cy * cy;
            float d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            result[0] = (a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / d;
            result[1] = (a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / d;
            result[2] = Length(result[0] - ax, result[1] - ay);
            return result;
        }
        
        // The centre weights each corner by the length of the side facing it; the escribed circle negates the weight facing its side
        private static float[] GetTangentCircle(float ax, float ay, float bx, float by, float cx, float cy, int side, float[] result)
        {
            float[] w = {Length(cx - bx, cy - by), Length(ax - cx, ay - cy), Length(bx - ax, by - ay)};
            if (side >= 0)
            {
                w[side] = -w[side];
            }
            float sum = w[0] + w[1] + w[2];
            float area = System.Math.Abs((bx - ax) * (cy - ay) - (cx - ax) * (by - ay)) / 2;
            result[0] = (w[0] * ax + w[1] * bx + w[2] * cx) / sum;
            result[1] = (w[0] * ay + w[1] * by + w[2] * cy) / sum;
            result[2] = area * 2 / sum;
            return result;
        }
        
        private static float Length(float dx, float dy)
        {
            return (float) System.Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
