namespace System.Windows.Forms
{
    /// <summary>
    /// Lets the user pick a folder: Title over the dialog, starting at InitialDirectory; FileName (and FileNames)
    /// hold the folder picked.
    /// </summary>
    public class FolderSelectDialog
    {
        public string Title { get; set; }
        public string InitialDirectory { get; set; }
        public string FileName { get; private set; }

        public string[] FileNames
        {
            get { return string.IsNullOrEmpty(FileName) ? new string[0] : new[] { FileName }; }
        }

        /// <summary>
        /// True when a folder was picked. hWndOwner is the window the dialog belongs to.
        /// </summary>
        public bool ShowDialog(IntPtr hWndOwner)
        {
            using (FolderBrowserDialog oDialog = new FolderBrowserDialog())
            {
                oDialog.Description = Title;
                oDialog.ShowNewFolderButton = true;
                if (!string.IsNullOrEmpty(InitialDirectory) && IO.Directory.Exists(InitialDirectory))
                    oDialog.SelectedPath = InitialDirectory;

                Control oOwner = hWndOwner == IntPtr.Zero ? null : Control.FromHandle(hWndOwner);
                DialogResult eResult = oOwner != null ? oDialog.ShowDialog(oOwner) : oDialog.ShowDialog();
                if (eResult != DialogResult.OK || string.IsNullOrEmpty(oDialog.SelectedPath))
                    return false;

                FileName = oDialog.SelectedPath;
                return true;
            }
        }
    }
}
