/*
 * Map holds the map as rows of chips placed on an isometric diamond grid, plus one list of
 * buildings per chip model.
 */
namespace game
{
    using java.util;
    
    /// <summary>
    /// マップ
    /// </summary>
    public class Map
    {
        // 傾斜ごとに上、右、下、左の角が上がっているか
        public static readonly int[][] SLOPE_ALTITUDE = {new int[] {0, 0, 0, 0}, new int[] {1, 1, 0, 0}, new int[] {0, 1, 1, 0}, new int[] {0, 0, 1, 1}, new int[] {1, 0, 0, 1}};
        
        // [j][i] j行 i列
        public MapChip[][] mapchips_;
        
        // チップモデルごとの建物
        public Vector[] modelTable_;
        
        public Map(int width, int height, int modelNum)
        {
            mapchips_ = new MapChip[height][];
            for (int j = 0; j < height; j++)
            {
                mapchips_[j] = new MapChip[width];
                for (int i = 0; i < width; i++)
                {
                    mapchips_[j][i] = new MapChip();
                    // Each column step moves half a 60x30 diamond right and down, and each row
                    // step moves half a diamond left and down, so chip [1][1] sits at (0, 30) on
                    // the same screen row as [0][2] at (60, 30).
                    mapchips_[j][i].drawX_ = (i - j) * 30;
                    mapchips_[j][i].drawY_ = (i + j) * 15;
                }
            }
            modelTable_ = new Vector[modelNum];
            for (int i = 0; i < modelNum; i++)
            {
                modelTable_[i] = new Vector();
            }
        }
    }
}
