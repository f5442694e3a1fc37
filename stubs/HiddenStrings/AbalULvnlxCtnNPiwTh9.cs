// Stands in for the program's hidden string table IlSXhOvnfwqQDbw2sRav.AbalULvnlxCtnNPiwTh9.mRyvn2bfycR(int),
// which the original build decodes at run time. Nothing is decoded here: it gives back the id it was given, as text.
namespace IlSXhOvnfwqQDbw2sRav
{
    public static class AbalULvnlxCtnNPiwTh9
    {
        public static string mRyvn2bfycR(int iId)
        {
            return iId.ToString();
        }
    }
}
