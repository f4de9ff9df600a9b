/*
 * MotionData is plain data: motion speeds, maximum frames and body-sheet frame numbers, with no
 * logic.
 */
namespace data
{
    /// <summary>
    /// 姿勢ごとのモーション
    /// </summary>
    public class MotionData
    {
        public int[] motionSpeed_;
        
        public int[] motionMaxFrame_;
        
        // 体画像のフレーム番号
        public int[][] motionFrames_;
    }
}
