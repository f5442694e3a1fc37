using System.Drawing;

namespace System.Windows.Forms
{
    /// <summary>
    /// A text box with a small button at its right edge inside the box; ButtonClick is raised when
    /// the button is pressed.
    /// </summary>
    public class ButtonTextBox : TextBox
    {
        #region Variables
        private readonly Button m_Button = new Button();
        #endregion

        public event EventHandler ButtonClick;

        public ButtonTextBox()
        {
            m_Button.Text = "...";
            m_Button.Dock = DockStyle.Right;
            m_Button.Width = 24;
            m_Button.Cursor = Cursors.Default;
            m_Button.Click += (sender, e) => ButtonClick?.Invoke(this, e);
            Controls.Add(m_Button);
        }
    }
}
