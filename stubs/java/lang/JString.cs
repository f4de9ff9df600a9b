// Stand-in for java.lang.String's static helpers, the Java compatibility type of the port.
namespace java.lang
{
    public class JString
    {
        public static System.String ValueOf(int value)
        {
            return value.ToString();
        }
    }
}
