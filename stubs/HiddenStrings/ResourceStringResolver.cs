// Stands in for the hidden string table Codec.ResourceStringResolver.Resolve(int), which the original build decodes
// at run time. Nothing is decoded here: it gives back the id it was given, as text.
namespace Codec
{
    public static class ResourceStringResolver
    {
        public static string Resolve(int iId)
        {
            return iId.ToString();
        }
    }
}
