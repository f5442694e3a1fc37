/*
 * Holds three public static boolean flags, each starting true and shared process-wide.
 */
namespace PhotoOrganizer.Internal
{
    internal static class RuntimeFlags
    {
        public static bool FirstFlag = true;
        public static bool SecondFlag = true;
        public static bool ThirdFlag = true;
    }
}
