using System.Drawing;
using System.Windows.Forms;


namespace valnoto.NiceControls
{
    /// <summary>
    /// Pseudo tooltip implementation
    /// Shows multi-line messages if desired.
    /// Can be shown at a specific location with the Show command, and
    /// hidden with the hide command.
    /// It uses a static borderless Form with a Label on it. Since the
    /// Form is static and not owned by any other Form, it does not get
    /// disposed along with the Form that shows it.
    /// </summary>
    public class PseudoToolTip
    {

        static Form TTForm = null;
        static Label lbl = null;
        /// <summary>
        /// Caps the label at 200 by 30 pixels; the form is 2 pixels larger each way to leave a
        /// 1-pixel black edge.
        /// </summary>
        static Size MaxLblSize = new Size(200,30);
        static Size MaxPTTSize = new Size(202, 32);

        /// <summary>
        /// Static version of the Constructor.
        /// </summary>
        static PseudoToolTip()
        {
            TTForm = new Form();
            TTForm.StartPosition = FormStartPosition.Manual;
            TTForm.BackColor = Color.Black;
            lbl = new Label();
            lbl.AutoSize = true;
            lbl.BackColor = Color.White;
            lbl.Location = new Point(1, 1);
            lbl.MaximumSize = MaxLblSize;
            lbl.Size = MaxLblSize; // otherwise does not resize @ start
            TTForm.Controls.Add(lbl);
            TTForm.MaximumSize = MaxPTTSize;
            lbl.MinimumSize = new Size(8, 8); // so never shows pseudo-Quickwatch like nugget
            TTForm.MinimumSize = new Size(10, 10);
            TTForm.Size = MaxPTTSize;
            lbl.Show();
            TTForm.Hide();
            TTForm.FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// show at specific location, with specific text
        /// </summary>
        /// <param name="text">Text to display</param>
        /// <param name="x">Abs x position (text top-left aligned)</param>
        /// <param name="y">Abs y position (text top-left aligned)</param>
        public static void Show(string text, int x, int y)
        {
            lbl.Text = text;
            Size reqLblsz = lbl.GetPreferredSize(MaxLblSize);
            // The form's black background shows around the white label as a 1-pixel border.
            TTForm.Size = new Size(reqLblsz.Width+2, reqLblsz.Height+2);
            lbl.Size = reqLblsz;
            TTForm.Location = new Point(x,y);
            TTForm.Show();
        }

        /// <summary>
        /// Static version of Hide
        /// </summary>
        public static void Hide()
        {
            // Clearing the text means old text is never shown before the next Show() sets new
            // text.
            lbl.Text = string.Empty;
            TTForm.Hide();
        }
    }
}
