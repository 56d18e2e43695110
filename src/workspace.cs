/*
 * A drawing surface that holds the current ComCollection and turns mouse input into parts and
 * wires on a 9-pixel grid. Three pieces of state steer the mouse handlers: pComp, an armed part
 * factory whose footprint follows the cursor; wirePlacing with tempWire, a wire being dragged; and
 * selectedWire, picked by a click and removed with Delete. Parts are child controls that must stay
 * in step with the collection, while wires are only drawn in Paint from the collection. Changes
 * end in Refresh, which repaints the grid, the footprint preview, every wire and the wire in
 * progress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SLoS.EComponents;

namespace SLoS {
    public class workspace : System.Windows.Forms.UserControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Last cursor position, updated only while a part is armed; Paint centers the footprint
        /// preview on it.
        /// </summary>
        private int cx;
        private int cy;
        private bool wirePlacing; /* is the user placing a wire? */
        /// <summary>
        /// The wire being dragged between mouse down and mouse up, and null at any other time.
        /// </summary>
        private wire tempWire;

        private SLoS.EComponents.IComponentFactory pComp = null;
        private SLoS.ComponentContainer.ComCollection coll = null;

        private wire selectedWire = null;
        

        public workspace() {
            InitializeComponent();
            coll = new SLoS.ComponentContainer.ComCollection();

        }

        public bool placingWire {
            get { return wirePlacing; }
            set { 
                wirePlacing = value;
                // Wire mode and part placement exclude each other; turning wire mode off leaves
                // pComp as it is.
                if (value == true) { pComp = null; }
            }
        }

        public void setComp(SLoS.EComponents.IComponentFactory nc) {
            this.pComp = nc;
        }

        public void setComCollection(SLoS.ComponentContainer.ComCollection ncc) {
            // The old parts' controls are removed before the swap so they do not stay on screen;
            // each part must be a Control, or the cast throws.
            foreach (SLoS.EComponents.EComponent thing in this.coll.getParts()) {
                this.Controls.Remove((Control)thing);
            }

            this.coll = ncc;

            foreach (SLoS.EComponents.EComponent thing in this.coll.getParts()) {
                this.Controls.Add((Control)thing);
            }
        }
        public SLoS.ComponentContainer.ComCollection getComCollection() {return coll; }

        public static int getNearestGridValue(int val) {
            // An integer divided by 9 is never exactly halfway between two whole numbers, so ties
            // cannot arise: 13 gives 9, 14 gives 18 and -5 gives -9.
            return (int)(Math.Round(val / 9.0d) * 9.0d);
        }

        private void workspace_Load(object sender, EventArgs e)
        {

        }

        private void workspace_Paint(object sender, PaintEventArgs e)
        {

            // Grid lines every 9 pixels line up with the values getNearestGridValue produces.
            for (int i = 0; i < this.Width; i += 9) {
                e.Graphics.DrawLine(System.Drawing.Pens.LightGray, i, 0, i, this.Height);
            }

            for (int i = 0; i < this.Height; i += 9) {
                e.Graphics.DrawLine(System.Drawing.Pens.LightGray, 0, i, this.Width, i);
            }
            
            
            if (pComp!=null) {
                // The preview is centered on the raw cursor and is not snapped, unlike the part
                // that is finally placed.
                int sx = cx - pComp.comWidth() / 2;
                int sy = cy - pComp.comHeight() / 2;
                using (Pen pen = new Pen(Brushes.Blue, 2)) { e.Graphics.DrawRectangle(pen, sx, sy, pComp.comWidth(), pComp.comHeight()); }
            }

            coll.renderAllWires(e.Graphics);

            if (tempWire!=null) {
                tempWire.render(e.Graphics);
            }

        }

        private void workspace_MouseMove(object sender, MouseEventArgs e)
        {
            
            if (pComp == null) { } 
            else
            {
                cx = e.X;
                cy = e.Y;
                Refresh();
            }

            if (tempWire == null) { }
            else { 
                // The Point2 setter snaps the cursor and keeps the dragged wire straight along its
                // dominant axis.
                tempWire.Point2 = new primitivePoint(e.X, e.Y);
                Refresh();
            }
        }

        private void workspace_MouseDown(object sender, MouseEventArgs e)
        {
            
            // A left click with an armed part places the part; otherwise a left click in wire mode
            // starts a zero-length wire at the snapped point. Other buttons do nothing.
            if (pComp==null || e.Button != MouseButtons.Left) {
                if (!wirePlacing || e.Button!=MouseButtons.Left) { }
                else
                {

                    tempWire = new wire(new primitivePoint(e.X, e.Y), new primitivePoint(e.X, e.Y));
                    // PINK marks the wire as in progress, and render shows it in the pink fallback
                    // color.
                    tempWire.logicState = EComponents.logicStates.PINK;
                }
            }
            else {
                SLoS.EComponents.EComponent resp = pComp.createInstance();
                // The top-left corner is the click point minus half the footprint, then snapped: a
                // click at (100,60) with an 81 by 42 footprint gives (60,39), which snaps to
                // (63,36).
                int sx = e.X - pComp.comWidth() / 2;
                int sy = e.Y - pComp.comHeight() /2;
                sx = getNearestGridValue(sx);
                sy = getNearestGridValue(sy);
                
                // The part goes both into Controls and into the collection, so a later
                // setComCollection can remove its control again.
                Controls.Add((Control)resp);
                coll.add(resp);
                resp.setY(sy);
                resp.setX(sx);
                

                // Each arming places one part only.
                pComp = null;
                Refresh();
            }

        }

        private void workspace_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void workspace_MouseUp(object sender, MouseEventArgs e)
        {
            
            if (tempWire!=null) {

                // A wire whose ends coincide, as after a click without a drag, is dropped; any
                // other wire is stored as HIGH.
                if (tempWire.Point1.Equals(tempWire.Point2)) { }
                else {
                    tempWire.logicState = EComponents.logicStates.HIGH;                
                    coll.add(tempWire);
                }
                tempWire = null;
                Refresh();
            }
            else {
                // Without a drag, mouse up selects a wire: the snapped click point is tested
                // against each wire's interior, the last match wins, and a miss clears the
                // selection. Clicking an endpoint never selects, because isOnWire leaves endpoints
                // out.
                selectedWire = null;
                System.Console.WriteLine("Wire testing");
                primitivePoint p = new primitivePoint(e.X, e.Y);
                System.Collections.IEnumerator enumer =  coll.getWireEnumerator();
                while (enumer.MoveNext()) {
                    wire nw = (wire)enumer.Current;
                    if (nw.isOnWire(p)) {
                        selectedWire = nw;
                        System.Console.WriteLine("Wire selected");
                    }
                }
            }
        }

        /// <summary>
        /// While a wire is selected, Delete goes to workspace_KeyUp even when a part has the focus.
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // 0x100 and 0x101 are the Win32 WM_KEYDOWN and WM_KEYUP messages; both are swallowed
            // so the focused part never sees Delete, and only the key-up triggers the removal.
            if (selectedWire != null && (Keys)(int)m.WParam == Keys.Delete && (m.Msg == 0x100 || m.Msg == 0x101))
            {
                if (m.Msg == 0x101) { workspace_KeyUp(this, new KeyEventArgs(Keys.Delete)); }
                return true;
            }
            return base.ProcessKeyPreview(ref m);
        }

        private void workspace_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete) {
                if (selectedWire != null) {
                    // Removal goes to the collection's notifyPartRemove, and the selection is
                    // cleared before the repaint.
                    coll.notifyPartRemove(selectedWire);
                    selectedWire = null;
                    Refresh();
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // workspace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.Name = "workspace";
            this.Size = new System.Drawing.Size(661, 352);
            this.Load += new System.EventHandler(this.workspace_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.workspace_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.workspace_MouseMove);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.workspace_KeyUp);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.workspace_KeyPress);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.workspace_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.workspace_MouseUp);
            this.ResumeLayout(false);

        }
    }
}
