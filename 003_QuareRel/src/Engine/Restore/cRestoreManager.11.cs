namespace QuareRel.Engine.Restore
{
    public partial class cRestoreManager
    {
    }
}
