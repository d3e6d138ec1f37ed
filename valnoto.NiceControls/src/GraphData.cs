/*
 * Holds one serializable data series with its drawing style and running bounds per axis. Values
 * come in through Append, which checks the dimension field and hands off to AppendX and AppendY;
 * these create the lists on first use and widen the min and max fields one value at a time, so the
 * bounds are never rescanned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace valnoto.NiceControls
{
    //
    // An instance of this class represents data description for a 1D or 2D graph
    // that is serializable
    //
    [Serializable]
    public class GraphData
    {
        public string name;
        public System.Drawing.Color color;

        public int linestyle;
        public int markerstyle;
        public int markersize;

        // Number of dimensions
        public int dimension;

        /// <summary>
        /// The two-value Append fills Datx and Daty in step, so equal indices form one (x, y)
        /// point; no method here touches Datz or the z bounds.
        /// </summary>
        public List<double> Datx;
        public List<double> Daty;
        public List<double> Datz;

        public double minx;
        public double maxx;
        public double miny;
        public double maxy;
        public double minz;
        public double maxz;

        static System.Drawing.Color[] StdColor;

        static GraphData()
        {
            StdColor = new System.Drawing.Color[10];
            StdColor[0] = System.Drawing.Color.Black;
            StdColor[1] = Color.Brown;
            StdColor[2] = Color.Red;
            StdColor[3] = Color.Orange;
            StdColor[4] = Color.Yellow;
            StdColor[5] = Color.Green;
            StdColor[6] = Color.Blue;
            StdColor[7] = Color.Violet;
            StdColor[8] = Color.Gray;
            StdColor[9] = Color.White;
        }

        /// <summary>
        /// This constructor leaves dimension at 0 and the lists null, so both Append overloads
        /// throw until dimension is assigned.
        /// </summary>
        public GraphData()
        {
            linestyle = 1;
            markerstyle = 1;
            markersize = 3;
            color = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Daty keeps the caller's list itself, so later appends also grow that list; Min and Max
        /// throw on an empty list.
        /// </summary>
        public GraphData(string name, Color color, List<double> list, int markerstyle, int markersize)
        {
            this.name = name;
            this.color = color;
            this.markerstyle = markerstyle;
            this.markersize = markersize;
            dimension = 1;

            this.Daty = list;
            miny = Daty.Min();
            maxy = Daty.Max();
        }


        // Updates the data and the graph parameters when a single value
        // is added to a 1D data set.
        public void Append(double y)
        {
            if (dimension != 1) 
                throw new Exception("Can not add a single value to a " + dimension + "-D data set.");
            AppendY (y);
        }

        // Updates the data and the graph parameters when an (x,y) value
        // is added to a 2D data set.
        public void Append(double x, double y)
        {
            if (dimension != 2) 
                throw new Exception("Can not add (x,y) value to a " + dimension + "-D data set.");

            AppendX(x);
            AppendY(y);
        }

        /// <summary>
        /// Picks from the ten-color palette by remainder, e.g. n = 12 gives StdColor[2], red.
        /// </summary>
        public void SetColorN(int n)
        {
            color = StdColor[n % 10];
        }

        private void AppendX(double x)
        {
            if (Datx == null) Datx = new List<double>();

            Datx.Add(x);

            // The first value sets both bounds, so the starting zero of the fields never counts as
            // data; e.g. appending 5 then 3 gives minx 3 and maxx 5.
            if (Datx.Count == 1)
            {
                // Otherwise let it ride
                minx = x;
                maxx = x;
            }
            else
            {
                if (x < minx) minx = x;
                if (x > maxx) maxx = x;
            }
        }

        private void AppendY(double y)
        {
            if (Daty == null) Daty = new List<double>();

            Daty.Add(y);

            if (Daty.Count == 1)
            {
                // Otherwise let it ride
                miny = y;
                maxy = y;
            }
            else
            {
                if (y < miny) miny = y;
                if (y > maxy) maxy = y;
            }
        }
    }
}
