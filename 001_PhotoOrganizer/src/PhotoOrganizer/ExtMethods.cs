/*
 * Adds a button extension method that sets the same font for the button's plain, normal, hover and
 * down states.
 */
namespace PhotoOrganizer
{
    public static class ExtMethods
    {
        public static void SetThreeStateButtonFonts(this System.Windows.Forms.cMultiResButton btn, System.Drawing.Font fnt)
        {
            btn.Font = btn.NormalFont = btn.HoverFont = btn.DownFont = fnt;
        }
    }
}
