// Stand-in for the program's hidden string tables (StringTable and Resources3). The strings are not
// decoded: every id gives string.Empty.
namespace DataAcquisition
{
    internal static class StringTable
    {
        public static string Get(int id) => string.Empty;

        public static string GetString(int id) => string.Empty;
    }

    internal static class Resources3
    {
        public static string GetString(int id) => string.Empty;
    }
}
