/*
 * Runs the TideGraph program on small data files. Each test writes a temporary file, opens a
 * StartupForm on it, and reads the plot back from Worker.TheGraph. Tide and current headers give
 * different titles, axis labels and reference-line spacing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using TideGraph;
using valnoto.NiceControls;
using Xunit;

public class TideGraphTests
{
    static StartupForm Open(string header, string units, string samples)
    {
        string path = Path.GetTempFileName();
        // Layout: a header with the kind and the place, a description, three blank lines, the x
        // axis label, two blank lines, the units, then the samples separated by slashes.
        File.WriteAllText(path, header + "\nA short description\n\n\n\nHour of the day\n\n\n" + units + "\n" + samples + "\n");
        StartupForm form = new StartupForm(path);
        // Showing the form raises Load, which builds the graph and sizes it to the window.
        form.Show();
        return form;
    }

    static List<double> Lines(Graph2D g, ReferenceLine.Direction d)
    {
        return g.m_RefLineList.Where(l => l.direction == d).Select(l => l.value).ToList();
    }

    static void AssertLinesFillTicRange(Graph2D g, double step)
    {
        List<double> xtic, ytic;
        g.GetTicValues(out xtic, out ytic);
        List<double> expected = new List<double>();
        // Expects a horizontal line at every multiple of step within the y tic range except 0, and
        // vertical lines at hours 1 to 22. For example, tics 0 to 2 with step 0.5 give 0.5, 1, 1.5
        // and 2.
        for (double v = Math.Ceiling(ytic[0] / step) * step; v <= ytic[ytic.Count - 1]; v += step)
            if (v != 0) expected.Add(v);
        Assert.Equal(expected, Lines(g, ReferenceLine.Direction.Horizontal));
        Assert.Equal(Enumerable.Range(1, 22).Select(k => (double)k), Lines(g, ReferenceLine.Direction.Vertical));
    }

    [Fact]
    public void TideFileGivesTidePlot()
    {
        Ui.Run(() =>
        {
            StartupForm form = Open("Tides - Some Harbor", "Mtr", "0.4/0.9/1.5/1.7/1.2/0.6/0.3/0.5/");
            Graph2D g = Worker.TheGraph;
            Assert.Same(form, g.Parent);
            Assert.Equal("Tide Plot, 24 Hours", form.Text);
            Assert.Equal(3, g.AllData.Count);
            Assert.Equal(new[] { 0.4, 0.9, 1.5, 1.7, 1.2, 0.6, 0.3, 0.5 }, g.AllData[0].Daty);
            // 8 samples leave 7 gaps of 20 points, plus the final point, for 141 in all. Index 60
            // is the fourth sample, 1.7, so the curve passes through the samples.
            Assert.Equal(20 * 7 + 1, g.AllData[1].Datx.Count);
            Assert.Equal(1.7, g.AllData[1].Daty[60], 9);
            // The title is the place after the header's dash, followed by the description.
            Assert.Equal("Some Harbor:   A short description", g.Title);
            Assert.Equal("Hour of the day", g.XAxisLabel);
            Assert.Equal("Height of Tide (Mtr)", g.YAxisLabel);
            AssertLinesFillTicRange(g, 0.5);
            form.Close();
        });
    }

    [Fact]
    public void OtherFileGivesCurrentPlot()
    {
        Ui.Run(() =>
        {
            StartupForm form = Open("Current - Some Channel", "Kts", "-2.2/-1/0.5/2.6/1.1/-0.4/");
            Graph2D g = Worker.TheGraph;
            Assert.Equal("Current Plot, 24 Hours", form.Text);
            Assert.Equal("Some Channel:   A short description", g.Title);
            Assert.Equal("Speed of Current (Kts)", g.YAxisLabel);
            AssertLinesFillTicRange(g, 1);
            form.Close();
        });
    }

    [Fact]
    public void GraphFillsTheResizedWindow()
    {
        Ui.Run(() =>
        {
            StartupForm form = Open("Tides - Some Harbor", "Mtr", "0.4/0.9/1.5/");
            form.ClientSize = new Size(640, 420);
            Assert.Equal(form.ClientRectangle, Worker.TheGraph.Bounds);
            form.Close();
        });
    }
}
