/*
 * Models a wire between two grid points, with a logic state that picks its drawing color. The
 * Point2 setter keeps p1 and copies only the dominant axis of the new value, so every wire is
 * horizontal or vertical and Point1 must be set before Point2. Point tests tell endpoints apart
 * from interior points, and splitWire cuts one wire into two at an interior point. The
 * comCollection link is left out of XML.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace SLoS.EComponents
{
    // This class represents a wire. A wire has two endpoints.

    

    public class wire
    {
        private primitivePoint p1;
        private primitivePoint p2;
        private logicStates logLevel = EComponents.logicStates.HIZ;
        private SLoS.ComponentContainer.ComCollection cc = null;
        

        public wire() { p1 = null; p2 = null; }
        public wire(primitivePoint p) { p1 = p; p2 = null; }
        public wire(primitivePoint np1, primitivePoint np2) { p1 = np1; p2 = np2; }

        [XmlElement("point1")]
        public primitivePoint Point1 { 
            get { return p1; }
            set { p1 = value; }
        }

        [XmlElement("point2")]
        public primitivePoint Point2 { 
            get { return p2; }
            set { 
                // Just exactly which point is the bond between endpoint 2 and point 1
                int dx = Math.Abs(value.X - p1.X);
                int dy = Math.Abs(value.Y - p1.Y);

                if (dy > dx) { p2 = new primitivePoint(p1.X, value.Y); }
                else { p2 = new primitivePoint(value.X, p1.Y); }
            }     
        }
        public EComponents.logicStates logicState {
            get { return logLevel; }
            set { logLevel = value; }
        }

        [XmlIgnore]
        public SLoS.ComponentContainer.ComCollection comCollection {
            get { return cc; }
            set { cc = value; }
        }

        public bool isEndPoint(primitivePoint p) {
            // A wire still missing either point has no endpoints.
            if (p1 == null || p2 == null) { return false; }
            if (p1.Equals(p) || p2.Equals(p)) { return true; }
            return false;
        }

        public primitivePoint otherEndpoint(primitivePoint p) {
            // Any point throws when the wire lacks p1 or p2.
            if (!isEndPoint(p)) { throw new System.Exception("A specified point is neither endpoint"); }
            if (p1.Equals(p)) { return p2; }
            return p1;
        }

        public bool isHorizontal() {
            // Only p2 is checked; a wire whose ends coincide counts as horizontal.
            if (p2 == null) { throw new System.Exception("Specified wire is undefined!"); }
            if (p1.Y == p2.Y) { return true; }
            return false;
        }

        public bool isOnWire(primitivePoint p) {
            // The strict comparisons exclude endpoints: for (9,9)-(27,9), (18,9) is on the wire
            // while (9,9) and (27,9) are not.
            if (!isHorizontal()) {
                if (Point1.Y > Point2.Y) { if (p.Y > Point2.Y && p.Y < Point1.Y && p.X == p1.X) { return true; } }
                else { if (p.Y<Point2.Y && p.Y > Point1.Y && p.X == p1.X) { return true; }}
            } else {
                if (Point1.X > Point2.X) {  if (p.X > Point2.X && p.X < Point1.X && p.Y == p1.Y) { return true; } }
                else { if (p.X < Point2.X && p.X > Point1.X && p.Y == p1.Y) { return true; } }
            }
            return false;
        }

        public wire splitWire(primitivePoint about) {

            // Splitting at an endpoint returns null instead of a new wire, so callers must check
            // for null.
            if(Point1.Equals(about) || Point2.Equals(about)) {return null;}
            if(!isOnWire(about)) { throw new Exception("Cannot split about this point");}
            
            primitivePoint backup = Point2;
            // The Point2 setter realigns about against Point1, and because about lies on the wire
            // it stays unchanged; this wire becomes Point1 to about and the returned wire covers
            // about to the old Point2.
            Point2 = about;

            return new wire(about, backup);
        }

        public void render(System.Drawing.Graphics g) {
            // A wire without a second point draws nothing.
            if (Point2 == null) { return; }
            System.Drawing.Color c;
            // Pink is the fallback for any state not listed, such as the PINK state used while a
            // wire is dragged.
            c = System.Drawing.Color.Pink;

            if (logLevel == logicStates.HIGH) { c = System.Drawing.Color.Black; }
            else if (logLevel == logicStates.LOW) { c = System.Drawing.Color.Green; }
            else if (logLevel == logicStates.HIZ) { c = System.Drawing.Color.Blue; }
            else if (logLevel == logicStates.DRAW) { c = System.Drawing.Color.DarkGray; }
            
            
            using (System.Drawing.Pen pen = new System.Drawing.Pen(c, 3)) { g.DrawLine(pen, Point1.X, Point1.Y, Point2.X, Point2.Y); }
            // Each endpoint gets a black 7-pixel dot, roughly centered on it.
            g.FillEllipse(System.Drawing.Brushes.Black, Point1.X - 4, Point1.Y - 4, 7, 7);
            g.FillEllipse(System.Drawing.Brushes.Black, Point2.X - 4, Point2.Y - 4, 7, 7);
        }
    }
}
