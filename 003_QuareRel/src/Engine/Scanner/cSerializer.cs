namespace QuareRel.Engine.Scanner
{
    /// <summary>
    /// The backup engine's serializer is the organizer's PhotoOrganizer.cSerializer (002), reached
    /// here under the engine's namespace.
    /// </summary>
    public class cSerializer : PhotoOrganizer.cSerializer
    {
    }
}
