namespace game
{
    /// <summary>
    /// 建物
    /// </summary>
    public class Building
    {
        // 入居、勤務している人
        public Human human_;
    }
}
