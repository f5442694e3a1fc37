using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace System.Windows.Forms
{
    public class cLabel : Label
    {
        private System.ComponentModel.IContainer components = null;
        private Font m_AlternateFont;
        private Font m_MainFont;
        private string[] m_str;
        private float m_spacing;

        #region properties
        public Font AlternateFont
        {
            set
            {
                m_AlternateFont = value;
            }
            get
            {
                return m_AlternateFont;
            }
        }
        public Font MainFont
        {
            set
            {
                m_MainFont = value;
            }
            get
            {
                return m_MainFont;
            }
        }

        #endregion
        #region event handlers
        public cLabel()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
             
            base.OnPaint(e);
        }
        #endregion

        #region methods
        public float Spacing
        {
            get
            {
                return m_spacing;
            }
            set
            {
                m_spacing = value;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #endregion
    }
}
