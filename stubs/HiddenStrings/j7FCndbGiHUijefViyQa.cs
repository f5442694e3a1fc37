// Stands in for the backup engine's hidden string decryptor j9KkdnbGEv7uWtALJOet.j7FCndbGiHUijefViyQa.wV3bGrONdTO(int),
// which the original build runs at run time. Nothing is decoded here: it gives back the id it was given, as text.
namespace j9KkdnbGEv7uWtALJOet
{
    public static class j7FCndbGiHUijefViyQa
    {
        public static string wV3bGrONdTO(int iId)
        {
            return iId.ToString();
        }
    }
}
