// Stands in for the hidden string table cMySpecialCodes.MySpecialCodes.GetClearMString(int), which the original
// build decodes at run time. Nothing is decoded here: it gives back the id it was given, as text.
namespace cMySpecialCodes
{
    public static class MySpecialCodes
    {
        public static string GetClearMString(int iId)
        {
            return iId.ToString();
        }
    }
}
