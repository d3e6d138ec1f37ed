/*
 * Shows a Graph2D in a property grid, so edits made there go straight to the graph. A button below
 * opens one reference lines editor for the same graph, or brings the open one forward.
 */
using System;
using System.Windows.Forms;


namespace valnoto.NiceControls
{
    /// <summary>
    /// Edits the settings of a Graph2D in a property grid, and opens
    /// the editor of its Reference lines
    /// </summary>
    public class SettingsEditor : Form
    {
        PropertyGrid SettingsGrid;
        Button RefLinesBtn;
        Graph2D graph;
        /// <summary>
        /// The field stays set after its window closes, so IsDisposed decides whether a new editor
        /// is needed.
        /// </summary>
        internal ReferenceLinesEditor RefLinesEditor;

        /// <summary>
        /// Edits the settings of a Graph2D in a property grid
        /// </summary>
        public SettingsEditor(Graph2D graphToUse)
        {
            InitializeComponent();
            graph = graphToUse;
            SettingsGrid.SelectedObject = graph;
        }

        /// <summary>
        /// Opens the Reference Lines Editor, or brings the open one
        /// to the front.
        /// </summary>
        private void RefLinesBtn_Click(object sender, EventArgs e)
        {
            if (RefLinesEditor == null || RefLinesEditor.IsDisposed)
            {
                RefLinesEditor = new ReferenceLinesEditor(graph);
                RefLinesEditor.Reset();
                RefLinesEditor.Show();
            }
            else
            {
                RefLinesEditor.BringToFront();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is added first with Fill, so it takes the space left by the bottom-docked
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            this.SettingsGrid = new System.Windows.Forms.PropertyGrid();
            this.RefLinesBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SettingsGrid
            // 
            this.SettingsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingsGrid.Name = "SettingsGrid";
            this.SettingsGrid.TabIndex = 0;
            // 
            // RefLinesBtn
            // 
            this.RefLinesBtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.RefLinesBtn.Name = "RefLinesBtn";
            this.RefLinesBtn.Size = new System.Drawing.Size(300, 27);
            this.RefLinesBtn.TabIndex = 1;
            this.RefLinesBtn.Text = "Reference Lines...";
            this.RefLinesBtn.UseVisualStyleBackColor = true;
            this.RefLinesBtn.Click += new System.EventHandler(this.RefLinesBtn_Click);
            // 
            // SettingsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 450);
            this.Controls.Add(this.SettingsGrid);
            this.Controls.Add(this.RefLinesBtn);
            this.Name = "SettingsEditor";
            this.Text = "Graph Settings";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
    }
}
