/*
 * Holds an X-Y point that is always snapped to the 9-pixel grid through
 * workspace.getNearestGridValue, and serializes to XML as x and y elements.
 */
using System;
using System.Xml.Serialization;

namespace SLoS.EComponents
{
    // This class is a X-Y pair, which stores a point in space on the workspace
    public class primitivePoint
    {
        private int x;
        private int y;
        
        public primitivePoint() {
            x = 0;
            y = 0;
        }
        public primitivePoint(int newx, int newy) {
            // Goes through the setters, so the value is snapped again; snapping is idempotent, so
            // 13 still ends as 9.
            X = SLoS.workspace.getNearestGridValue(newx);
            Y = SLoS.workspace.getNearestGridValue(newy);
        }
        

        [XmlElement("x")]
        public int X { 
            get { return x; }
            set { x = SLoS.workspace.getNearestGridValue(value); }
        }

        [XmlElement("y")]
        public int Y {
            get {return y; }
            set { y = SLoS.workspace.getNearestGridValue(value); }
        }

        /// <summary>
        /// Points are equal when both snapped coordinates match; a null argument or a non-point
        /// object makes the cast or field access throw, which is caught and yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            try {
                primitivePoint pOther = (primitivePoint)obj;
                if (pOther.x == x && pOther.y == y) { return true; }
            }
            catch (Exception) { }

            return false;            
        }
    }
}
