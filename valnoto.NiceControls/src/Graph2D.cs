/*
 * Plots one or more numeric series inside an auto-scaled, labelled frame, drawing each as markers
 * that can be joined by lines, with optional reference lines and drag-to-zoom. Series are
 * GraphData objects held in m_AllData. Each Paint goes through DrawTheControl into an off-screen
 * buffer, where DoPlot asks FindDataMinMax for the range (the full data or the newest zoom box),
 * lets the two AxisTics objects pick ticks, and derives the pixel mapping in xscale/xoffset and
 * yscale/yoffset. The mouse handlers invert that same mapping to turn a left-drag into a
 * ZoomSetting pushed on m_ZoomList, and the context-menu items pop or refine that stack. Static
 * helpers put a new graph in its own window, recycling the oldest window once the MaxGraphWindow
 * cap is reached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;

namespace valnoto.NiceControls
{
    public partial class Graph2D : UserControl
    {
        /// <summary>
        /// Multiplies the loop counter before Math.Sin and Math.Cos in AddTestDataSet, and nothing
        /// else reads it.
        /// </summary>
        private const double dtr = 0.017453292519943295;

        /// <summary>
        /// Windows made by the GraphWindow helpers and AddToNewWindow, oldest first and shared by
        /// every instance; GetAWindow appends to the end and recycles from the front, and a form's
        /// FormClosing removes it.
        /// </summary>
        private static List<Form> m_WindowList = new List<Form>();
        /// <summary>
        /// Cap on the number of windows in m_WindowList, where 0 means no cap; the MaxGraphWindow
        /// setter also turns negative values into 0.
        /// </summary>
        private static int m_MaxGraphWindow = 0;
        /// <summary>
        /// Dash pattern for the zero lines in LabelAxes: 5 units drawn and 6 skipped, measured in
        /// pen widths, which is 1 pixel here.
        /// </summary>
        private static float[] NiceDash = new float[] { 5f, 6f };

        /// <summary>
        /// Created once and added hidden by the constructor; WaitForContinue shows it, and a click
        /// on it or its disposal ends the wait loop.
        /// </summary>
        private Button btnContinue = new Button();
        /// <summary>
        /// The constructor sets it to a -90 degree rotation, and DoPlot swaps it in as the Graphics
        /// transform whenever it draws vertical text.
        /// </summary>
        private Matrix labelRotation = new Matrix();
        private string m_Version = string.Empty;
        /// <summary>
        /// Set by WaitForContinue and cleared by btnContinue_Click; the wait loop keeps spinning
        /// while it is true.
        /// </summary>
        private bool waiting = false;

        /// <summary>
        /// Frame of the plotting area, recomputed on every DoPlot pass; reference-line labels are
        /// placed relative to it.
        /// </summary>
        private Rectangle m_GraphRectangle;
        /// <summary>
        /// Supplies the off-screen buffer that DrawTheControl allocates on each paint;
        /// Graph2D_Disposed disposes it.
        /// </summary>
        private BufferedGraphicsContext m_BufferContext;
        private Color m_BkgndColor;
        /// <summary>
        /// This field and the next three hold the mapping pixel = value * scale + offset that
        /// DoPlot writes. yscale comes out negative because screen y grows downward. The mouse
        /// handlers invert this mapping, so they work with the values from the last paint.
        /// </summary>
        private double xscale;
        private double yscale;
        private double xoffset;
        private double yoffset;
        /// <summary>
        /// Newest SettingsEditor opened from the context menu; the next editor opened takes over
        /// its position, size and RefLinesEditor.
        /// </summary>
        private SettingsEditor SettingsEditorForm;

        /// <summary>
        /// Transparent by default, so the control background shows through the plotting area.
        /// </summary>
        private Color m_GraphBkgndColor = Color.Transparent;
        private string m_Title = string.Empty;
        private string m_XAxisLabel = string.Empty;
        private string m_YAxisLabel = string.Empty;
        /// <summary>
        /// Every series to plot, drawn in list order, so later series paint over earlier ones.
        /// </summary>
        private List<GraphData> m_AllData = new List<GraphData>();
        private bool m_BringToFrontOnWait = true;
        private bool m_DrawDottedVertical = true;
        private bool m_DrawDottedHorizontal = true;
        private bool m_ProhibitUserZoom = false;
        private bool m_HideEditSettingMenuEntry = false;
        private AxisTics xAxis = new AxisTics();
        private AxisTics yAxis = new AxisTics();
        /// <summary>
        /// 0 draws no arrow, and 1 or 2 selects the red arrow DrawArrow draws; set through
        /// DrawArrowToAxis.
        /// </summary>
        private int m_DrawArrowToAxis = 0;

        /// <summary>
        /// InitializeComponent has to run first because it creates the menu items that are disabled
        /// below. All drawing is wired through the Paint handler.
        /// </summary>
        public Graph2D()
        {
            InitializeComponent();

            // Backing value for the BackColor property; DrawTheControl fills the whole client area
            // with it on each paint.
            m_BkgndColor = Color.FromArgb(255, 207, 164, 247);

            this.Paint += new PaintEventHandler(Graph2D_Paint);
            this.Disposed += new EventHandler(Graph2D_Disposed);
            this.Resize += new EventHandler(Graph2D_Resize);
            this.MouseDown += new MouseEventHandler(Graph2D_MouseDown);
            this.MouseMove += new MouseEventHandler(Graph2D_MouseMove);
            this.MouseUp += new MouseEventHandler(Graph2D_MouseUp);

            // MaximumBuffer is taken from the client size at construction time.
            m_BufferContext = new BufferedGraphicsContext();
            m_BufferContext.MaximumBuffer = this.ClientRectangle.Size;

            // These items stay disabled until MouseUp stores a selection with non-zero width and
            // height.
            zoomOutToolStripMenuItem.Enabled = false;
            zoomOutFullyToolStripMenuItem.Enabled = false;
            zoomContainedPointsToolStripMenuItem.Enabled = false;

            // The button is added now, so WaitForContinue only has to position it and show it.
            this.Controls.Add(btnContinue);
            btnContinue.Hide();

            // Shared -90 degree transform used to draw the y axis label and vertical line labels.
            labelRotation.Rotate(-90);

            // Places the hidden Continue button for the initial size; the handler does not read
            // its arguments.
            Graph2D_Resize(null, null);
        }

        // These are all CONVENIENCE METHODS
        // These methods create windows/forms which also contain a new instance of this class.
        // That's convenient for viewing a graph against some data.
        #region NEW_WINDOW_CreationCode
        public static Graph2D GraphWindow()
        {
            // Each helper in this group keeps the same order: get a window, add the graph, show
            // the form, then attach the Resize handler before setting ClientSize, so the size
            // change runs GraphWindow_Resize and stretches the graph over the client area.
            Form frm = GetAWindow();
            Graph2D g = new Graph2D();
            frm.Controls.Add(g);
            frm.Show();
            frm.Resize += new EventHandler(GraphWindow_Resize);
            // GetAWindow left the client area at 500x299, so this one-pixel change is a real
            // resize and raises Resize while the handler is already attached.
            frm.ClientSize = new Size(500, 300);
            return g;
        }

        /// <summary>
        /// Plots ydat against its indices as a blue 1-D series with plus-shaped markers (style 1 in
        /// drawmarker).
        /// </summary>
        public static Graph2D GraphWindow(List<double> ydat)
        {
            Form frm = GetAWindow();
            Graph2D g = new Graph2D();
            frm.Controls.Add(g);
            GraphData gdat = g.AddDataSet(ydat);
            gdat.color = Color.Blue;
            gdat.markerstyle = 1;
            frm.Show();
            frm.Resize += new EventHandler(GraphWindow_Resize);
            frm.ClientSize = new Size(500, 300);
            return g;
        }

        /// <summary>
        /// 2-D variant; xdat needs at least as many values as ydat, because DoPlot reads xdat[i]
        /// for every index of ydat.
        /// </summary>
        public static Graph2D GraphWindow(List<double> xdat, List<double> ydat)
        {
            Form frm = GetAWindow();
            Graph2D g = new Graph2D();
            frm.Controls.Add(g);
            GraphData gdat = g.AddDataSet(xdat, ydat, string.Empty, Color.Blue);
            gdat.markerstyle = 1;
            frm.Show();
            frm.Resize += new EventHandler(GraphWindow_Resize);
            frm.ClientSize = new Size(500, 300);
            return g;
        }

        /// <summary>
        /// Adds the given series unchanged, so its own colour, styles and stored ranges are used.
        /// </summary>
        public static Graph2D GraphWindow(GraphData gdat)
        {
            Form frm = GetAWindow();
            Graph2D g = new Graph2D();
            frm.Controls.Add(g);
            g.AddDataSet(gdat);
            frm.Show();
            frm.Resize += new EventHandler(GraphWindow_Resize);
            frm.ClientSize = new Size(500, 300);
            return g;
        }

        /// <summary>
        /// Moves this instance into a new or recycled window and returns that form, not the graph.
        /// </summary>
        public Form AddToNewWindow()
        {
            Form frm = GetAWindow();
            frm.Controls.Add(this);
            frm.Show();
            frm.Resize += new EventHandler(GraphWindow_Resize);
            frm.ClientSize = new Size(500, 300);
            return frm;
        }

        /// <summary>
        /// When a positive cap has been reached, the oldest form is taken from the front of the
        /// list, emptied of its controls and appended again as the newest. With a cap of 2 and
        /// windows A, B, the next request reuses A and the list becomes B, A. Otherwise a new form
        /// is created and hooked so that closing it removes it from the list.
        /// </summary>
        private static Form GetAWindow()
        {
            Form frm;
            if (m_MaxGraphWindow > 0 && m_WindowList.Count >= m_MaxGraphWindow)
            {
                frm = m_WindowList[0];
                m_WindowList.RemoveAt(0);
                // Clearing drops the previous graph from the reused form, so Controls[0] in
                // GraphWindow_Resize is the new graph once it is added.
                frm.Controls.Clear();
            }
            else
            {
                frm = new Form();
                frm.FormClosing += new FormClosingEventHandler(frm_FormClosing);
            }
            m_WindowList.Add(frm);

            frm.Text = "Graph";
            // The minimum size keeps the form from shrinking below 150x150, which would leave
            // almost no room for the frame and margins.
            frm.MinimumSize = new Size(150, 150);
            frm.ClientSize = new Size(500, 299);

            return frm;
        }

        /// <summary>
        /// Keeps the list to open windows only, so the cap counts just those.
        /// </summary>
        private static void frm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form frm = sender as Form;
            m_WindowList.Remove(frm);
        }

        /// <summary>
        /// Takes the first child as the graph, because each helper adds exactly one; a form with no
        /// controls, such as one just recycled, is skipped.
        /// </summary>
        private static void GraphWindow_Resize(object sender, EventArgs e)
        {
            Form frm = sender as Form;
            if (frm.Controls.Count == 0)
                return;

            Graph2D g = frm.Controls[0] as Graph2D;
            // The graph fills the whole client area, and the repaint lays the frame out again for
            // the new size.
            g.Size = new Size(frm.ClientRectangle.Width, frm.ClientRectangle.Height);
            g.Invalidate();
        }

        #endregion

        #region MAIN_FUNCTIONALITY
        /// <summary>
        /// The series is added as is, and FindDataMinMax reads its stored min and max fields
        /// directly. Its y range, and for 2-D series its x range, must already be set by the
        /// caller.
        /// </summary>
        public void AddDataSet(GraphData gdat)
        {
            m_AllData.Add(gdat);
            this.Invalidate();
        }

        /// <summary>
        /// This is a convenience method.
        /// </summary>
        /// <param name="ydat"></param>
        /// <returns></returns>
        public GraphData AddDataSet(List<double> ydat)
        {
            // The name uses the count before the series is added, so the first series is DataSet_0
            // and the third is DataSet_2.
            return AddDataSet(ydat, "DataSet_" + m_AllData.Count.ToString(), Color.Blue);
        }

        /// <summary>
        /// Defaults: a 1-D series joined by lines, with square markers (style 3) of size 2, which
        /// drawmarker reduces to a half-width of 1, giving a 3x3 square.
        /// </summary>
        public GraphData AddDataSet(List<double> ydat, string name, Color color)
        {
            GraphData gdat = new GraphData();
            gdat.name = name;
            gdat.Daty = ydat;
            gdat.color = color;
            gdat.dimension = 1;
            gdat.linestyle = 1;
            gdat.markersize = 2;
            gdat.markerstyle = 3;

            // An empty list gets the range 0..1, because LINQ Max and Min throw on an empty
            // sequence of doubles.
            if (ydat.Count == 0)
            {
                gdat.maxy = 1;
                gdat.miny = 0;
            }
            else
            {
                gdat.maxy = gdat.Daty.Max();
                gdat.miny = gdat.Daty.Min();
            }

            m_AllData.Add(gdat);
            this.Invalidate();
            return gdat;
        }

        /// <summary>
        /// Builds on the 1-D overload, which has already added the series to m_AllData and asked
        /// for a repaint, then switches it to 2-D. xdat needs at least ydat.Count values.
        /// </summary>
        public GraphData AddDataSet(List<double> xdat, List<double> ydat)
        {
            GraphData gdat = AddDataSet(ydat);
            gdat.Datx = xdat;
            gdat.dimension = 2;
            // Same rule as for y: an empty list gets 0..1 instead of calling Max and Min.
            if (xdat.Count == 0)
            {
                gdat.maxx = 1;
                gdat.minx = 0;
            }
            else
            {
                gdat.maxx = gdat.Datx.Max();
                gdat.minx = gdat.Datx.Min();
            }
            return gdat;
        }

        /// <summary>
        /// Same steps as the overload above, but with the name and colour given by the caller.
        /// </summary>
        public GraphData AddDataSet(List<double> xdat, List<double> ydat, string name, Color color)
        {
            GraphData gdat = AddDataSet(ydat, name, color);
            gdat.Datx = xdat;
            gdat.dimension = 2;
            if (xdat.Count == 0)
            {
                gdat.maxx = 1;
                gdat.minx = 0;
            }
            else
            {
                gdat.maxx = gdat.Datx.Max();
                gdat.minx = gdat.Datx.Min();
            }
            return gdat;
        }

        /// <summary>
        /// Removes the first element that List.Remove finds equal to dat.
        /// </summary>
        public void RemoveDataSet(GraphData dat)
        {
            m_AllData.Remove(dat);
        }

        public void RemoveAllDataSets()
        {
            m_AllData.Clear();
        }

        /// <summary>
        /// Appends to any series; only the two-value overload checks the dimension.
        /// </summary>
        public void AppendDataPoint(GraphData dat, double v)
        {
            dat.Append(v);
            this.Invalidate();
        }

        /// <summary>
        /// Throws for anything that is not 2-D, because a 1-D series takes its x values from the
        /// indices.
        /// </summary>
        public void AppendDataPoint(GraphData dat, double x, double y)
        {
            if (dat.dimension != 2)
                throw new Exception("Can not add (x,y) value to a " + dat.dimension + "-D data set.");
            dat.Append(x, y);
            this.Invalidate();
        }
        #endregion

        #region VERSION_REFLINES_PROCS
        /// <summary>
        /// When not empty, DoPlot draws this text below the lower-left corner of the frame.
        /// </summary>
        public string VersionString
        {
            get { return m_Version; }
            set { m_Version = value; }
        }

        /// <summary>
        /// Adds an unlabelled line, with its label alignment set to centre.
        /// </summary>
        public void AddVerticalReferenceLine(double x, Color color)
        {
            AddVerticalReferenceLine(x, "", ReferenceLine.VertAlign.center, color);

        }
        /// <summary>
        /// Reference lines are drawn on every paint, in list order and before the data, across the
        /// full plotting height at the x given by the current scale. Adding one does not ask for a
        /// repaint, so it appears on the next paint.
        /// </summary>
        public void AddVerticalReferenceLine(double x, string label, ReferenceLine.VertAlign align, Color color)
        {
            ReferenceLine l = ReferenceLine.VerticalLine(x, label, align, color);
            m_RefLineList.Add(l);

        }

        /// <summary>
        /// Adds an unlabelled line, with its label alignment set to centre.
        /// </summary>
        public void AddHorizontalReferenceLine(double y, Color color)
        {
            AddHorizontalReferenceLine(y, "", ReferenceLine.HorizAlign.center, color);
        }

        /// <summary>
        /// Horizontal lines span the plotting width at the y given by the current scale; the label
        /// is placed left, centre or right within the frame.
        /// </summary>
        public void AddHorizontalReferenceLine(double y, string label, ReferenceLine.HorizAlign align, Color color)
        {
            ReferenceLine l = ReferenceLine.HorizontalLine(y, label, align, color);
            m_RefLineList.Add(l);
        }

        /// <summary>
        /// Empties the same list that GetRefLineList hands out.
        /// </summary>
        public void RemoveAllReferenceLines()
        {
            m_RefLineList.Clear();
        }
        #endregion

        #region BUTTONS
        /// <summary>
        /// Blocks the caller until Continue is clicked or the button is disposed.
        /// Application.DoEvents keeps the UI and other event handlers running during the wait, so
        /// they can re-enter this control. Returns at once when the control is not on a form.
        /// </summary>
        public void WaitForContinue()
        {
            Form frm = FindForm();

            if (frm == null)
                return;

            // Bottom-left corner, the same place Graph2D_Resize keeps the button when the control
            // is resized.
            btnContinue.Location = new Point(this.DisplayRectangle.Left, this.DisplayRectangle.Bottom - 17);
            btnContinue.Size = new Size(58, 17);
            btnContinue.Text = "Continue";
            btnContinue.Show();
            waiting = true;
            btnContinue.Click += new EventHandler(btnContinue_Click);
            // Disposal runs the same handler, so the loop also ends if the button goes away with
            // the control.
            btnContinue.Disposed += new EventHandler(btnContinue_Click);

            // DoEvents first lets the form finish showing and painting before it is brought to the
            // front.
            if (m_BringToFrontOnWait)
            {
                Application.DoEvents();
                frm.BringToFront();
            }

            // Sleeping 50 ms between message pumps keeps the loop from holding a CPU core busy
            // while it waits.
            while (waiting)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Ends the loop in WaitForContinue; it is attached to both Click and Disposed.
        /// </summary>
        private void btnContinue_Click(object sender, EventArgs e)
        {
            waiting = false;
            btnContinue.Hide();
        }
        #endregion

        #region EVENT_FUNCTIONS

        /// <summary>
        /// Left empty so the background is not erased before Paint; DoPlot fills the whole client
        /// rectangle itself, so an erase would only add flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }


        /// <summary>
        /// Hides the base property so the colour is kept in m_BkgndColor for DrawTheControl; the
        /// base value is set as well, so code that reads the inherited property sees the same
        /// colour.
        /// </summary>
        [Category("Appearance")]
        [Description("The background color of the control.")]
        public new Color BackColor
        {
            get { return m_BkgndColor; }
            set
            {
                m_BkgndColor = value;
                base.BackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Filled inside the plotting frame before the reference lines and the data are drawn.
        /// </summary>
        [Category("Appearance")]
        [Description("The background color behind the graph only.")]
        public Color GraphBackColor
        {
            get { return m_GraphBkgndColor; }
            set
            {
                m_GraphBkgndColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The base value colours the title, the axis labels, the Zoomed mark and the
        /// reference-line labels. Tick labels, the frame, "no data" and the version text stay
        /// black.
        /// </summary>
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Null is stored as empty because DoPlot tests Length. A non-empty title reserves 15
        /// pixels at the top.
        /// </summary>
        [Category("Appearance")]
        [Description("Optional title for the graph.")]
        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                if (m_Title == null) m_Title = string.Empty;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Null becomes empty as with Title; a non-empty label reserves 15 pixels below the tick
        /// labels.
        /// </summary>
        [Category("Appearance")]
        [Description("Optional X-axis label.")]
        public string XAxisLabel
        {
            get { return m_XAxisLabel; }
            set
            {
                m_XAxisLabel = value;
                if (m_XAxisLabel == null) m_XAxisLabel = string.Empty;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Null becomes empty; a non-empty label reserves 15 pixels at the left and is drawn
        /// rotated.
        /// </summary>
        [Category("Appearance")]
        [Description("Optional Y-axis label.")]
        public string YAxisLabel
        {
            get { return m_YAxisLabel; }
            set
            {
                m_YAxisLabel = value;
                if (m_YAxisLabel == null) m_YAxisLabel = string.Empty;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The list is used as given, not copied, and it must not be null, because DoPlot reads its
        /// Count on every paint.
        /// </summary>
        [Category("Data")]
        [Description("Collection of all data sets.")]
        public List<GraphData> AllData
        {
            get { return m_AllData; }
            set { m_AllData = value; }
        }

        /// <summary>
        /// Read only by WaitForContinue.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to bring the window to the front when WaitForContinue is called.")]
        public bool BringToFrontOnWait
        {
            get { return m_BringToFrontOnWait; }
            set { m_BringToFrontOnWait = value; }
        }

        /// <summary>
        /// The line is drawn only when the x axis range runs from below zero to above it.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether to draw a dotted vertical line at x=0.")]
        public bool DrawDottedVertical
        {
            get { return m_DrawDottedVertical; }
            set { m_DrawDottedVertical = value; }
        }

        /// <summary>
        /// The line is drawn only when the y axis range runs from below zero to above it.
        /// </summary>
        [Category("Appearance")]
        [Description("Whether to draw a dotted horizontal line at y=0.")]
        public bool DrawDottedHorizontal
        {
            get { return m_DrawDottedHorizontal; }
            set { m_DrawDottedHorizontal = value; }
        }

        /// <summary>
        /// Negative values become 0, meaning no cap. Lowering the cap closes the oldest windows
        /// until the list fits, so five windows and a new value of 2 close the three oldest.
        /// Raising it has no immediate effect.
        /// </summary>
        public static int MaxGraphWindow
        {
            get { return m_MaxGraphWindow; }
            set
            {
                m_MaxGraphWindow = value;
                if (m_MaxGraphWindow < 0) m_MaxGraphWindow = 0;
                if (m_MaxGraphWindow == 0) return;

                while (m_WindowList.Count > m_MaxGraphWindow)
                {
                    // Close raises FormClosing, which already removes the form from the list, so
                    // only that same form is removed after it and the list is checked again each pass.
                    Form oldest = m_WindowList[0];
                    oldest.Close();
                    m_WindowList.Remove(oldest);
                }
            }
        }

        /// <summary>
        /// Besides hiding the three zoom items, the flag makes MouseDown refuse to start a
        /// selection; a zoom already in effect stays.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to Prohibit the user from zooming.")]
        public bool ProhibitUserZoom
        {
            get { return m_ProhibitUserZoom; }
            set
            {
                m_ProhibitUserZoom = value;
                if (m_ProhibitUserZoom)
                {
                    zoomOutToolStripMenuItem.Visible = false;
                    zoomOutFullyToolStripMenuItem.Visible = false;
                    zoomContainedPointsToolStripMenuItem.Visible = false;
                }
                else
                {
                    zoomOutToolStripMenuItem.Visible = true;
                    zoomOutFullyToolStripMenuItem.Visible = true;
                    zoomContainedPointsToolStripMenuItem.Visible = true;
                }
            }
        }

        /// <summary>
        /// Only changes visibility; the handler itself stays attached.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to hide the edit settings context menu entry.")]
        public bool HideEditSettingMenuEntry
        {
            get { return m_HideEditSettingMenuEntry; }
            set
            {
                m_HideEditSettingMenuEntry = value;
                if (m_HideEditSettingMenuEntry)
                {
                    editSettingsToolStripMenuItem.Visible = false;
                }
                else
                    editSettingsToolStripMenuItem.Visible = true;
            }
        }

        /// <summary>
        /// Keeps the Continue button at the bottom-left of the display area after every resize.
        /// </summary>
        private void Graph2D_Resize(object sender, EventArgs e)
        {
            btnContinue.Location = new Point(this.DisplayRectangle.Left, this.DisplayRectangle.Bottom - 17);
        }

        /// <summary>
        /// The buffer context is the only resource here that needs explicit disposal.
        /// </summary>
        private void Graph2D_Disposed(object sender, EventArgs e)
        {
            m_BufferContext.Dispose();
        }

        /// <summary>
        /// All drawing goes through DrawTheControl and its buffer; the Graphics in the event
        /// arguments is not used.
        /// </summary>
        private void Graph2D_Paint(object sender, PaintEventArgs e)
        {
            DrawTheControl();
        }
        #endregion

        #region INTERACTIVE_ZOOM

        /// <summary>
        /// Only the left button starts a selection, and only when there is data and zooming is
        /// allowed. The press point is turned into data units by inverting the last paint's
        /// mapping: with xscale 38 and xoffset 60, pixel 136 gives x = (136 - 60) / 38 = 2. A
        /// zero-size ZoomSetting is pushed and the mode becomes Selecting, which freezes the axes
        /// in DoPlot until release.
        /// </summary>
        private void Graph2D_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (m_AllData.Count == 0) return;
                if (m_ProhibitUserZoom) return;

                ZoomSetting zoom = new ZoomSetting();

                //x1,y1 (and x2,y2) go from pixels to real values
                zoom.X1 = (e.X - xoffset) / xscale;
                zoom.Y1 = (e.Y - yoffset) / yscale;
                zoom.X2 = zoom.X1;
                zoom.Y2 = zoom.Y1;
                m_ZoomList.Add(zoom);
                m_ZoomMode = ZoomMode.Selecting;
            }
        }

        private void Graph2D_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_ZoomMode != ZoomMode.Selecting) return;

            // The selection being dragged is the newest entry, the one MouseDown pushed.
            ZoomSetting zoom = m_ZoomList[m_ZoomList.Count - 1];
            zoom.X2 = (e.X - xoffset) / xscale;
            zoom.Y2 = (e.Y - yoffset) / yscale;
            // Repaints so DoPlot draws the white selection rectangle at its new size.
            this.Invalidate();
        }

        /// <summary>
        /// Finishes the drag started in MouseDown; other buttons and releases without a selection
        /// are ignored.
        /// </summary>
        private void Graph2D_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if (m_ZoomMode != ZoomMode.Selecting) return;

            ZoomSetting zoom = m_ZoomList[m_ZoomList.Count - 1];
            zoom.X2 = (e.X - xoffset) / xscale;
            zoom.Y2 = (e.Y - yoffset) / yscale;

            double swap;
            // The corners are sorted so that X1 <= X2 and Y1 <= Y2 in data units, which
            // FindDataMinMax and zoomContainedPoints read as min and max. A drag in any direction
            // gives the same box.
            if (zoom.X1 > zoom.X2)
            {
                swap = zoom.X1;
                zoom.X1 = zoom.X2;
                zoom.X2 = swap;
            }
            if (zoom.Y1 > zoom.Y2)
            {
                swap = zoom.Y1;
                zoom.Y1 = zoom.Y2;
                zoom.Y2 = swap;
            }

            // A click without movement maps both corners to the same values. That empty box is
            // dropped, and the mode falls back to the previous zoom if one remains, otherwise to
            // the full view.
            if (zoom.X1 == zoom.X2 || zoom.Y1 == zoom.Y2)
            {
                m_ZoomList.RemoveAt(m_ZoomList.Count - 1);
                if (m_ZoomList.Count == 0)
                {
                    m_ZoomMode = ZoomMode.NotZoomed;
                }
                else
                {
                    m_ZoomMode = ZoomMode.CurrentlyZoomed;
                }
            }
            else
            {
                // A real box becomes the new view, and from now on the zoom-out and refine items
                // have something to act on.
                m_ZoomMode = ZoomMode.CurrentlyZoomed;
                zoomOutToolStripMenuItem.Enabled = true;
                zoomOutFullyToolStripMenuItem.Enabled = true;
                zoomContainedPointsToolStripMenuItem.Enabled = true;
                this.Invalidate();
            }
        }
        #endregion

        #region DRAW_FUNCTIONS
        /// <summary>
        /// Paints the whole control in layers: background, frame fill, title and labels, reference
        /// lines, frame, arrow, ticks and zero lines, selection box, data, and finally the no-data
        /// and version text. The margins shrink step by step, so the tick-label width and text
        /// height have to be known before the frame and the scales are fixed.
        /// </summary>
        private void DoPlot(Graphics g, Brush bkBrush, Brush fgBrush, Font font)
        {
            // Holds the lock on this instance for the whole pass, so other code that locks the
            // same object cannot run in the middle of a paint.
            lock (this)
            {
                g.FillRectangle(bkBrush, this.ClientRectangle);

                Rectangle rect = this.DisplayRectangle;
                // A 10-pixel margin on every side; left, right, top and bot then move inward as
                // space is reserved for text.
                int left = rect.Left + 10;
                int right = rect.Right - 10;
                int top = rect.Top + 10;
                int bot = rect.Bottom - 10;

                // With no series, only the empty frame is drawn; the axes and scales keep their
                // previous values.
                if (m_AllData.Count == 0)
                {
                    m_GraphRectangle = new Rectangle(left, top, right - left, bot - top);
                    g.DrawRectangle(Pens.Black, m_GraphRectangle);
                    return;
                }

                bool havedata;
                double minx, miny, maxx, maxy;
                FindDataMinMax(out havedata, out minx, out miny, out maxx, out maxy);
                // FindDataMinMax leaves infinite bounds while Selecting, and the mouse mapping
                // must stay fixed during a drag, so the axes are recomputed only when no selection
                // is being dragged.
                if (m_ZoomMode != ZoomMode.Selecting)
                {
                    xAxis.Compute(minx, maxx);
                    yAxis.Compute(miny, maxy);
                }

                if (m_Title.Length > 0) top += 15;
                if (m_XAxisLabel.Length > 0) bot -= 15;
                if (m_YAxisLabel.Length > 0) left += 15;

                // The y tick label with the most characters is measured to size the left margin.
                // With labels "0", "0.5" and "10.25", "10.25" is measured, and its width, rounded
                // to the nearest pixel, moves left inward.
                int longestLength = 0;
                int longestIndex = 0;
                for (int i = 0; i < yAxis.NTics; i++)
                {
                    if (yAxis.TicLabel[i].Length > longestLength)
                    {
                        longestLength = yAxis.TicLabel[i].Length;
                        longestIndex = i;
                    }
                }
                float labelWidth = g.MeasureString(yAxis.TicLabel[longestIndex], font).Width;
                int yTickLabelWidth = (int)(labelWidth + 0.5);
                left += yTickLabelWidth;
                // The sample text has a descender, so its height covers a full line of text; that
                // much is reserved below the frame for the x tick labels.
                int textHeight = (int)(g.MeasureString("Testj", font).Height + 0.5);
                bot -= textHeight;

                m_GraphRectangle = new Rectangle(left, top, right - left, bot - top);
                SolidBrush graphBrush = new SolidBrush(m_GraphBkgndColor);
                g.FillRectangle(graphBrush, m_GraphRectangle);
                graphBrush.Dispose();

                if (m_Title.Length > 0)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        // The title is centred over the frame in a 25-pixel band starting at the
                        // top of the display area.
                        Rectangle titleRect = new Rectangle(m_GraphRectangle.Left, rect.Top, m_GraphRectangle.Width, 25);
                        g.DrawString(m_Title, font, fgBrush, titleRect, sf);
                    }
                }

                // The mark shows after a finished zoom, and also while a further selection is
                // dragged on top of one, when the mode is Selecting and the list holds two
                // entries.
                if (m_ZoomMode == ZoomMode.CurrentlyZoomed || m_ZoomList.Count > 1)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Near;
                        sf.LineAlignment = StringAlignment.Far;
                        // Anchored 44 pixels in from the right edge, near the top of the control.
                        Rectangle zoomedRect = new Rectangle(rect.Width - 44, rect.Top - 2, m_GraphRectangle.Width, 15);
                        g.DrawString("Zoomed", font, fgBrush, zoomedRect, sf);
                    }
                }

                if (m_XAxisLabel.Length > 0)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Near;
                        // The band starts one text line above the bottom edge, below the x tick
                        // labels.
                        Rectangle labelRect = new Rectangle(m_GraphRectangle.Left, rect.Bottom - textHeight - 2, m_GraphRectangle.Width, 25);
                        g.DrawString(m_XAxisLabel, font, fgBrush, labelRect, sf);
                    }
                }

                if (m_YAxisLabel.Length > 0)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        // Under the -90 degree rotation a point (a, b) lands on screen at (b, -a),
                        // so drawing at (-(top + height / 2), 12) centres the label on the frame's
                        // height at x = 12, reading upward.
                        Matrix oldTransform = g.Transform;
                        g.Transform = labelRotation;
                        g.DrawString(m_YAxisLabel, font, fgBrush, -m_GraphRectangle.Top - m_GraphRectangle.Height / 2, 12f, sf);
                        g.Transform = oldTransform;
                    }
                }

                // Kept fixed while a selection is dragged. With left 60, right 440 and an x axis
                // of 0..10, xscale is 38 and xoffset 60. With top 25, bot 250 and a y axis of
                // 0..5, yscale is -45 and yoffset 250, so y = 2 lands at 250 - 90 = 160.
                if (m_ZoomMode != ZoomMode.Selecting)
                {
                    xscale = (right - left) / (xAxis.Max - xAxis.Min);
                    yscale = (top - bot) / (yAxis.Max - yAxis.Min);
                    xoffset = left - xscale * xAxis.Min;
                    yoffset = bot - yscale * yAxis.Min;
                }

                foreach (ReferenceLine line in m_RefLineList)
                {
                    Pen pen = new Pen(line.color);
                    if (line.direction == ReferenceLine.Direction.Vertical)
                    {
                        // Adding 0.5 before the int cast rounds positive positions to the nearest
                        // pixel. Clamping to ±10000 keeps lines far outside the view, for example
                        // after a deep zoom, within int range and within reasonable drawing
                        // coordinates.
                        double xpos = line.value * xscale + xoffset + 0.5;
                        if (xpos > 10000) xpos = 10000;
                        if (xpos < -10000) xpos = -10000;
                        int ix = (int)xpos;
                        g.DrawLine(pen, ix, bot, ix, top);
                        if (line.label != null && line.label.Length > 0)
                        {
                            int pos = 0;
                            using (StringFormat sf = new StringFormat())
                            {
                                // Rotated text runs upward, and through the (b, -a) mapping pos is
                                // the negated screen y. Top uses Far, so the label ends at the top
                                // edge and hangs down; centre centres it on the frame; bottom uses
                                // Near, so it starts at the bottom edge and rises. Centre line
                                // alignment centres it across the line.
                                if (line.vertAlign == ReferenceLine.VertAlign.top)
                                {
                                    sf.Alignment = StringAlignment.Far;
                                    pos = -m_GraphRectangle.Top;
                                }
                                else if (line.vertAlign == ReferenceLine.VertAlign.center)
                                {
                                    sf.Alignment = StringAlignment.Center;
                                    pos = -m_GraphRectangle.Top - m_GraphRectangle.Height / 2;
                                }
                                else if (line.vertAlign == ReferenceLine.VertAlign.bottom)
                                {
                                    sf.Alignment = StringAlignment.Near;
                                    pos = -m_GraphRectangle.Top - m_GraphRectangle.Height;
                                }
                                sf.LineAlignment = StringAlignment.Center;
                                Matrix oldTransform = g.Transform;
                                g.Transform = labelRotation;
                                g.DrawString(line.label, font, fgBrush, pos, ix, sf);
                                g.Transform = oldTransform;
                            }
                        }
                    }
                    else
                    {
                        // Same mapping, rounding and clamping as for vertical lines, on the y
                        // axis.
                        double ypos = line.value * yscale + yoffset + 0.5;
                        if (ypos > 10000) ypos = 10000;
                        if (ypos < -10000) ypos = -10000;
                        int iy = (int)ypos;
                        g.DrawLine(pen, left, iy, right, iy);
                        if (line.label != null && line.label.Length > 0)
                        {
                            int pos = 0;
                            using (StringFormat sf = new StringFormat())
                            {
                                // Horizontal labels are drawn unrotated at the left edge, middle
                                // or right edge of the frame and centred vertically one pixel
                                // below the line.
                                if (line.horizAlign == ReferenceLine.HorizAlign.left)
                                {
                                    sf.Alignment = StringAlignment.Near;
                                    pos = m_GraphRectangle.Left;
                                }
                                else if (line.horizAlign == ReferenceLine.HorizAlign.center)
                                {
                                    sf.Alignment = StringAlignment.Center;
                                    pos = m_GraphRectangle.Left + m_GraphRectangle.Width / 2;
                                }
                                else if (line.horizAlign == ReferenceLine.HorizAlign.right)
                                {
                                    sf.Alignment = StringAlignment.Far;
                                    pos = m_GraphRectangle.Left + m_GraphRectangle.Width;
                                }
                                sf.LineAlignment = StringAlignment.Center;
                                g.DrawString(line.label, font, fgBrush, pos, iy + 1, sf);
                            }
                        }
                    }
                    pen.Dispose();
                }

                // The frame is outlined after the reference lines, so its border lies on top of
                // them.
                g.DrawRectangle(Pens.Black, m_GraphRectangle);

                // The arrow is drawn over the frame and under the ticks and data.
                if (m_DrawArrowToAxis != 0)
                {
                    DrawArrow(m_DrawArrowToAxis, g, font, m_GraphRectangle);
                }

                // LabelAxes gets the scales just computed, or the frozen ones during a selection,
                // so the ticks line up with the data.
                LabelAxes(g, font, yTickLabelWidth, left, right, top, bot, xAxis, yAxis, xscale, xoffset, yscale, yoffset, m_DrawDottedHorizontal, m_DrawDottedVertical);

                // The stored corners are in drag order until MouseUp sorts them, so they are
                // mapped back to pixels and ordered here before the rectangle is built.
                if (m_ZoomMode == ZoomMode.Selecting)
                {
                    ZoomSetting zs = m_ZoomList[m_ZoomList.Count - 1];
                    int x1 = (int)(zs.X1 * xscale + xoffset + 0.5);
                    int x2 = (int)(zs.X2 * xscale + xoffset + 0.5);
                    int y1 = (int)(zs.Y1 * yscale + yoffset + 0.5);
                    int y2 = (int)(zs.Y2 * yscale + yoffset + 0.5);
                    int xmin = Math.Min(x1, x2);
                    int xmax = Math.Max(x1, x2);
                    int ymin = Math.Min(y1, y2);
                    int ymax = Math.Max(y1, y2);
                    Rectangle selection = new Rectangle(xmin, ymin, xmax - xmin, ymax - ymin);
                    g.DrawRectangle(Pens.White, selection);
                }

                foreach (GraphData gdat in m_AllData)
                {
                    // Each series draws its markers and, with linestyle 1, a segment between each
                    // pair of consecutive points in its own colour.
                    Pen pen = new Pen(gdat.color);
                    List<double> xdat = gdat.Datx;
                    List<double> ydat = gdat.Daty;
                    int count = ydat.Count;
                    int lastx = 0;
                    int lasty = 0;
                    for (int i = 0; i < count; i++)
                    {
                        double xval = i;
                        // A 1-D series uses the index as x, so its fourth point sits at x = 3.
                        if (gdat.dimension > 1) xval = xdat[i];
                        double xpos = xval * xscale + xoffset + 0.5;
                        double ypos = ydat[i] * yscale + yoffset + 0.5;
                        // Clamping to ±10000 keeps far-off points within int range; drawmarker and
                        // DrawLine then work with bounded values.
                        if (xpos > 10000) xpos = 10000;
                        if (ypos > 10000) ypos = 10000;
                        if (xpos < -10000) xpos = -10000;
                        if (ypos < -10000) ypos = -10000;
                        int ix = (int)xpos;
                        int iy = (int)ypos;
                        drawmarker(g, pen, ix, iy, gdat.markerstyle, gdat.markersize);
                        if (i > 0 && gdat.linestyle == 1)
                        {
                            // A NaN coordinate gets past the clamps, because every comparison with
                            // NaN is false, and its int conversion is not a normal pixel value.
                            // These checks stop a segment from being drawn when either endpoint
                            // has such an extremely negative value.
                            if (iy > -2147000000 && lasty > -2147000000)
                            {
                                if (ix > -2147000000 && lastx > -2147000000)
                                {
                                    g.DrawLine(pen, lastx, lasty, ix, iy);
                                }
                            }
                        }
                        // Remembered even when no segment was drawn, so the next segment always
                        // starts at the previous point.
                        lastx = ix;
                        lasty = iy;
                    }
                    pen.Dispose();
                }

                // Written only in the full view when every series is empty; in zoomed or selecting
                // modes havedata stays false and nothing is written.
                if (m_ZoomMode == ZoomMode.NotZoomed && !havedata)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        Brush brush = Brushes.Black;
                        sf.Alignment = StringAlignment.Center;
                        sf.LineAlignment = StringAlignment.Center;
                        g.DrawString("no data", font, brush, (left + right) / 2, (top + bot) / 2, sf);
                    }
                }

                if (m_Version.Length > 0)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        Brush brush = Brushes.Black;
                        sf.Alignment = StringAlignment.Near;
                        sf.LineAlignment = StringAlignment.Near;
                        // Placed 40 pixels left of the frame and 25 below its bottom edge, where
                        // the x tick labels sit.
                        g.DrawString(m_Version, font, brush, left - 40, bot + 25, sf);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the x and y range the axes are laid on. In the full view it unions the stored
        /// ranges of all non-empty series and skips infinite ends, so y ranges 2..5 and -1..3 give
        /// -1..5. A 1-D series has its x range rewritten to 0..Count-1 here. When zoomed, the
        /// newest box is returned as is; while selecting, nothing is filled in, so the bounds stay
        /// infinite and havedata stays false.
        /// </summary>
        private void FindDataMinMax(out bool havedata, out double minx, out double miny, out double maxx, out double maxy)
        {
            havedata = false;
            minx = double.PositiveInfinity;
            miny = double.PositiveInfinity;
            maxx = double.NegativeInfinity;
            maxy = double.NegativeInfinity;

            if (m_ZoomMode == ZoomMode.NotZoomed)
            {
                foreach (GraphData gdat in m_AllData)
                {
                    if (gdat.Daty.Count > 0)
                    {
                        havedata = true;
                        if (gdat.dimension == 1)
                        {
                            gdat.minx = 0;
                            gdat.maxx = gdat.Daty.Count - 1;
                        }
                        if (gdat.minx < minx && !double.IsNegativeInfinity(gdat.minx)) minx = gdat.minx;
                        if (gdat.miny < miny && !double.IsNegativeInfinity(gdat.miny)) miny = gdat.miny;
                        if (gdat.maxx > maxx && !double.IsPositiveInfinity(gdat.maxx)) maxx = gdat.maxx;
                        if (gdat.maxy > maxy && !double.IsPositiveInfinity(gdat.maxy)) maxy = gdat.maxy;
                    }
                }
                // Without any non-empty series the bounds are still infinite, and 0..1 gives the
                // axes a finite range.
                if (double.IsPositiveInfinity(minx))
                {
                    minx = 0;
                    maxx = 1;
                }
                if (double.IsPositiveInfinity(miny))
                {
                    miny = 0;
                    maxy = 1;
                }
            }
            else if (m_ZoomMode == ZoomMode.CurrentlyZoomed)
            {
                // The newest box is already sorted, either by MouseUp or by zoomContainedPoints,
                // so it serves directly as min and max.
                ZoomSetting zs = m_ZoomList[m_ZoomList.Count - 1];
                minx = zs.X1;
                maxx = zs.X2;
                miny = zs.Y1;
                maxy = zs.Y2;
            }
        }

        /// <summary>
        /// Draws a red arrow from the centre of the frame: 1 points down to the bottom edge, 2
        /// points left to the left edge, and any other value draws nothing. Each stroke of the head
        /// runs rect.Height / 6 pixels along each axis, which is 40 for a 240-pixel frame.
        /// </summary>
        private void DrawArrow(int axis, Graphics g, Font font, Rectangle rect)
        {
            int centerx = (rect.Left + rect.Right) / 2;
            int centery = (rect.Bottom + rect.Top) / 2;
            int head = rect.Height / 6;
            Pen pen;
            if (axis == 1)
            {
                pen = new Pen(Color.Red);
                g.DrawLine(pen, centerx, centery, centerx, rect.Bottom);
                g.DrawLine(pen, centerx, rect.Bottom, centerx + head, rect.Bottom - head);
                g.DrawLine(pen, centerx, rect.Bottom, centerx - head, rect.Bottom - head);
                pen.Dispose();
            }
            else if (axis == 2)
            {
                pen = new Pen(Color.Red);
                g.DrawLine(pen, centerx, centery, rect.Left, centery);
                g.DrawLine(pen, rect.Left, centery, rect.Left + head, centery + head);
                g.DrawLine(pen, rect.Left, centery, rect.Left + head, centery - head);
                pen.Dispose();
            }
        }

        /// <summary>
        /// The method is static, so all geometry comes in through the parameters that DoPlot has
        /// just computed.
        /// </summary>
        private static void LabelAxes(Graphics g, Font font, int YTickLabelWidth, int left, int right, int top, int bot,
            AxisTics xAxis, AxisTics yAxis, double xscale, double xoffset, double yscale, double yoffset,
            bool drawHorizontalZero, bool drawVerticalZero)
        {
            Pen pen = new Pen(Color.Black);
            Brush brush = Brushes.Black;
            int xpos, ypos;

            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                for (int i = 0; i < xAxis.NTics; i++)
                {
                    // Each x label is centred 15 pixels below the frame, with a tick crossing the
                    // bottom edge 4 pixels each way and a 4-pixel mark inward from the top edge.
                    xpos = (int)(xAxis.TicValue[i] * xscale + xoffset + 0.5);
                    g.DrawString(xAxis.TicLabel[i], font, brush, xpos, bot + 15, sf);
                    g.DrawLine(pen, xpos, bot - 4, xpos, bot + 4);
                    g.DrawLine(pen, xpos, top, xpos, top + 4);
                }
            }

            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Far;
                for (int i = 0; i < yAxis.NTics; i++)
                {
                    // Each y label is centred in the reserved left margin, with its bottom 8
                    // pixels below the tick so it sits about level with it. The tick crosses the
                    // left edge, and a 4-pixel mark points inward from the right edge.
                    ypos = (int)(yAxis.TicValue[i] * yscale + yoffset + 0.5);
                    g.DrawString(yAxis.TicLabel[i], font, brush, left - YTickLabelWidth / 2 - 5, ypos + 8, sf);
                    g.DrawLine(pen, left - 4, ypos, left + 4, ypos);
                    g.DrawLine(pen, right - 4, ypos, right, ypos);
                }
            }

            // Zero lines are drawn only when the axis range spans zero; yoffset and xoffset are
            // the pixels of 0, since 0 * scale drops out. The dash is set after the ticks so the
            // ticks stay solid.
            if (drawHorizontalZero)
            {
                if (yAxis.Min < 0 && yAxis.Max > 0)
                {
                    ypos = (int)(yoffset + 0.5);
                    pen.DashStyle = DashStyle.Custom;
                    pen.DashPattern = NiceDash;
                    g.DrawLine(pen, left, ypos, right, ypos);
                }
            }
            if (drawVerticalZero)
            {
                if (xAxis.Min < 0 && xAxis.Max > 0)
                {
                    xpos = (int)(xoffset + 0.5);
                    pen.DashStyle = DashStyle.Custom;
                    pen.DashPattern = NiceDash;
                    g.DrawLine(pen, xpos, bot, xpos, top);
                }
            }
            pen.Dispose();
        }

        /// <summary>
        /// Style 0 or size 0 draws nothing, and points beyond ±10000 pixels are skipped. Once size
        /// is reduced by one it serves as the half-width: markersize 1 gives a single pixel in any
        /// style, and markersize 3 gives a half-width of 2, a 5-pixel shape. Style 1 is a plus, 2 a
        /// cross, 3 a square outline and 4 a diamond; any other style draws only in the
        /// single-pixel case.
        /// </summary>
        private void drawmarker(Graphics g, Pen pen, int x, int y, int style, int size)
        {
            if (style == 0) return;
            if (size == 0) return;
            if (x > 10000) return;
            if (y > 10000) return;
            if (x < -10000) return;
            if (y < -10000) return;

            size--;
            if (size == 0)
            {
                Brush brush = new SolidBrush(pen.Color);
                g.FillRectangle(brush, x, y, 1, 1);
                brush.Dispose();
            }
            else if (style == 1)
            {
                g.DrawLine(pen, x, y - size, x, y + size);
                g.DrawLine(pen, x - size, y, x + size, y);
            }
            else if (style == 2)
            {
                g.DrawLine(pen, x - size, y - size, x + size, y + size);
                g.DrawLine(pen, x + size, y - size, x - size, y + size);
            }
            else if (style == 3)
            {
                g.DrawLine(pen, x - size, y - size, x - size, y + size);
                g.DrawLine(pen, x - size, y + size, x + size, y + size);
                g.DrawLine(pen, x + size, y + size, x + size, y - size);
                g.DrawLine(pen, x + size, y - size, x - size, y - size);
            }
            else if (style == 4)
            {
                g.DrawLine(pen, x - size, y, x, y + size);
                g.DrawLine(pen, x, y + size, x + size, y);
                g.DrawLine(pen, x + size, y, x, y - size);
                g.DrawLine(pen, x, y - size, x - size, y);
            }
        }

        /// <summary>
        /// DoPlot draws the whole picture into a BufferedGraphics from m_BufferContext, and Render
        /// copies it to the control in one step; together with the empty OnPaintBackground this
        /// keeps the display from flickering.
        /// </summary>
        private void DrawTheControl()
        {
            using (Graphics graphics = this.CreateGraphics())
            using (BufferedGraphics buffer = m_BufferContext.Allocate(graphics, this.ClientRectangle))
            using (Brush bkBrush = new SolidBrush(m_BkgndColor))
            using (Font font = SystemFonts.DefaultFont)
            using (Brush fgBrush = new SolidBrush(base.ForeColor))
            {
                DoPlot(buffer.Graphics, bkBrush, fgBrush, font);
                buffer.Render();
            }
        }
        #endregion

        #region XY_FUNCS
        /// <summary>
        /// Passed straight to the x AxisTics; there is no matching method for y.
        /// </summary>
        public void ForceXScale(double minTickValue, int nticks, double TickValueSpacing, int digits)
        {
            xAxis.ForceScale(minTickValue, nticks, TickValueSpacing, digits);
        }

        /// <summary>
        /// Only stored on the AxisTics; it takes effect the next time Compute runs.
        /// </summary>
        public void ForceIncludeXZero(bool desire)
        {
            xAxis.ForceIncludeZero = desire;
        }

        public void ForceIncludeYZero(bool desire)
        {
            yAxis.ForceIncludeZero = desire;
        }

        /// <summary>
        /// Recomputes both axes from the current range the same way DoPlot does when no selection
        /// is being dragged, then copies the tick values into new lists.
        /// </summary>
        public void GetTicValues(out List<double> xtic, out List<double> ytic)
        {
            bool havedata;
            double minx, miny, maxx, maxy;
            FindDataMinMax(out havedata, out minx, out miny, out maxx, out maxy);
            xAxis.Compute(minx, maxx);
            yAxis.Compute(miny, maxy);

            xtic = new List<double>();
            for (int i = 0; i < xAxis.NTics; i++) xtic.Add(xAxis.TicValue[i]);
            ytic = new List<double>();
            for (int i = 0; i < yAxis.NTics; i++) ytic.Add(yAxis.TicValue[i]);
        }
        #endregion

        /// <summary>
        /// Adds a demo series whose shape depends on dat, the number of existing series plus one.
        /// The default case samples i from 0 to 90 in steps of 5, which gives 19 points, with an
        /// amplitude of 0.001 + dat / 10000, so 0.0011 for the first series.
        /// </summary>
        public void AddTestDataSet()
        {
            List<double> ydat = new List<double>();
            int i, dat = m_AllData.Count + 1;
            for (i = 0; i < 91; i += 5) ydat.Add((0.001 + (double)dat / 10000) * Math.Sin(4 * dat * i * dtr));

            GraphData gdat;
            if (dat == 2)
            {
                List<double> xdat = new List<double>();
                // The second series becomes 2-D, with x running between 5 and 13.
                for (i = 0; i < 91; i += 5) xdat.Add(9 + 4 * Math.Cos(4 * dat * i * dtr));
                gdat = AddDataSet(xdat, ydat, "sample_data_" + dat.ToString(), Color.RoyalBlue);
            }
            else if (dat == 3)
            {
                ydat = new List<double>();
                // The third series holds 91 consecutive representable doubles starting at 5000.0,
                // made by incrementing the raw bit pattern. Its y range is therefore tiny, which
                // exercises the tick labels for nearly equal values; reference lines are added at
                // y = 5000 and x = 10.
                Int64 value = BitConverter.DoubleToInt64Bits(5000.0);
                for (i = 0; i < 91; i++)
                {
                    ydat.Add(BitConverter.Int64BitsToDouble(value));
                    value++;
                }
                gdat = AddDataSet(ydat, "sample_data_" + dat.ToString(), Color.RoyalBlue);
                AddHorizontalReferenceLine(5000, "5000.0", ReferenceLine.HorizAlign.center, Color.Green);
                AddVerticalReferenceLine(10, "10.0", ReferenceLine.VertAlign.bottom, Color.Green);
            }
            else
            {
                gdat = AddDataSet(ydat, "sample_data_" + dat.ToString(), Color.RoyalBlue);
            }
            // The first five series get their own colours; later ones keep RoyalBlue.
            if (dat == 1) gdat.color = Color.Green;
            if (dat == 2) gdat.color = Color.Black;
            if (dat == 3) gdat.color = Color.Magenta;
            if (dat == 4) gdat.color = Color.Blue;
            if (dat == 5) gdat.color = Color.DarkGoldenrod;

            gdat.linestyle = 1;
            gdat.markersize = 3;
            gdat.markerstyle = 3;
            // The range is set again from the stored values.
            gdat.maxy = gdat.Daty.Max();
            gdat.miny = gdat.Daty.Min();

            // Empty texts are filled through the properties, which also request repaints.
            if (m_Title == string.Empty)
                Title = "A title for the graph.";
            if (m_XAxisLabel == string.Empty)
                XAxisLabel = "X axis";
            if (m_YAxisLabel == string.Empty)
                YAxisLabel = "Y axis";

            this.Invalidate();
        }

        #region INTERACTIVE_MENU_BUTTONS

        //**************** BUTTON BEHAVIORS
        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pops the newest zoom. If the stack becomes empty, the view returns to the full data
            // and the zoom items are disabled; otherwise the previous box is shown.
            if (m_ZoomList.Count == 0) return;

            //Pop NEW_ZOOM off the stack
            m_ZoomList.RemoveAt(m_ZoomList.Count - 1);

            if (m_ZoomList.Count == 0)
            {
                m_ZoomMode = ZoomMode.NotZoomed;
                zoomOutToolStripMenuItem.Enabled = false;
                zoomOutFullyToolStripMenuItem.Enabled = false;
                zoomContainedPointsToolStripMenuItem.Enabled = false;
            }

            this.Invalidate();
        }

        private void zoomOutFullyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZoomOutFully();
        }

        /// <summary>
        /// Public, so callers can return to the full view whatever the depth of the stack.
        /// </summary>
        public void ZoomOutFully()
        {
            m_ZoomList.Clear();
            m_ZoomMode = ZoomMode.NotZoomed;
            zoomOutToolStripMenuItem.Enabled = false;
            zoomOutFullyToolStripMenuItem.Enabled = false;
            zoomContainedPointsToolStripMenuItem.Enabled = false;
            this.Invalidate();
        }

        //**************** ZOOM HELPER FUNCS

        private void zoomContainedPointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item is enabled only after MouseUp stores a zoom, so the stack has an entry
            // here. The bounding box of every point inside the current box is pushed as a tighter
            // zoom.
            ZoomSetting zs = m_ZoomList[m_ZoomList.Count - 1];

            //Initialize to opposite ranges so that they will be updated first time happens
            //upon our check
            double minx = double.PositiveInfinity;
            double maxx = double.NegativeInfinity;
            double miny = double.PositiveInfinity;
            double maxy = double.NegativeInfinity;

            foreach (GraphData gdat in m_AllData)
            {
                if (gdat.dimension == 1)
                {
                    // For a 1-D series only the indices inside the box's x span are scanned: X1
                    // 2.7 and X2 6.2 on a 5-point series give first 2 and last min(7, 5) = 5, so
                    // indices 2 to 4.
                    int first = Math.Max(0, (int)zs.X1);
                    int last = Math.Min((int)(zs.X2 + 1), gdat.Daty.Count);
                    for (int i = first; i < last; i++)
                    {
                        if (gdat.Daty[i] >= zs.Y1 && gdat.Daty[i] <= zs.Y2)
                        {
                            minx = Math.Min(minx, i);
                            maxx = Math.Max(maxx, i);
                            miny = Math.Min(miny, gdat.Daty[i]);
                            maxy = Math.Max(maxy, gdat.Daty[i]);
                        }
                    }
                }
                else if (gdat.dimension == 2)
                {
                    // A 2-D series has no index order to exploit, so every point is tested on both
                    // axes.
                    for (int i = 0; i < gdat.Datx.Count; i++)
                    {
                        if (gdat.Datx[i] >= zs.X1 && gdat.Datx[i] <= zs.X2)
                        {
                            if (gdat.Daty[i] >= zs.Y1 && gdat.Daty[i] <= zs.Y2)
                            {
                                minx = Math.Min(minx, gdat.Datx[i]);
                                maxx = Math.Max(maxx, gdat.Datx[i]);
                                miny = Math.Min(miny, gdat.Daty[i]);
                                maxy = Math.Max(maxy, gdat.Daty[i]);
                            }
                        }
                    }
                }
            }

            //Ensure user can manually zoom if there are only single bounds
            if (minx == maxx || double.IsPositiveInfinity(minx))
            {
                minx = zs.X1;
                maxx = zs.X2;
            }

            //Ensure user can manually zoom if there are only single bounds
            if (miny == maxy || double.IsPositiveInfinity(miny))
            {
                miny = zs.Y1;
                maxy = zs.Y2;
            }

            // Only Add change if bounds are different than initial ones
            if (minx != zs.X1 || maxx != zs.X2 || miny != zs.Y1 || maxy != zs.Y2)
            {
                // Pushed in the order min x, max x, min y, max y. The mode stays CurrentlyZoomed,
                // so DoPlot uses the new top entry.
                m_ZoomList.Add(new ZoomSetting(minx, maxx, miny, maxy));
                this.Invalidate();
            }
        }

        /// <summary>
        /// A new editor is created on every click. When an earlier one exists, the new editor takes
        /// its position, size and RefLinesEditor, is shown, and then the old one is closed.
        /// </summary>
        private void editSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsEditor editor = new SettingsEditor(this);
            if (SettingsEditorForm == null)
            {
                editor.Show();
            }
            else
            {
                editor.StartPosition = FormStartPosition.Manual;
                editor.Location = SettingsEditorForm.Location;
                editor.Size = SettingsEditorForm.Size;
                editor.RefLinesEditor = SettingsEditorForm.RefLinesEditor;
                editor.Show();
                SettingsEditorForm.Close();
            }
            SettingsEditorForm = editor;
        }

        #endregion

        #region MENU_ITEMS
        // this exposes the ToolStripMenu to the user
        public void AddToContextMenu(string text, EventHandler handler)
        {
            // Appends after the built-in items; the item's Name is the text followed by
            // ToolStripMenuItem.
            ToolStripMenuItem toolstripmenu = new ToolStripMenuItem();
            contextMenuStrip1.Items.Add(toolstripmenu);
            toolstripmenu.Name = text + "ToolStripMenuItem";
            toolstripmenu.Text = text;
            toolstripmenu.Click += handler;
        }
        /// <summary>
        /// Returns the live list, not a copy, so changes made through it appear on the next paint.
        /// </summary>
        internal List<ReferenceLine> GetRefLineList()
        {
            return m_RefLineList;
        }
        #endregion

        #region DIMENSION_MUTATORS

        /// <summary>
        /// Values from 0 to 2 are stored, 0 meaning no arrow; a repaint is requested only when the
        /// stored value changes.
        /// </summary>
        public int DrawArrowToAxis
        {
            get { return m_DrawArrowToAxis; }
            set
            {
                int oldvalue = m_DrawArrowToAxis;
                if (value < 0 || value > 2)
                {
                    value = 0;
                }
                else
                {
                    m_DrawArrowToAxis = value;
                }
                if (m_DrawArrowToAxis != oldvalue)
                    this.Invalidate();
            }
        }
        #endregion
    }
}
