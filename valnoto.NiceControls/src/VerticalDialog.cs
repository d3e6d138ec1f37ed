using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace valnoto.NiceControls
{
    /// <summary>
    /// Creates a Message Box that can have as many buttons
    /// as you want, one on each line, instead of all
    /// in a horizontal row. Buttons all get the same width.
    /// Designed for messages too, long to fit on one line
    /// </summary>
    public class VerticalDialog : Form
    {
        private string m_Title;
        private string m_Msg;
        private List<string> m_BtnLabels;
        private int user_selected = -1;
        private Label WarnLbl1;
        private Label WarnLbl2;
        private Label WarnLbl3;
        private bool m_Initialized = false;

        /// <summary>
        /// Creates a Message Box that can have as many buttons
        /// as you want, one on each line, instead of all
        /// in a horizontal row. Buttons all get the same width.
        /// Designed for messages too, long to fit on one line
        /// </summary>
        public VerticalDialog(string title, string msg, List<string> btnLabels)
        {
            InitializeComponent();
            m_Title = title;
            m_Msg = msg;
            m_BtnLabels = btnLabels;
        }

        /// <summary>
        /// Lays out the dialog on first use, shows it modally and
        /// returns the index of the button the user clicked, or -1
        /// if the dialog was closed without clicking a button.
        /// Use this instead of Show() or ShowDialog().
        /// </summary>
        public int Run()
        {
            // Layout runs only once, so a second Run() reuses the same buttons and label rather
            // than adding a duplicate set.
            if (!m_Initialized) Initialize();
            // The three designer labels tell anyone who shows the form directly to use Run(); they
            // are hidden only while Run() has it on screen.
            WarnLbl1.Hide();
            WarnLbl2.Hide();
            WarnLbl3.Hide();
            user_selected = -1;
            ShowDialog();
            WarnLbl1.Show();
            WarnLbl2.Show();
            WarnLbl3.Show();
            // Stays -1 if the dialog was closed without a button.
            return user_selected;
        }

        void Initialize()
        {
            // This dialog needs a new layout function to support multi-line labels
            // so we shall just go ahead and write our own here
            this.Text = m_Title;
            Label lbl = new Label();
            lbl.AutoSize = false;
            lbl.Location = new Point(10, 10);
            lbl.Font = new Font(lbl.Font.FontFamily, 10);
            lbl.Text = m_Msg;
            // Word-wraps the message within at most 400 by 300 pixels, so a long message grows
            // downward instead of widening the dialog.
            Size sz = TextRenderer.MeasureText(m_Msg, lbl.Font, new Size(400, 300), TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
            lbl.Size = sz;
            this.Controls.Add(lbl);

            Button previous = null;
            for (int i = 0; i < m_BtnLabels.Count; i++)
            {
                Button b = new Button();
                b.Text = m_BtnLabels[i];
                b.AutoSize = true;
                b.Click += btn_Click;
                // The first button goes 10 pixels under the message and each later one 3 pixels
                // under the button before it.
                if (previous == null)
                {
                    b.Top = lbl.Bottom + 10;
                }
                else
                {
                    b.Top = previous.Bottom + 3;
                }
                this.Controls.Add(b);
                previous = b;
            }
            int widest = -1;
            foreach (Control con in this.Controls)
            {
                if (con is Button)
                {
                    Button b = con as Button;
                    if (b.Width > widest) widest = b.Width;
                }
            }
            // With the widest button at 80 and a 300-wide message this gives max(86, 320) = 320,
            // so the message decides the width.
            int width = Math.Max(widest + 6, lbl.Width + 20);
            // The last control added is the last button, or the message label when the list is
            // empty, so the bottom edge fits whatever is lowest.
            ClientSize = new Size(width, this.Controls[Controls.Count - 1].Bottom + 6);
            foreach (Control con in this.Controls)
            {
                if (con is Button)
                {
                    Button b = con as Button;
                    // Every button is stretched to the widest one and centred, giving one
                    // equal-width column.
                    b.Width = widest;
                    b.Left = (this.ClientRectangle.Width - b.Width) / 2;
                }
            }
            m_Initialized = true;
        }

        void btn_Click(object sender, EventArgs e)
        {
            // Counting only buttons in control order matches the index in the label list, because
            // the buttons were added in that order after the labels.
            int buttonIndex = -1;
            foreach (Control c in this.Controls)
            {
                if (c is Button)
                {
                    buttonIndex++;
                    if (sender == c) user_selected = buttonIndex;
                }
            }
            Close();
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
            this.WarnLbl1 = new System.Windows.Forms.Label();
            this.WarnLbl2 = new System.Windows.Forms.Label();
            this.WarnLbl3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // WarnLbl1
            // 
            this.WarnLbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WarnLbl1.Location = new System.Drawing.Point(56, 73);
            this.WarnLbl1.Name = "WarnLbl1";
            this.WarnLbl1.Size = new System.Drawing.Size(192, 25);
            this.WarnLbl1.TabIndex = 0;
            this.WarnLbl1.Text = "To display this Dialog, call";
            // 
            // WarnLbl2
            // 
            this.WarnLbl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WarnLbl2.Location = new System.Drawing.Point(56, 94);
            this.WarnLbl2.Name = "WarnLbl2";
            this.WarnLbl2.Size = new System.Drawing.Size(182, 21);
            this.WarnLbl2.TabIndex = 1;
            this.WarnLbl2.Text = "VerticalDialog.Run()";
            // 
            // WarnLbl3
            // 
            this.WarnLbl3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WarnLbl3.Location = new System.Drawing.Point(56, 115);
            this.WarnLbl3.Name = "WarnLbl3";
            this.WarnLbl3.Size = new System.Drawing.Size(168, 43);
            this.WarnLbl3.TabIndex = 2;
            this.WarnLbl3.Text = "Do not call Show() or ShowDialog().";
            // 
            // VerticalDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.WarnLbl3);
            this.Controls.Add(this.WarnLbl2);
            this.Controls.Add(this.WarnLbl1);
            this.Name = "VerticalDialog";
            this.Text = "VerticalDialog";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
    }
}
