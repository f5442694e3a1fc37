namespace System.Windows.Forms
{
    /// <summary>
    /// A text box that raises DelayedTextChanged once the text has stopped changing for
    /// DelayedTextChangedTimeout milliseconds (a search box that does not search on every key).
    /// </summary>
    public class TextBoxTextDelay : TextBox
    {
        #region Variables
        private readonly Timer m_DelayTimer = new Timer();
        #endregion

        public event EventHandler DelayedTextChanged;

        public TextBoxTextDelay()
        {
            m_DelayTimer.Interval = 500;
            m_DelayTimer.Tick += (sender, e) =>
            {
                m_DelayTimer.Stop();
                OnDelayedTextChanged(EventArgs.Empty);
            };
        }

        /// <summary>Milliseconds of quiet after the last change before DelayedTextChanged is raised.</summary>
        public int DelayedTextChangedTimeout
        {
            get { return m_DelayTimer.Interval; }
            set { m_DelayTimer.Interval = value; }
        }

        protected virtual void OnDelayedTextChanged(EventArgs e)
        {
            DelayedTextChanged?.Invoke(this, e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Every change restarts the wait.
            m_DelayTimer.Stop();
            m_DelayTimer.Start();
            base.OnTextChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_DelayTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
