namespace pdfebookcutter
{
    partial class PdfShowPage
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.moveFirstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveLastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.springToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.autoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveFirstToolStripMenuItem,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.moveLastToolStripMenuItem,
            this.toolStripSeparator1,
            this.removeToolStripMenuItem,
            this.springToolStripMenuItem,
            this.toolStripSeparator2,
            this.removeAllToolStripMenuItem,
            this.autoToolStripMenuItem});
            this.contextMenuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(216, 214);
            // 
            // moveFirstToolStripMenuItem
            // 
            this.moveFirstToolStripMenuItem.Image = global::pdfebookcutter.Properties.Resources._112_UpArrowShort_Blue_16x16_72;
            this.moveFirstToolStripMenuItem.Name = "moveFirstToolStripMenuItem";
            this.moveFirstToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.moveFirstToolStripMenuItem.Text = "Move First";
            this.moveFirstToolStripMenuItem.Click += new System.EventHandler(this.moveFirstToolStripMenuItem_Click);
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Image = global::pdfebookcutter.Properties.Resources._112_UpArrowLong_Blue_16x16_72;
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.moveUpToolStripMenuItem.Text = "Move Up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.moveUpToolStripMenuItem_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Image = global::pdfebookcutter.Properties.Resources._112_DownArrowLong_Blue_16x16_72;
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.moveDownToolStripMenuItem.Text = "Move Down";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.moveDownToolStripMenuItem_Click);
            // 
            // moveLastToolStripMenuItem
            // 
            this.moveLastToolStripMenuItem.Image = global::pdfebookcutter.Properties.Resources._112_DownArrowShort_Blue_16x16_72;
            this.moveLastToolStripMenuItem.Name = "moveLastToolStripMenuItem";
            this.moveLastToolStripMenuItem.ShortcutKeyDisplayString = "Control + Click";
            this.moveLastToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.moveLastToolStripMenuItem.Text = "Move Last";
            this.moveLastToolStripMenuItem.Click += new System.EventHandler(this.moveLastToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Image = global::pdfebookcutter.Properties.Resources._1385_Disable_16x16_72;
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.ShortcutKeyDisplayString = "Del";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // springToolStripMenuItem
            // 
            this.springToolStripMenuItem.Image = global::pdfebookcutter.Properties.Resources.XSDSchema_NameSpaceIcon;
            this.springToolStripMenuItem.Name = "springToolStripMenuItem";
            this.springToolStripMenuItem.ShortcutKeyDisplayString = "Shift + Click";
            this.springToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.springToolStripMenuItem.Text = "Spring";
            this.springToolStripMenuItem.Click += new System.EventHandler(this.springToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
            // 
            // removeAllToolStripMenuItem
            // 
            this.removeAllToolStripMenuItem.Name = "removeAllToolStripMenuItem";
            this.removeAllToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.removeAllToolStripMenuItem.Text = "Remove All";
            this.removeAllToolStripMenuItem.Click += new System.EventHandler(this.removeAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(212, 6);
            // 
            // autoToolStripMenuItem
            // 
            this.autoToolStripMenuItem.Name = "autoToolStripMenuItem";
            this.autoToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.autoToolStripMenuItem.Text = "Auto";
            this.autoToolStripMenuItem.Click += new System.EventHandler(this.autoToolStripMenuItem_Click);
            // 
            // PdfShowPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.Name = "PdfShowPage";
            this.Size = new System.Drawing.Size(507, 659);
            this.Load += new System.EventHandler(this.PdfShowPage_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PdfShowPage_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PdfShowPage_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PdfShowPage_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PdfShowPage_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PdfShowPage_MouseUp);
            this.Resize += new System.EventHandler(this.PdfShowPage_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveFirstToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveLastToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem springToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem removeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem autoToolStripMenuItem;
    }
}
