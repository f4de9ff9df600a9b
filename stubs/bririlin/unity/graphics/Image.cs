// Stand-in for the maker's Unity texture (bririlin.unity.graphics.Image): a named picture.
namespace bririlin.unity.graphics
{
    public class Image
    {
        private string name_;
        
        public Image(string name)
        {
            name_ = name;
        }
        
        public override string ToString()
        {
            return name_;
        }
    }
}
