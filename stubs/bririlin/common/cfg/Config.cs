// Stand-in for the maker's framework settings (bririlin.common.cfg.Config).
namespace bririlin.common.cfg
{
    public class Config
    {
        /// <summary>
        /// Whether the code's diagnostics are logged
        /// </summary>
        public static bool PRINT = true;
    }
}
