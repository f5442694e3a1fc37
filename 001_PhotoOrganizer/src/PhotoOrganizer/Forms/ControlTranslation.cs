using System.Windows.Forms;
using QuareRel.Engine;

namespace PhotoOrganizer
{
    /// <summary>
    /// Puts a control's text into the chosen language: the designer's text is the key of the
    /// language file; a key the file does not have leaves the text as it is.
    /// </summary>
    public static class ControlTranslation
    {
        public static void ToTranslate(this Control control)
        {
            if (control == null || string.IsNullOrEmpty(control.Text))
                return;
            string sText = cResourceManager.LoadString(control.Text);
            if (sText != ScanEngine.Constants.StringNotFound)
                control.Text = sText;
        }
    }
}
