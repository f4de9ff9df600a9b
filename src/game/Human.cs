/*
 * Human is a person on the map, holding a draw position, power with a hundredths part, a state
 * code, a workshop building and the chip it stands on. ChangeState only stores the code. Dispose
 * only drops the chip link and leaves workshop_ and every other field as it is.
 */
namespace game
{
    /// <summary>
    /// 人
    /// </summary>
    public class Human : data.Character
    {
        public int type_;
        
        // 描画位置
        public int x_;
        
        public int y_;
        
        public int hideCount_;
        
        public int power_;
        
        // 1/100
        public int powerDecimal_;
        
        public int powerMax_;
        
        public int state_;
        
        public Building workshop_;
        
        // 立っているチップ
        public MapChip mapChip_;
        
        public Human(int type, int charaIndex) : base(charaIndex)
        {
            type_ = type;
        }
        
        public MapChip GetMapChip()
        {
            return mapChip_;
        }
        
        public int GetPowerMax()
        {
            return powerMax_;
        }
        
        public void  ChangeState(int state)
        {
            state_ = state;
        }
        
        public void  Dispose()
        {
            mapChip_ = null;
        }
    }
}
