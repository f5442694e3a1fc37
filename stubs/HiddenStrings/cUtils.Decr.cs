// Stands in for the backup engine's hidden string decryptor QuareRel.Engine.Utility.cUtils.Decr(string), which the
// original build carries and these files do not. Nothing is decoded here: it gives back the id it was given.
namespace QuareRel.Engine.Utility
{
    public static partial class cUtils
    {
        public static string Decr(string sId)
        {
            return sId;
        }
    }
}
