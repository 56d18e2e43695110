/*
 * A WinForms control that acts as a circuit part. It paints its drawable shapes and can be dragged
 * with the left button. On release it snaps to the workspace grid, and when Delete is released it
 * takes itself out of its ComCollection. MouseDown stores the press point that MouseMove uses as
 * the drag anchor, so dragging relies on a prior press. comCol is set only through
 * setComCollection, which ComCollection.add calls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using SLoS.EComponents;
using SLoS;
using SLoS.Drawing;
namespace SLoS
{
    public class basicComponent : UserControl,EComponent
    {
        private int mdx;
        private int mdy;
        private drawable[] comps;
        private ComponentContainer.ComCollection comCol;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(basicComponent));
            this.SuspendLayout();
            // 
            // basicComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.DoubleBuffered = true;
            this.Name = "basicComponent";
            this.Size = new System.Drawing.Size(81, 45);
            this.Load += new System.EventHandler(this.basicComponent_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.basicComponent_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.basicComponent_MouseMove);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.basicComponent_KeyUp);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.basicComponent_KeyPress);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.basicComponent_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.basicComponent_MouseUp);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components = null;
        public basicComponent() 
        {
            this.InitializeComponent();
        }
        public basicComponent(string file) 
        {
            // Only slot 0 is filled; Paint skips null entries.
            comps = new drawable[2];
            this.comps[0] = new line("line 2 2 20 40 3");
            this.InitializeComponent();
        }

        private void basicComponent_Load(object sender, EventArgs e)
        {
            
        }
        private void basicComponent_Paint(object sender, PaintEventArgs e)
        {
            foreach (drawable d in comps)
            {
                if (d != null) { d.draw(e.Graphics); }
            }
        }

        /// <summary>
        /// Every press records a drag anchor; presses within 5 pixels of the left and right edges
        /// also hand focus back to the parent.
        /// </summary>
        private void basicComponent_MouseDown(object sender, MouseEventArgs e)
        {
            mdx = e.X;
            mdy = e.Y;
            if (((e.X>=5)&&(e.X<=this.Width-5))) { }
            else
            {
                Parent.Select();
            }
        }

        /// <summary>
        /// Example: press at (10,8), then the pointer moves to (14,8) in control coordinates, so
        /// Left grows by 4. The control moves with the pointer, which brings it back to (10,8)
        /// relative to the control, so the anchor stays valid.
        /// </summary>
        private void basicComponent_MouseMove(object sender, MouseEventArgs e)
        {
            if(e.Button==MouseButtons.Left)
            {
                Left += e.X - mdx;
                Top +=e.Y-mdy;
            }
        }


        /// <summary>
        /// Both coordinates are rounded through workspace.getNearestGridValue so dropped parts line
        /// up on the grid.
        /// </summary>
        private void basicComponent_MouseUp(object sender, MouseEventArgs e)
        {
            Left = workspace.getNearestGridValue(Left);
            Top = workspace.getNearestGridValue(Top);
        }

        private void basicComponent_KeyPress(object sender, KeyPressEventArgs e)
        {
            Console.Write("KEY: ");
            Console.WriteLine((int)e.KeyChar);
        }

        /// <summary>
        /// Unregisters from the collection before disposing, which requires setComCollection to
        /// have been called first.
        /// </summary>
        private void basicComponent_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                comCol.notifyPartRemove(this);
                base.Dispose();
            }
        } 
        public int getX()
        {
            return Left;
        }
        public int getY()
        {
            return Top;
        }
        public string getCName()
        {
            return "Basic Component";
        }
        public void setComCollection(ComponentContainer.ComCollection cc)
        {
            comCol = cc;
        }

        public void setX(int x)
        {
            Left = x;
        }

        public void setY(int y)
        {
            Top = y;
        }

        /// <summary>
        /// This is the snapshot that ComCollection.chips serializes: position and display name
        /// only.
        /// </summary>
        public primitiveItem getPrimitiveItem()
        {
            return new primitiveItem(Left,Top,getCName());
        }
    }
}
