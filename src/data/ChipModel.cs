/*
 * ChipModel holds one map-chip model's flag bits and upkeep cost, and Check tests a flag against
 * those bits through BitUtil.Check.
 */
namespace data
{
    using bririlin.unity.util;
    
    /// <summary>
    /// マップチップのモデル
    /// </summary>
    public class ChipModel
    {
        public int flags_;
        
        // 維持費
        public int upkeep_;
        
        public ChipModel(int flags, int upkeep)
        {
            flags_ = flags;
            upkeep_ = upkeep;
        }
        
        public bool Check(int flag)
        {
            return BitUtil.Check(flags_, flag);
        }
    }
}
