// Stand-in for the maker's Unity mesh manager (bririlin.unity.graphics.MeshManager): keeps the depth that Graphics draws at.
namespace bririlin.unity.graphics
{
    public class MeshManager
    {
        internal int depth_;
        
        public void  SetDepth(int depth, bool relative)
        {
            depth_ = depth;
        }
        
        /// <summary>
        /// In front of every depth
        /// </summary>
        public void  SetDepthFront()
        {
            depth_ = int.MaxValue;
        }
    }
}
