/*
 * Holds a circuit's parts and wires in two untyped lists. Each item added gets a back-reference to
 * this collection, so it can later call notifyPartRemove to take itself out. The wires and chips
 * properties are array views for XML serialization under the root "data": reading them builds new
 * arrays, and setting them adds each element to what is already there. fixWiring splits wires
 * wherever another wire's endpoint lies on them, rescanning after each split.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SLoS.EComponents;
using System.Collections;
using System.Xml.Serialization;
using System.Drawing;

namespace SLoS.ComponentContainer
{
    [XmlRoot("data")]
    public class ComCollection
    {
        private ArrayList partList=null;
        private ArrayList wireList = null;
        public ComCollection()
        {
            partList = new ArrayList();
            wireList= new ArrayList();
        }
        /// <summary>
        /// Removes the first entry equal to p; an unknown part is only logged and leaves the list
        /// unchanged.
        /// </summary>
        public void notifyPartRemove(EComponent p)
        {
            if (partList.Contains(p))
            {
                partList.Remove(p);
            }
            else
            {
                Console.WriteLine("Error: Commponent "+p+" is not in comCollection");
            }
        }
        public void notifyPartRemove(wire p)
        {
            if (wireList.Contains(p))
            {
                wireList.Remove(p);
            }
            else
            {
                Console.WriteLine("Error: Wire " + p + " is not in comCollection");
            }
        }
        /// <summary>
        /// The back-reference is set before the part is stored; duplicates are not checked, so
        /// adding the same part twice lists it twice.
        /// </summary>
        public void add(EComponent p)
        {
            p.setComCollection(this);
            partList.Add(p);
        }
        public void add(wire w)
        {
            w.comCollection = this;
            wireList.Add(w);
        }
        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public IEnumerable getParts()
        {
            return partList;
        }
        public IEnumerator getWireEnumerator()
        {
            return wireList.GetEnumerator();
        }
        /// <summary>
        /// The getter copies into a fresh array on each call, so a caller can loop over it while
        /// add grows the list, as fixWiring does; the setter appends and never clears.
        /// </summary>
        public wire[] wires
        {
            get { object[] o = wireList.ToArray(); wire[] n = new wire[o.Length]; for (int i = 0; i < o.Length; i++) n[i] = (wire)o[i]; return n; }
            set { if (value != null) for (int i = 0; i < value.Length; i++) this.add(value[i]); }
        }
        public void renderAllWires(Graphics g)
        {
            IEnumerator n = wireList.GetEnumerator();
            while (n.MoveNext())
            {
                wire w = (wire)n.Current;
                w.render(g);
            }
        }
        public primitiveItem[] chips
        {
            get { object[] o = partList.ToArray(); primitiveItem[] n = new primitiveItem[o.Length]; for (int i = 0; i < o.Length; i++) n[i] = ((EComponent)o[i]).getPrimitiveItem(); return n; }
            // Each record is turned back into a component through Program.cLib and then registered
            // through add.
            set { if (value != null) foreach (primitiveItem p in value) { EComponent o = Program.cLib.createComFromPrimitive(p);this.add(o); } }
        }
        /// <summary>
        /// A split sets occured, which ends both for loops; the while loop then takes a new
        /// snapshot that includes the added wire, and stops only after a full pass finds no
        /// endpoint of any wire on another wire. Both endpoint checks can fire in one inner step,
        /// because occured is tested only in the loop conditions.
        /// </summary>
        public void fixWiring() {
            bool occured = true;
            while (occured)
            {
                occured = false;
                wire[] w = wires;
                for (int i = 0; i < w.Length && !occured; i++)
                {
                    wire c = w[i];
                    for (int j = 0; j < w.Length && !occured; j++)
                    {
                        if (i != j)
                        {                            
                            if (w[j].isOnWire(c.Point1))//handle splitting
                            {
                                add(w[j].splitWire(c.Point1));
                                occured = true;
                                Console.WriteLine("Split occured");
                            }
                            if (w[j].isOnWire(c.Point2))//handle splitting
                            {
                                add(w[j].splitWire(c.Point2));
                                occured = true;
                                Console.WriteLine("Split occured");
                            }
                        }
                    }
        }
            }
        }
    }
}
