using System;
using System.Windows.Forms;

namespace TideGraph
{
    /// <summary>
    /// The main window: it plots the data file it is given, and keeps the graph
    /// filling it when it is resized.
    /// </summary>
    class StartupForm : Form
    {
        string FilenameOfDataSource;

        public StartupForm(string filenameOfDataSource)
        {
            FilenameOfDataSource = filenameOfDataSource;
            this.Load += new EventHandler(StartupForm_Load);
            this.Resize += new EventHandler(StartupForm_Resize);
        }

        private void StartupForm_Load(object sender, EventArgs e)
        {
            Worker.MakeGraphFromFile(this, FilenameOfDataSource);
            StartupForm_Resize(null, null);
        }

        private void StartupForm_Resize(object sender, EventArgs e)
        {
            if (Worker.TheGraph == null || Worker.TheGraph.Parent != this)
                return;
            Worker.TheGraph.Bounds = this.ClientRectangle;
            Worker.TheGraph.Invalidate();
        }
    }
}
