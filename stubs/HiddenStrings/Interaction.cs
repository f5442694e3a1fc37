// Stands in for the hidden resource lookup PhotoOrganizer.util.herlper.Interaction.AppResource(string) (the namespace
// frmBackupQueue.cs imports), which the original build decodes at run time. Nothing is decoded here: it gives back
// the id it was given, as text.
namespace PhotoOrganizer.util.herlper
{
    public static class Interaction
    {
        public static string AppResource(string sId)
        {
            return sId;
        }
    }
}
