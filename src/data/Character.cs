/*
 * Character is the base for anything drawn from the body sheet: charaIndex_ picks the image that
 * DrawHuman uses, and GetMotionType returns the stored motion type.
 */
namespace data
{
    /// <summary>
    /// 体画像を持つキャラクター
    /// </summary>
    public class Character
    {
        public int charaIndex_;
        
        public int motionType_;
        
        public Character(int charaIndex)
        {
            charaIndex_ = charaIndex;
        }
        
        public int GetMotionType()
        {
            return motionType_;
        }
    }
}
