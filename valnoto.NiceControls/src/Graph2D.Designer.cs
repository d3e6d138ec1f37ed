using System.Collections.Generic;

namespace valnoto.NiceControls
{
    partial class Graph2D
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ZoomMode m_ZoomMode = ZoomMode.NotZoomed;
        private List<ZoomSetting> m_ZoomList = new List<ZoomSetting>();

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutFullyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomContainedPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomOutToolStripMenuItem,
            this.zoomOutFullyToolStripMenuItem,
            this.zoomContainedPointsToolStripMenuItem,
            this.editSettingsToolStripMenuItem
            });
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(196, 114);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.zoomOutToolStripMenuItem.Text = "Zoom Out";
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
            // 
            // zoomOutFullyToolStripMenuItem
            // 
            this.zoomOutFullyToolStripMenuItem.Name = "zoomOutFullyToolStripMenuItem";
            this.zoomOutFullyToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.zoomOutFullyToolStripMenuItem.Text = "Zoom Out Fully";
            this.zoomOutFullyToolStripMenuItem.Click += new System.EventHandler(this.zoomOutFullyToolStripMenuItem_Click);
            // 
            // zoomContainedPointsToolStripMenuItem
            // 
            this.zoomContainedPointsToolStripMenuItem.Name = "zoomContainedPointsToolStripMenuItem";
            this.zoomContainedPointsToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.zoomContainedPointsToolStripMenuItem.Text = "Zoom Contained Points";
            this.zoomContainedPointsToolStripMenuItem.Click += new System.EventHandler(this.zoomContainedPointsToolStripMenuItem_Click);
            // 
            // editSettingsToolStripMenuItem
            // 
            this.editSettingsToolStripMenuItem.Name = "editSettingsToolStripMenuItem";
            this.editSettingsToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.editSettingsToolStripMenuItem.Text = "Edit Settings";
            this.editSettingsToolStripMenuItem.Click += new System.EventHandler(this.editSettingsToolStripMenuItem_Click);
            // 
            // Graph2D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Name = "Graph2D";
            this.Size = new System.Drawing.Size(449, 292);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutFullyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomContainedPointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editSettingsToolStripMenuItem;

        internal List<ReferenceLine> m_RefLineList = new List<ReferenceLine>();
    }
}
