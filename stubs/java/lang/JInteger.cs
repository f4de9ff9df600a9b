// Stand-in for java.lang.Integer, the Java compatibility type of the port: a boxed int.
namespace java.lang
{
    public class JInteger
    {
        private int value_;
        
        public JInteger(int value)
        {
            value_ = value;
        }
        
        public int IntValue()
        {
            return value_;
        }
    }
}
