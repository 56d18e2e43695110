/*
 * Parses a line segment from a space-separated string and draws it in black at the parsed
 * thickness.
 */
using System;
using System.Drawing;

namespace SLoS.Drawing
{
    class line : drawable
    {
        private int x1;
        private int y1;
        private int x2;
        private int y2;
        private int th;


        public line(string val)
        {
            char[] splitter = { ' ' };
            string[] vRes = val.Split(splitter, 100);

            // Token 0 is skipped, so the string needs a leading token followed by x1 y1 x2 y2
            // thickness; fewer tokens or non-integers throw.
            x1 = int.Parse(vRes[1]);
            y1 = int.Parse(vRes[2]);
            x2 = int.Parse(vRes[3]);
            y2 = int.Parse(vRes[4]);
            th = int.Parse(vRes[5]);
        }

        public void draw(Graphics g)
        {
            using (Pen pen = new Pen(Brushes.Black, th)) { g.DrawLine(pen, x1, y1, x2, y2); }
        }
    }
}
