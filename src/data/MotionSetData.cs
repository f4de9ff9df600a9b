/*
 * MotionSetData holds a two-level array of MotionData and a flag word whose bits Check tests
 * through BitUtil.Check.
 */
namespace data
{
    using bririlin.unity.util;
    
    /// <summary>
    /// モーションタイプごと、抜刀の有無ごとのモーション
    /// </summary>
    public class MotionSetData
    {
        // 1: ループする
        public int flags_;
        
        public MotionData[][] motions_;
        
        public bool Check(int flag)
        {
            return BitUtil.Check(flags_, flag);
        }
    }
}
