/*
 * Declares an import method that takes the organized folder path as its argument.
 */
namespace PhotoOrganizer.Engine
{
    public class ImportOrganizedDB
    {
        public void ImportPhotoDB(string OrganizedPath)
        {
        }
    }
}
