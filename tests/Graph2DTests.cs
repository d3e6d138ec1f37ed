/*
 * Exercises Graph2D through its public members and its context menu. Each test builds a graph,
 * mostly in its own window, acts on it with simulated mouse events or menu clicks, and reads the
 * visible x range back from the tic values. All bodies run on the shared UI thread through Ui.Run,
 * and each test closes the windows it opened. MaxGraphWindow is static, so the test that changes
 * it restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using valnoto.NiceControls;
using Xunit;

public class Graph2DTests
{
    /// <summary>
    /// Single fails the test if the menu entry is missing or appears twice.
    /// </summary>
    static ToolStripItem Item(Graph2D g, string text)
    {
        return g.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text);
    }

    /// <summary>
    /// The first and last x tics serve as the visible x range, which is how zoom changes are
    /// observed.
    /// </summary>
    static void XRange(Graph2D g, out double min, out double max)
    {
        List<double> xtic, ytic;
        g.GetTicValues(out xtic, out ytic);
        min = xtic[0];
        max = xtic[xtic.Count - 1];
    }

    static Graph2D ShownGraph()
    {
        // Eleven points, y = 0 to 10, in a new window; Refresh paints the graph before any tics
        // are read or any mouse events are raised.
        Graph2D g = Graph2D.GraphWindow(Enumerable.Range(0, 11).Select(i => (double)i).ToList());
        g.Refresh();
        return g;
    }

    static void Drag(Graph2D g)
    {
        // Press at 30% and release at 60% of the width and height, so the drag marks a rectangle
        // well inside the plot.
        Ui.Mouse(g, "OnMouseDown", g.Width * 3 / 10, g.Height * 3 / 10);
        Ui.Mouse(g, "OnMouseMove", g.Width / 2, g.Height / 2);
        Ui.Mouse(g, "OnMouseUp", g.Width * 6 / 10, g.Height * 6 / 10);
    }

    [Fact]
    public void PlotsDataSetsOfBothDimensions()
    {
        Ui.Run(() =>
        {
            Graph2D g = new Graph2D();
            g.AddDataSet(new List<double> { 3, 5, 4, 6 }, "one", Color.Red);
            g.AddDataSet(new List<double> { 0.5, 1.5, 2.5 }, new List<double> { 4, 7, 5 }, "two", Color.Blue);
            g.ForceXScale(-1, 6, 1, 0);
            g.ForceIncludeYZero(true);
            Form frm = g.AddToNewWindow();
            g.Refresh();
            // The colors are looked for in pixels copied from the screen, so the window must be
            // shown and uncovered while this runs.
            using (Bitmap bmp = new Bitmap(g.Width, g.Height))
            {
                using (Graphics gr = Graphics.FromImage(bmp))
                    gr.CopyFromScreen(g.PointToScreen(Point.Empty), Point.Empty, g.Size);
                HashSet<int> seen = new HashSet<int>();
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        seen.Add(bmp.GetPixel(x, y).ToArgb());
                Assert.Contains(Color.Red.ToArgb(), seen);
                Assert.Contains(Color.Blue.ToArgb(), seen);
            }

            List<double> xtic, ytic;
            g.GetTicValues(out xtic, out ytic);
            Assert.Equal(new double[] { -1, 0, 1, 2, 3, 4 }, xtic);
            // ForceIncludeYZero starts the y axis at 0, and its top must reach 7, the largest y in
            // the second set.
            Assert.Equal(0, ytic[0]);
            Assert.True(ytic[ytic.Count - 1] >= 7);
            frm.Close();
        });
    }

    [Fact]
    public void LoweringMaxGraphWindowClosesTheOldestWindows()
    {
        Ui.Run(() =>
        {
            List<double> y = new List<double> { 1, 2 };
            Form first = Graph2D.GraphWindow(y).ParentForm;
            Form second = Graph2D.GraphWindow(y, y).ParentForm;
            Form third = Graph2D.GraphWindow(new GraphData("set", Color.Red, y, 1, 3)).ParentForm;
            try
            {
                // Lowering the limit to one disposes the older windows at once and keeps only the
                // newest.
                Graph2D.MaxGraphWindow = 1;
                Assert.True(first.IsDisposed);
                Assert.True(second.IsDisposed);
                Assert.False(third.IsDisposed);
                // With no data, GraphWindow is expected to reuse the window still open.
                Form reused = Graph2D.GraphWindow().ParentForm;
                Assert.Same(third, reused);
            }
            finally
            {
                // Reset so that later tests are not held to one window.
                Graph2D.MaxGraphWindow = 0;
                third.Close();
            }
        });
    }

    [Fact]
    public void DragZoomsAndMenuZoomsOut()
    {
        Ui.Run(() =>
        {
            Graph2D g = ShownGraph();
            double min0, max0, min1, max1;
            XRange(g, out min0, out max0);
            Drag(g);
            XRange(g, out min1, out max1);
            // The drag zooms in, so the new range lies strictly inside the old one.
            Assert.True(min1 > min0 && max1 < max0);

            Item(g, "Zoom Contained Points").PerformClick();
            double min2, max2;
            XRange(g, out min2, out max2);
            Assert.True(min2 >= min1 && max2 <= max1 && max2 - min2 < max1 - min1);

            // Zoom Out undoes one step, back to the range after the drag rather than the original.
            Item(g, "Zoom Out").PerformClick();
            XRange(g, out min2, out max2);
            Assert.Equal(new[] { min1, max1 }, new[] { min2, max2 });

            // Zoom Out Fully returns to the range from before any zoom.
            Item(g, "Zoom Out Fully").PerformClick();
            XRange(g, out min1, out max1);
            Assert.Equal(new[] { min0, max0 }, new[] { min1, max1 });
            g.ParentForm.Close();
        });
    }

    [Fact]
    public void ProhibitUserZoomHidesAndBlocksZoom()
    {
        Ui.Run(() =>
        {
            Graph2D g = ShownGraph();
            // With user zoom prohibited, the same drag must leave the range unchanged, and the
            // menu entry must be hidden.
            g.ProhibitUserZoom = true;
            double min0, max0, min1, max1;
            XRange(g, out min0, out max0);
            Drag(g);
            XRange(g, out min1, out max1);
            Assert.Equal(new[] { min0, max0 }, new[] { min1, max1 });
            Assert.False(Item(g, "Zoom Out Fully").Available);
            g.ParentForm.Close();
        });
    }

    [Fact]
    public void EditSettingsOpensEditorsThatEditReferenceLines()
    {
        Ui.Run(() =>
        {
            Graph2D g = ShownGraph();
            g.AddHorizontalReferenceLine(1.5, "h", ReferenceLine.HorizAlign.left, Color.Red);
            g.AddVerticalReferenceLine(4, Color.Green);
            Item(g, "Edit Settings").PerformClick();
            SettingsEditor settings = Application.OpenForms.OfType<SettingsEditor>().Single();
            Assert.Same(g, settings.Controls.OfType<PropertyGrid>().Single().SelectedObject);
            settings.Controls.OfType<Button>().Single(b => b.Text == "Reference Lines...").PerformClick();
            ReferenceLinesEditor lines = settings.RefLinesEditor;
            Assert.True(lines.Visible);

            Control.ControlCollection rows = lines.Controls.OfType<SmoothScrollPanel>().Single().Controls;
            Assert.Equal(2, rows.Count);
            // Edits go straight into the graph's reference line list, with no apply step.
            rows[0].Controls.OfType<TextBox>().First().Text = "2.5";
            Assert.Equal(2.5, g.m_RefLineList[0].value);
            // The second child of each row holds the direction radio buttons; checking H makes the
            // vertical line horizontal.
            rows[1].Controls[1].Controls.OfType<RadioButton>().Single(r => r.Text == "H").Checked = true;
            Assert.Equal(ReferenceLine.Direction.Horizontal, g.m_RefLineList[1].direction);

            // Opening the settings again disposes the old editor, and the new one takes over the
            // reference lines editor that is already open.
            Item(g, "Edit Settings").PerformClick();
            Assert.True(settings.IsDisposed);
            SettingsEditor second = Application.OpenForms.OfType<SettingsEditor>().Single();
            Assert.Same(lines, second.RefLinesEditor);

            g.HideEditSettingMenuEntry = true;
            Assert.False(Item(g, "Edit Settings").Available);
            second.Close();
            lines.Close();
            g.ParentForm.Close();
        });
    }

    [Fact]
    public void WaitForContinueReturnsOnContinue()
    {
        Ui.Run(() =>
        {
            Graph2D g = ShownGraph();
            Button cont = g.Controls.OfType<Button>().Single();
            // WaitForContinue blocks until Continue is clicked, so the click is queued on a timer
            // that fires while it waits.
            Ui.Soon(() => cont.PerformClick());
            g.WaitForContinue();
            // The Continue button is hidden again once it has been used.
            Assert.False(cont.Visible);
            g.ParentForm.Close();
        });
    }

    [Fact]
    public void AddedContextMenuEntryRunsItsHandler()
    {
        Ui.Run(() =>
        {
            Graph2D g = new Graph2D();
            int clicks = 0;
            g.AddToContextMenu("Export", (s, e) => clicks++);
            Item(g, "Export").PerformClick();
            Assert.Equal(1, clicks);
        });
    }
}
