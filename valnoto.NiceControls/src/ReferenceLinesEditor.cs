/*
 * Edits a Graph2D's reference lines in place and redraws the graph after each change. Reset
 * rebuilds one bordered row panel per entry of graph.m_RefLineList inside ScrollPanel, in list
 * order, so a row's index in ScrollPanel.Controls equals its line's index in the list. Every
 * handler climbs from the sender to its row panel and uses IndexOf to find the line to change,
 * then calls graph.Invalidate. Adding, deleting or switching a line's direction changes the list
 * first and then calls Reset so the rows match again. The constructor does not call Reset, so
 * rows, checkbox states and the count label appear only once Reset has run.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace valnoto.NiceControls
{
    /// <summary>
    /// Designed to edit the Reference lines of a Graph2D
    /// </summary>
    public class ReferenceLinesEditor : Form
    {
        /// <summary>
        /// Holds only the row panels, which keeps each row's control index usable as a reference
        /// line index.
        /// </summary>
        SmoothScrollPanel ScrollPanel;
        Label label1;
        Button AddBtn;
        CheckBox YZeroCkBx;
        CheckBox XZeroCkBx;
        /// <summary>
        /// The graph being edited; handlers write straight into its list and flags rather than into
        /// a copy.
        /// </summary>
        Graph2D graph;

        /// <summary>
        /// Designed to edit the Reference lines of a Graph2D
        /// </summary>
        public ReferenceLinesEditor(Graph2D graphToUse)
        {
            InitializeComponent();
            graph = graphToUse;
        }

        /// <summary>
        /// Removes all lines from the gui, checks the Graph and re-adds
        /// the gui bits for Lines that exist. 
        /// </summary>
        internal void Reset()
        {
            // Setting Checked raises the checkbox handlers when the value changes, and they write
            // the same value back and invalidate.
            XZeroCkBx.Checked = graph.DrawDottedVertical;
            YZeroCkBx.Checked = graph.DrawDottedHorizontal;

            // Clearing and rebuilding from scratch is what keeps row indices equal to list indices
            // after adds and deletes.
            ScrollPanel.Controls.Clear();
            // For example, a client width of 366 gives rows 342 wide, with the Delete button at x
            // = 287.
            int width = ScrollPanel.ClientRectangle.Width - 24;
            int height = 45;
            for (int i = 0; i < graph.m_RefLineList.Count; i++)
            {
                ReferenceLine rl = graph.m_RefLineList[i];
                
                Panel p = new Panel();
                p.Size = new Size(width, height);
                // Rows step by height - 1 so neighbouring single borders overlap: row 0 is at y =
                // 5, row 1 at 49 and row 2 at 93.
                p.Location = new Point(5, 5 + (i * (height - 1)));
                p.BorderStyle = BorderStyle.FixedSingle;
                ScrollPanel.Controls.Add(p);
                // add textbox
                TextBox tb = new TextBox();
                tb.Location = new Point(2, 2);
                // The round-trip format lets the text parse back to the same double, and the text
                // is set before TextChanged is attached, so building the row does not fire it.
                tb.Text = String.Format("{0:r}", rl.value);
                tb.TextChanged += ValueBox_TextChanged;
                p.Controls.Add(tb);
                // add H/V choice
                Panel hvpnl = new Panel();
                hvpnl.Location = new Point(tb.Left, tb.Bottom);
                hvpnl.Size = tb.Size;
                hvpnl.BorderStyle = BorderStyle.None;
                p.Controls.Add(hvpnl);

                RadioButton hrb = new RadioButton();
                hrb.Location = new Point(10, 0);
                hrb.Size = new Size(28, 20);
                hrb.Text = "H";
                // Checked is set before the handler is attached, because HV_CheckedChanged calls
                // Reset and would otherwise rebuild the rows while they are being built.
                hrb.Checked = (rl.direction == ReferenceLine.Direction.Horizontal);
                hrb.CheckedChanged += HV_CheckedChanged;
                hvpnl.Controls.Add(hrb);

                RadioButton vrb = new RadioButton();
                vrb.Location = new Point(60, hrb.Top);
                vrb.Size = new Size(28, 20);
                vrb.Text = "V";
                vrb.Checked = (rl.direction == ReferenceLine.Direction.Vertical);
                vrb.CheckedChanged += HV_CheckedChanged;
                hvpnl.Controls.Add(vrb);

                // label
                TextBox lbl = new TextBox();
                lbl.Location = new Point(tb.Right + 5, 2);
                lbl.Width = 150;
                lbl.Text = rl.label;
                lbl.TextChanged += LabelBox_TextChanged;

                p.Controls.Add(lbl);
                // add text alignment choice
                Panel algpnl = new Panel();
                algpnl.Location = new Point(lbl.Left, lbl.Bottom);
                algpnl.Size = lbl.Size;
                p.Controls.Add(algpnl);
                
                RadioButton lrb = new RadioButton();
                lrb.Location = new Point(15, 0);
                lrb.Size = new Size(28, 20);
                lrb.Text = "L";
                lrb.Checked = (rl.horizAlign == ReferenceLine.HorizAlign.left);
                lrb.CheckedChanged += Align_CheckedChanged;
                algpnl.Controls.Add(lrb);
                
                RadioButton crb = new RadioButton();
                crb.Location = new Point((algpnl.Width / 2) - 15, 0);
                crb.Size = new Size(38, 20);
                crb.Text = "C";
                crb.Checked = (rl.horizAlign == ReferenceLine.HorizAlign.center);
                crb.CheckedChanged += Align_CheckedChanged;
                algpnl.Controls.Add(crb);
                
                RadioButton rrb = new RadioButton();
                rrb.Location = new Point(algpnl.Width - 40, 0);
                rrb.Size = new Size(28, 20);
                rrb.Text = "R";
                rrb.Checked = (rl.horizAlign == ReferenceLine.HorizAlign.right);
                rrb.CheckedChanged += Align_CheckedChanged;
                algpnl.Controls.Add(rrb);
                
                // For vertical lines the same three buttons mean bottom, center and top. The
                // trailing space in "C " tells vertical center apart from horizontal "C" in
                // Align_CheckedChanged. These assignments run after the handlers are attached, so
                // they fire Align_CheckedChanged, which only writes back the vertAlign the line
                // already has.
                if (vrb.Checked)
                {
                    lrb.Text = "B";
                    crb.Text = "C ";
                    rrb.Text = "T";
                    lrb.Checked = (rl.vertAlign == ReferenceLine.VertAlign.bottom);
                    crb.Checked = (rl.vertAlign == ReferenceLine.VertAlign.center);
                    rrb.Checked = (rl.vertAlign == ReferenceLine.VertAlign.top);
                }
                // delete button
                Button db = new Button();
                db.Size = new Size(50, 20);
                db.Location = new Point(width - 55, 10);
                db.Text = "Delete";
                db.Click += DeleteBtn_Click;
                p.Controls.Add(db);
                // colour button
                Button cb = new Button();
                cb.Size = new Size(20, 20);
                cb.Location = new Point(db.Location.X - 25, 10);
                cb.Text = " ";
                cb.BackColor = rl.color;
                cb.Click += ColorBtn_Click;
                p.Controls.Add(cb);
            }

            // Gives "1 Reference Line." but "0 Reference Lines." or "3 Reference Lines.".
            string refLineWord = ".";
            if (graph.m_RefLineList.Count != 1) refLineWord = "s.";
            label1.Text = "Graph has " + graph.m_RefLineList.Count + " Reference Line" + refLineWord;
        }

        /// <summary>
        /// Handles text alignment radio button changes
        /// in any one of the Panels with the gui bits in it
        /// and applies them to the matching Reference Line.
        /// </summary>
        private void Align_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton altered = sender as RadioButton;
            Panel p = altered.Parent.Parent as Panel;
            int ReferenceLineToChange = ScrollPanel.Controls.IndexOf(p);
            // Switching buttons raises the event twice, once for the button turning off and once
            // for the one turning on. Only the checked one writes, though both calls invalidate.
            if (altered.Checked)
            {
                // Only one text matches, so a horizontal row sets horizAlign and a vertical row
                // sets vertAlign.
                if (altered.Text == "L") graph.m_RefLineList[ReferenceLineToChange].horizAlign = ReferenceLine.HorizAlign.left;
                if (altered.Text == "C") graph.m_RefLineList[ReferenceLineToChange].horizAlign = ReferenceLine.HorizAlign.center;
                if (altered.Text == "R") graph.m_RefLineList[ReferenceLineToChange].horizAlign = ReferenceLine.HorizAlign.right;
                if (altered.Text == "B") graph.m_RefLineList[ReferenceLineToChange].vertAlign = ReferenceLine.VertAlign.bottom;
                if (altered.Text == "C ") graph.m_RefLineList[ReferenceLineToChange].vertAlign = ReferenceLine.VertAlign.center;
                if (altered.Text == "T") graph.m_RefLineList[ReferenceLineToChange].vertAlign = ReferenceLine.VertAlign.top;
            }
            graph.Invalidate();
        }

        /// <summary>
        /// Validates and Handles changes to the Value textbox in any
        /// one of the Panels with the gui bits in it.
        /// </summary>
        private void ValueBox_TextChanged(object sender, EventArgs e)
        {
            TextBox altered = sender as TextBox;
            Panel p = altered.Parent as Panel;
            int ReferenceLineToChange = ScrollPanel.Controls.IndexOf(p);
            try
            {
                // Empty or invalid text such as "1e" throws here, so the box turns pink and the
                // line keeps its last valid value until the text parses again.
                double newValue = double.Parse(altered.Text);
                graph.m_RefLineList[ReferenceLineToChange].value = newValue;
                altered.BackColor = Color.White;
                graph.Invalidate();
            }
            catch
            {
                altered.BackColor = Color.Pink;
            }
        }

        /// <summary>
        /// Displayes and Handles changes to the Label textbox in any
        /// one of the Panels with the gui bits in it.
        /// </summary>
        private void LabelBox_TextChanged(object sender, EventArgs e)
        {
            TextBox altered = sender as TextBox;
            Panel p = altered.Parent as Panel;
            int ReferenceLineToChange = ScrollPanel.Controls.IndexOf(p);
            // The label is copied on every keystroke; no validation is applied.
            graph.m_RefLineList[ReferenceLineToChange].label = altered.Text;
            graph.Invalidate();
        }

        /// <summary>
        /// Handles horizontal/vertical radio button changes
        /// in any one of the Panels with the gui bits in it
        /// and resets the gui bits to meet the changes.
        /// </summary>
        private void HV_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton altered = sender as RadioButton;
            Panel p = altered.Parent.Parent as Panel;
            int ReferenceLineToChange = ScrollPanel.Controls.IndexOf(p);
            // Only the button that became checked acts. Reset then rebuilds every row so the
            // alignment buttons are relabelled L/C/R or B/C/T for the new direction.
            if (altered.Checked)
            {
                if (altered.Text == "H")
                {
                    graph.m_RefLineList[ReferenceLineToChange].direction = ReferenceLine.Direction.Horizontal;
                }
                else
                {
                    graph.m_RefLineList[ReferenceLineToChange].direction = ReferenceLine.Direction.Vertical;
                }
                graph.Invalidate();
                Reset();
            }
        }

        /// <summary>
        /// Displayes and Handles changes to the colour
        /// button in any one of the Panels with the
        /// gui bits in it.
        /// </summary>
        private void ColorBtn_Click(object sender, EventArgs e)
        {
            Button altered = sender as Button;
            Panel p = altered.Parent as Panel;
            int ReferenceLineToChange = ScrollPanel.Controls.IndexOf(p);

            // The dialog result is not checked. cd.Color starts as the button's colour, so a
            // cancel writes back the colour the button already showed.
            ColorDialog cd = new ColorDialog();
            cd.FullOpen = true;
            cd.Color = altered.BackColor;
            cd.ShowDialog();
            altered.BackColor = cd.Color;
            graph.m_RefLineList[ReferenceLineToChange].color = cd.Color;
            graph.Invalidate();
        }

        /// <summary>
        /// Deletes the Reference line in the Graph2D (not in the gui)
        /// that this Delete Button sits amongst the controls of.
        /// Also removes the gui bits and resets them.
        /// </summary>
        private void DeleteBtn_Click(object sender, EventArgs e)
        {
            Control c = sender as Control;
            // The Delete button sits directly in its row panel, so a single Parent step reaches
            // the row.
            int ReferenceLineToChange = ScrollPanel.Controls.IndexOf(c.Parent);
            // Removing shifts the indices of every later line, so Reset must follow to rebuild the
            // rows and keep index matching correct.
            graph.m_RefLineList.RemoveAt(ReferenceLineToChange);
            Reset();
            graph.Invalidate();
        }

        private void XZeroCkBx_CheckedChanged(object sender, EventArgs e)
        {
            graph.DrawDottedVertical = XZeroCkBx.Checked;
            graph.Invalidate();
        }

        private void YZeroCkBx_CheckedChanged(object sender, EventArgs e)
        {
            graph.DrawDottedHorizontal = YZeroCkBx.Checked;
            graph.Invalidate();
        }

        private void ReferenceLinesEditor_Resize(object sender, EventArgs e)
        {
            // Keeps the panel's top at 94 with about a 13 px gap below it; for example, a 410-high
            // client area gives a height of 303.
            ScrollPanel.Height = ClientSize.Height - 107;
        }

        /// <summary>
        /// Adds a new Reference Line to the Graph2D (not the gui)
        /// and then removes and resets the gui bits so that it's
        /// there
        /// </summary>
        private void AddBtn_Click(object sender, EventArgs e)
        {
            // The new line is horizontal at 0.5, labelled "New", centred and black.
            graph.AddHorizontalReferenceLine(0.5, "New", ReferenceLine.HorizAlign.center, Color.Black);
            Reset();
            // After the rebuild the last row is scrolled into view so the user can see the list
            // grow.
            int lastIndex = ScrollPanel.Controls.Count - 1;
            ScrollPanel.ScrollControlIntoView(ScrollPanel.Controls[lastIndex]);
            graph.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.YZeroCkBx = new System.Windows.Forms.CheckBox();
            this.XZeroCkBx = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.AddBtn = new System.Windows.Forms.Button();
            this.ScrollPanel = new valnoto.NiceControls.SmoothScrollPanel();
            this.SuspendLayout();
            // 
            // YZeroCkBx
            // 
            this.YZeroCkBx.AutoSize = true;
            this.YZeroCkBx.Location = new System.Drawing.Point(12, 12);
            this.YZeroCkBx.Name = "YZeroCkBx";
            this.YZeroCkBx.Size = new System.Drawing.Size(159, 17);
            this.YZeroCkBx.TabIndex = 0;
            this.YZeroCkBx.Text = "Dotted horizontal line at Y=0";
            this.YZeroCkBx.UseVisualStyleBackColor = true;
            this.YZeroCkBx.CheckedChanged += new System.EventHandler(this.YZeroCkBx_CheckedChanged);
            // 
            // XZeroCkBx
            // 
            this.XZeroCkBx.AutoSize = true;
            this.XZeroCkBx.Location = new System.Drawing.Point(12, 35);
            this.XZeroCkBx.Name = "XZeroCkBx";
            this.XZeroCkBx.Size = new System.Drawing.Size(148, 17);
            this.XZeroCkBx.TabIndex = 1;
            this.XZeroCkBx.Text = "Dotted vertical line at X=0";
            this.XZeroCkBx.UseVisualStyleBackColor = true;
            this.XZeroCkBx.CheckedChanged += new System.EventHandler(this.XZeroCkBx_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(114, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // AddBtn
            // 
            this.AddBtn.Location = new System.Drawing.Point(300, 61);
            this.AddBtn.Name = "AddBtn";
            this.AddBtn.Size = new System.Drawing.Size(80, 27);
            this.AddBtn.TabIndex = 4;
            this.AddBtn.Text = "Add Another";
            this.AddBtn.UseVisualStyleBackColor = true;
            this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
            // 
            // ScrollPanel
            // 
            this.ScrollPanel.AutoScroll = true;
            this.ScrollPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ScrollPanel.Location = new System.Drawing.Point(12, 94);
            this.ScrollPanel.Name = "panel1";
            this.ScrollPanel.Size = new System.Drawing.Size(368, 304);
            this.ScrollPanel.TabIndex = 2;
            // 
            // ReferenceLinesEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 410);
            this.Controls.Add(this.AddBtn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ScrollPanel);
            this.Controls.Add(this.XZeroCkBx);
            this.Controls.Add(this.YZeroCkBx);
            this.MaximumSize = new System.Drawing.Size(400, 2000);
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "ReferenceLinesEditor";
            this.Text = "Reference Lines Editor";
            this.Resize += new System.EventHandler(this.ReferenceLinesEditor_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
    }
}
