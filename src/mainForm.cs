/*
 * Main window that routes menu and toolbar actions to its workspace control. The toolbar switches
 * between wire placement and selection, and the Place Part menu arms the workspace with a part
 * factory. File saves or loads the workspace's ComCollection as XML through one shared serializer,
 * using datadum.xml in the current working directory. Resizing the window resizes the workspace
 * with fixed margins.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using SLoS.EComponents;
using SLoS.ComponentContainer;

namespace SLoS
{
    public class mainForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private workspace workspace1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem placePartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem basicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton wire;
        private System.Windows.Forms.ToolStripButton Selector;
        private System.Windows.Forms.ToolStripMenuItem invokeSplitToolStripMenuItem;

        /// <summary>
        /// Save and open both use this single serializer for ComCollection.
        /// </summary>
        XmlSerializer ser = new XmlSerializer(typeof(ComCollection));

        public mainForm()
        {
            InitializeComponent();
            
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void workspace1_Load(object sender, EventArgs e)
        {

        }

        private void mainForm_Load(object sender, EventArgs e)
        {

        }

        private void basicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click passes a new factory; the workspace then previews its footprint under the
            // cursor and places one part on the next left click.
            workspace1.setComp(new SLoS.EComponents.basicComponentFactory());
        }

        private void mainForm_SizeChanged(object sender, EventArgs e)
        {
            // The margins of 30 and 100 pixels leave room for the border, menu and toolbar; the
            // workspace's position is not changed.
            workspace1.Width = this.Width - 30;
            workspace1.Height = this.Height - 100;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Console.WriteLine("File is about to be written");
            ComCollection toExport = workspace1.getComCollection();
            // The relative path writes into the current working directory and replaces any earlier
            // save.
            System.IO.TextWriter fileStream = new StreamWriter("datadum.xml");
            ser.Serialize(fileStream, toExport);
            fileStream.Close();
        }

        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ser == null) { System.Console.WriteLine("Ser is null"); }
            // Without datadum.xml in the current working directory the workspace stays as it is.
            System.IO.TextReader fileStream;
            try { fileStream = new StreamReader("datadum.xml"); }
            catch (FileNotFoundException) { System.Console.WriteLine("datadum.xml not found"); return; }
            if (fileStream == null) {System.Console.WriteLine("R is null"); }
            // With DTD processing prohibited and no resolver set, the reader does not pull in
            // external entities or documents.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            ComCollection fromExport;
            // The finally closes the file even when the XML does not match ComCollection; that
            // exception still propagates, so the workspace keeps its old collection.
            try { fromExport = (ComCollection)ser.Deserialize(XmlReader.Create(fileStream, settings)); }
            finally { fileStream.Close(); }
            // setComCollection swaps the part controls over to the loaded collection, and the
            // repaint redraws its wires.
            workspace1.setComCollection(fromExport);
            workspace1.Refresh();
        }

        private void wire_Click(object sender, EventArgs e)
        {
            // Turning wire mode on also disarms any part factory in the workspace.
            workspace1.placingWire = true;
        }

        private void Selector_Click(object sender, EventArgs e)
        {
            // Leaves both placement modes, so later clicks select wires instead of placing
            // anything.
            workspace1.placingWire = false;
            workspace1.setComp(null);
        }

        private void invokeSplitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            workspace1.getComCollection().fixWiring();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.placePartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.basicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.wire = new System.Windows.Forms.ToolStripButton();
            this.Selector = new System.Windows.Forms.ToolStripButton();
            this.workspace1 = new SLoS.workspace();
            this.invokeSplitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.placePartToolStripMenuItem,
            this.invokeSplitToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(722, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            this.fileToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(111, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // placePartToolStripMenuItem
            // 
            this.placePartToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.basicToolStripMenuItem});
            this.placePartToolStripMenuItem.Name = "placePartToolStripMenuItem";
            this.placePartToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.placePartToolStripMenuItem.Text = "Place Part";
            // 
            // basicToolStripMenuItem
            // 
            this.basicToolStripMenuItem.Name = "basicToolStripMenuItem";
            this.basicToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.basicToolStripMenuItem.Text = "Basic";
            this.basicToolStripMenuItem.Click += new System.EventHandler(this.basicToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wire,
            this.Selector});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(722, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // wire
            // 
            this.wire.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.wire.Image = ((System.Drawing.Image)(resources.GetObject("wire.Image")));
            this.wire.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.wire.Name = "wire";
            this.wire.Size = new System.Drawing.Size(23, 22);
            this.wire.Text = "Place wire";
            this.wire.Click += new System.EventHandler(this.wire_Click);
            // 
            // Selector
            // 
            this.Selector.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Selector.Image = ((System.Drawing.Image)(resources.GetObject("Selector.Image")));
            this.Selector.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Selector.Name = "Selector";
            this.Selector.Size = new System.Drawing.Size(23, 22);
            this.Selector.Text = "Select";
            this.Selector.Click += new System.EventHandler(this.Selector_Click);
            // 
            // workspace1
            // 
            this.workspace1.BackColor = System.Drawing.Color.White;
            this.workspace1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.workspace1.Location = new System.Drawing.Point(12, 52);
            this.workspace1.Name = "workspace1";
            this.workspace1.placingWire = false;
            this.workspace1.Size = new System.Drawing.Size(697, 319);
            this.workspace1.TabIndex = 0;
            // 
            // invokeSplitToolStripMenuItem
            // 
            this.invokeSplitToolStripMenuItem.Name = "invokeSplitToolStripMenuItem";
            this.invokeSplitToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.invokeSplitToolStripMenuItem.Text = "InvokeSplit";
            this.invokeSplitToolStripMenuItem.Click += new System.EventHandler(this.invokeSplitToolStripMenuItem_Click);
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(722, 380);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.workspace1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "mainForm";
            this.Text = "Simple Logic Simulator";
            this.SizeChanged += new System.EventHandler(this.mainForm_SizeChanged);
            this.Load += new System.EventHandler(this.mainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
