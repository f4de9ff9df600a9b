// Stand-in for the maker's sprite animation (bririlin.unity.graphics.Seb). frames_[frame][n] is one sprite, int[10]:
// [0] layer, [1] image index (-1: none), [2] [3] source x, y, [4] [5] width, height, [6] [7] offset, [8] [9] flip h, v.
namespace bririlin.unity.graphics
{
    public class Seb
    {
        private int[][][] frames_;
        
        public Seb(int[][][] frames)
        {
            frames_ = frames;
        }
        
        public void  DrawFrame(Graphics g, int x, int y, Image[] img, int frame)
        {
            DrawFrame(g, x, y, img, frame, -1);
        }
        
        /// <summary>
        /// Draws the sprites of one layer of the frame, all of them when layer is -1
        /// </summary>
        public void  DrawFrame(Graphics g, int x, int y, Image[] img, int frame, int layer)
        {
            foreach (int[] sp in frames_[frame])
            {
                if (sp[1] < 0 || (layer != -1 && sp[0] != layer))
                {
                    continue;
                }
                int flip = sp[8] + sp[9] * 2;
                if (flip != 0)
                {
                    g.SetFlipMode(flip);
                }
                g.DrawImage(img[sp[1]], x + sp[6], y + sp[7], sp[2], sp[3], sp[4], sp[5]);
                if (flip != 0)
                {
                    g.SetFlipMode(0);
                }
            }
        }
        
        public int[][] GetSprites(int frame)
        {
            return frames_[frame];
        }
        
        public int[] GetSprite(int frame, int index)
        {
            return frames_[frame][index];
        }
        
        public int GetMaxFrame()
        {
            return frames_.Length;
        }
        
        public int GetLayersNum()
        {
            int layers = 0;
            foreach (int[][] frame in frames_)
            {
                foreach (int[] sp in frame)
                {
                    layers = System.Math.Max(layers, sp[0] + 1);
                }
            }
            return layers;
        }
    }
}
