// Stand-in for the maker's framework log (bririlin.unity.util.Log): one line on the console.
namespace bririlin.unity.util
{
    public class Log
    {
        public static void  Info(object message)
        {
            System.Console.WriteLine(message);
        }
        
        public static void  Info(object message, System.Exception e)
        {
            System.Console.WriteLine(e == null ? message : message + " " + e);
        }
    }
}
