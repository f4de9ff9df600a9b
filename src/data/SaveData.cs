namespace data
{
    /// <summary>
    /// セーブデータ
    /// </summary>
    public class SaveData
    {
        // [2] 画質 1:高, [23] 経過カウント
        public int[] ints = new int[24];
        
        // [0] 名前, [1] 名字
        public System.String[] strs = new System.String[2];
    }
}
