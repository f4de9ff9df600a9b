/*
 * FrmGame is game-screen view state: the human the view follows, null until set, and a zoom
 * percentage that starts at 100.
 */
namespace form
{
    using game;
    
    /// <summary>
    /// ゲーム画面
    /// </summary>
    public class FrmGame
    {
        // 視点が追う人
        public Human focus_;
        
        // 表示倍率 (%)
        public int scale_ = 100;
        
        public int GetScale()
        {
            return scale_;
        }
    }
}
