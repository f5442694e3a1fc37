namespace PhotoOrganizer
{
    /// <summary>
    /// The program's open forms. The wizard registers itself here when it is built
    /// (frmWizard's constructor), and every page reaches the running wizard through oWizard.
    /// </summary>
    public static partial class AppForms
    {
        public static frmWizard oWizard;
    }
}
