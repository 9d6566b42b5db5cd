using System.Windows.Forms;
using Welnevik.Lib;

namespace Welnevik.NX
{
    /// <summary>
    /// Für Testzwecke
    /// </summary>
    public partial class TestGui : Form
    {
        #region Declarations

        /// <summary>
        /// NX Wrapper 
        /// </summary>
        private NXBasic _nxBasic = null;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TestGui()
        {
            // The designer sets button_NXProperty disabled; RefreshGui then derives all three
            // button states from whether _nxBasic exists and reports IsInit.
            InitializeComponent();

            RefreshGui();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Lädt den nxBasic, danach wird die Gui aktualisiert.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OpenNXInterface_Click(object sender, System.EventArgs e)
        {
            // A constructor never returns null, so the following check always passes; the log line
            // is written before Init runs.
            _nxBasic = new NXBasic();
            if (_nxBasic != null)
            {
                listBox_Log.Items.Insert(0, "nxBasic Loaded!");
                _nxBasic.Init();

                RefreshGui();
            }
        }

        /// <summary>
        /// Aktualisiert die Controls
        /// </summary>
        protected void RefreshGui()
        {
            // Open counts only when the wrapper exists and reports itself initialised, so a
            // created but uninitialised wrapper leaves the open button enabled.
            bool isNxOpen = _nxBasic != null && _nxBasic.IsInit;
            button_OpenNXInterface.Enabled = !isNxOpen;
            button_NXProperty.Enabled = isNxOpen;
            button_CloseNXInterface.Enabled = isNxOpen;
        }

        /// <summary>
        /// Schließt den nxBasi nach dem "Close NX Interface" gedrückt wird.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_CloseNXInterface_Click(object sender, System.EventArgs e)
        {
            // Dispose, then drop the reference, so a second click does nothing and RefreshGui sees
            // the interface as closed.
            if (_nxBasic != null)
            {
                _nxBasic.Dispose();
                _nxBasic = null;
                // Forces a collection so the released wrapper is reclaimed now rather than at some
                // later point.
                System.GC.Collect();
            }

            RefreshGui();
        }

        /// <summary>
        /// Textevent. Schreibt den die Nachrivht zu jeder information. Testzwecke
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void nxBasic_InformationMessage(object obj, TraceMessageEventArgs e)
        {
            // New messages go to index 0, so the log reads newest first.
            listBox_Log.Items.Insert(0, e.Message);
        }

        /// <summary>
        /// Mit dieser Methode können NXProperty ausprobiert werden.
        /// Hier sollen nur allgemeine NXProperty von allen NXBasierten Applikationen eingepflegt werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_NXProperty_Click(object sender, System.EventArgs e)
        {
            if (_nxBasic != null)
            {
            }
        }

        /// <summary>
        /// Testgui immer im vordergrund.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_AlwaysOnTop_CheckedChanged(object sender, System.EventArgs e)
        {
            // The designer starts the form topmost with the box checked; this keeps the two in
            // step.
            TopMost = checkBox_AlwaysOnTop.Checked;
        }

        /// <summary>
        /// Testgui schließen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_OK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
