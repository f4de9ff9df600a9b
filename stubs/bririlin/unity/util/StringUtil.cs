// Stand-in for the maker's framework string helpers (bririlin.unity.util.StringUtil).
namespace bririlin.unity.util
{
    public class StringUtil
    {
        public static System.String Replace(System.String text, System.String from, System.String to)
        {
            return text.Replace(from, to);
        }
        
        /// <summary>
        /// &lt;0&gt;, &lt;1&gt;, ... in text become the comma-separated values of args in order
        /// </summary>
        public static System.String Replace(System.String text, System.String args)
        {
            System.String[] values = args.Split(',');
            for (int i = 0; i < values.Length; i++)
            {
                text = Replace(text, "<" + i + ">", values[i]);
            }
            return text;
        }
        
        public static System.String FormatString(System.String s, int len, char pad)
        {
            return s.PadLeft(len, pad);
        }
    }
}
