/*
 * FrmAction is battle-screen state holding two Vectors, allFighters_ and pop_, and no behaviour.
 */
namespace form
{
    using java.util;
    
    /// <summary>
    /// 戦闘画面
    /// </summary>
    public class FrmAction
    {
        public Vector allFighters_ = new Vector();
        
        public Vector pop_ = new Vector();
    }
}
