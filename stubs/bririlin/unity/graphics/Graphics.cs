// Stand-in for the maker's Unity renderer (bririlin.unity.graphics.Graphics): not rebuilt; it records every drawing call
// as one line in log_, with the colour, render mode (operator/src/dst), flip mode and depth it would be drawn with.
using System.Collections.Generic;

namespace bririlin.unity.graphics
{
    public class Graphics
    {
        public List<string> log_ = new List<string>();
        
        private int color_;
        
        private int flipMode_;
        
        private int[] renderMode_ = {0, 255, 0};
        
        private Stack<int[]> renderModeStack_ = new Stack<int[]>();
        
        private MeshManager meshManager_ = new MeshManager();
        
        public static int GetColorOfRGB(int r, int g, int b)
        {
            return r << 16 | g << 8 | b;
        }
        
        public MeshManager GetMeshManager()
        {
            return meshManager_;
        }
        
        public void  SetColor(int color)
        {
            color_ = color;
        }
        
        public void  SetFlipMode(int flipMode)
        {
            flipMode_ = flipMode;
        }
        
        public void  SetRenderMode(int op, int src, int dst)
        {
            renderMode_ = new int[] {op, src, dst};
        }
        
        public void  SetRenderMode()
        {
            SetRenderMode(0, 255, 0);
        }
        
        public void  PushRenderMode(int op, int src, int dst)
        {
            renderModeStack_.Push(renderMode_);
            SetRenderMode(op, src, dst);
        }
        
        public void  PopRenderMode()
        {
            renderMode_ = renderModeStack_.Pop();
        }
        
        public int GetRenderModeOperator()
        {
            return renderMode_[0];
        }
        
        public int GetRenderModeSrcRatio()
        {
            return renderMode_[1];
        }
        
        public void  DrawImage(Image img, int x, int y, int sx, int sy, int w, int h)
        {
            Record("DrawImage", img, x, y, sx, sy, w, h);
        }
        
        public void  DrawLine(int x1, int y1, int x2, int y2, int width)
        {
            Record("DrawLine", x1, y1, x2, y2, width);
        }
        
        public void  FillRect(int x, int y, int w, int h)
        {
            Record("FillRect", x, y, w, h);
        }
        
        public void  FillTriangle(int x1, int y1, int x2, int y2, int x3, int y3)
        {
            Record("FillTriangle", x1, y1, x2, y2, x3, y3);
        }
        
        public void  FillArc(int x, int y, int w, int h, int start, int arc)
        {
            Record("FillArc", x, y, w, h, start, arc);
        }
        
        public void  FillRoundRect(float x, float y, float w, float h, float r)
        {
            Record("FillRoundRect", x, y, w, h, r);
        }
        
        public void  ClipRect(int x, int y, int w, int h, bool intersect)
        {
            Record("ClipRect", x, y, w, h, intersect);
        }
        
        public void  PopClip()
        {
            Record("PopClip");
        }
        
        public void  SetImageClip(float x, float y, float w, float h)
        {
            Record("SetImageClip", x, y, w, h);
        }
        
        public void  ClearImageClip()
        {
            Record("ClearImageClip");
        }
        
        private void  Record(string call, params object[] args)
        {
            log_.Add(call + "(" + string.Join(", ", args) + ") color=" + color_.ToString("x6") + " mode=" + string.Join("/", renderMode_) + " flip=" + flipMode_ + " depth=" + meshManager_.depth_);
        }
    }
}
