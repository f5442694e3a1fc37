// Stands in for the engine's hidden string table swRCvuv9FRtY2YaP5S6A.wVOA5Uv91b31fLJ4uttp.auuv94VS6XQ(int), which
// the original build decodes at run time. Nothing is decoded here: it gives back the id it was given, as text.
namespace swRCvuv9FRtY2YaP5S6A
{
    public static class wVOA5Uv91b31fLJ4uttp
    {
        public static string auuv94VS6XQ(int iId)
        {
            return iId.ToString();
        }
    }
}
