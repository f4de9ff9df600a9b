// Stand-in for the maker's resource loader (bririlin.unity.graphics.ResourceManager): one sprite sheet, its animations and images.
namespace bririlin.unity.graphics
{
    public class ResourceManager
    {
        public Seb[] seb;
        
        public Image[] img;
        
        public ResourceManager(Seb[] seb, Image[] img)
        {
            this.seb = seb;
            this.img = img;
        }
        
        public void  DrawSeb(Graphics g, int x, int y, int seb, int frame)
        {
            this.seb[seb].DrawFrame(g, x, y, img, frame);
        }
        
        public void  DrawSeb(Graphics g, int x, int y, int seb, int frame, int layer)
        {
            this.seb[seb].DrawFrame(g, x, y, img, frame, layer);
        }
        
        /// <summary>
        /// Frame 0 placed by the anchor (2 centre, 4 right, 32 middle, 64 bottom) and the size of its first sprite
        /// </summary>
        public void  DrawSebAnchor(Graphics g, int x, int y, int anchor, int seb)
        {
            int[] sp = this.seb[seb].GetSprite(0, 0);
            if ((anchor & 2) != 0)
            {
                x -= sp[4] / 2;
            }
            else if ((anchor & 4) != 0)
            {
                x -= sp[4];
            }
            if ((anchor & 32) != 0)
            {
                y -= sp[5] / 2;
            }
            else if ((anchor & 64) != 0)
            {
                y -= sp[5];
            }
            DrawSeb(g, x, y, seb, 0);
        }
    }
}
