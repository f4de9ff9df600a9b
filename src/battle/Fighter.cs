/*
 * Fighter adds nothing to Character; the constructor only passes the body-sheet index on.
 */
namespace battle
{
    /// <summary>
    /// 戦闘するキャラクター
    /// </summary>
    public class Fighter : data.Character
    {
        public Fighter(int charaIndex) : base(charaIndex)
        {
        }
    }
}
