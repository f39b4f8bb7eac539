/*
 * The main MDI window that hosts the analysis child forms. Each command opens one through
 * OpenAnalysis: a blank analysis at start-up and on New, or a file chosen on Open. Save writes the
 * active child with SavePELVELINFiles. An analysis calls SimFunEnable to turn on the Simulation
 * menu and name the case, and that command then opens the case's text file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using THCSCommon;

namespace PELVELIN
{
    /// <summary>
    /// The main MDI window: it holds the analyses and the File and Simulation commands.
    /// </summary>
    public partial class frmMain : Form
    {
        private const string fileFilter = "PELVELIN (*.pel)|*.pel|All files (*.*)|*.*";
        /// <summary>
        /// The case name recorded by SimFunEnable and used by mnuSimulation_Click to build the file
        /// name.
        /// </summary>
        private string simulationCase = "";

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>Opens an analysis: a new one when path is null, else the file, which Load reads from Text.</summary>
        public FrmComplicatedAnalysis OpenAnalysis(string path)
        {
            FrmComplicatedAnalysis frm = new FrmComplicatedAnalysis();
            // A new analysis keeps the form's default title; an opened one carries its path in
            // Text.
            if (path != null) frm.Text = path;
            frm.MdiParent = this;
            frm.WindowState = FormWindowState.Maximized;
            // The form is maximized inside this MDI container, so it fills the main window.
            frm.Show();
            return frm;
        }

        /// <summary>Enables the simulation command for the case whose trajectory file exists.</summary>
        public void SimFunEnable(bool enabled, string name)
        {
            mnuSimulation.Enabled = enabled;
            simulationCase = name;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            OpenAnalysis(null);
        }

        private void mnuNew_Click(object sender, EventArgs e)
        {
            OpenAnalysis(null);
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = fileFilter })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) OpenAnalysis(dlg.FileName);
            }
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            FrmComplicatedAnalysis frm = ActiveMdiChild as FrmComplicatedAnalysis;
            // If no analysis is active, or the active child is some other kind of form, Save does
            // nothing.
            if (frm == null) return;
            // The suggested file name is the file-name part of the child's title, e.g.
            // C:\a\road.pel gives road.pel.
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = fileFilter, FileName = Path.GetFileName(frm.Text) })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK) frm.SavePELVELINFiles(dlg.FileName);
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void mnuSimulation_Click(object sender, EventArgs e)
        {
            // Passing a file path to Process.Start opens it with the program the shell associates
            // with .txt, not as an executable.
            Process.Start(SysFuns.userAppPath + "\\Data\\PELVELIN\\" + simulationCase + ".txt");
        }
    }
}
