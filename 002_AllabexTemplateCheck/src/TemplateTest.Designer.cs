namespace Allabex.TemplateCheck
{
    partial class TemplateTest
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ksCell1 = new Allabex.Cell.CellForm();
            this.TemplateErrorList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.ksCell1);
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.TemplateErrorList);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(511, 291);
            this.splitContainer1.SplitterDistance = 230;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.splitContainer1_KeyPress);
            // 
            // ksCell1
            // 
            this.ksCell1.AllowDrop = true;
            this.ksCell1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ksCell1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ksCell1.IncludeFields = false;
            this.ksCell1.Location = new System.Drawing.Point(0, 0);
            this.ksCell1.Name = "ksCell1";
            this.ksCell1.SaveBreak = false;
            this.ksCell1.SaveDataToServer = false;
            this.ksCell1.ShowSaveReportsToServer = true;
            this.ksCell1.ShowStatusBar = true;
            this.ksCell1.Size = new System.Drawing.Size(511, 230);
            this.ksCell1.TabIndex = 0;
            this.ksCell1.TemplateCheck = true;
            this.ksCell1.TemplateCheckClick += new Allabex.Cell.CellForm.DlgTemplateCheckEvent(this.ksCell1_TemplateCheckClick);
            this.ksCell1.LoadFileEvent += new Allabex.Cell.CellForm.DlgLoadFileEvent(this.ksCell1_LoadFileEvent);
            this.ksCell1.CloseFileEvent += new Allabex.Cell.CellForm.DlgCloseFileEvent(this.ksCell1_CloseFileEvent);
            this.ksCell1.DragDrop += new System.Windows.Forms.DragEventHandler(this.ksCell1_DragDrop);
            this.ksCell1.DragEnter += new System.Windows.Forms.DragEventHandler(this.ksCell1_DragEnter);
            // 
            // TemplateErrorList
            // 
            this.TemplateErrorList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.TemplateErrorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TemplateErrorList.FullRowSelect = true;
            this.TemplateErrorList.Location = new System.Drawing.Point(0, 0);
            this.TemplateErrorList.MultiSelect = false;
            this.TemplateErrorList.Name = "TemplateErrorList";
            this.TemplateErrorList.Size = new System.Drawing.Size(511, 57);
            this.TemplateErrorList.TabIndex = 0;
            this.TemplateErrorList.UseCompatibleStateImageBehavior = false;
            this.TemplateErrorList.View = System.Windows.Forms.View.Details;
            this.TemplateErrorList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TemplateErrorList_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "№";
            this.columnHeader1.Width = 35;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Лист";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Ячейка";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Ошибка";
            this.columnHeader4.Width = 400;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 291);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(511, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
            // 
            // TemplateTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "TemplateTest";
            this.Size = new System.Drawing.Size(511, 313);
            this.Load += new System.EventHandler(this.TemplateTest_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TemplateTest_Paint);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TemplateTest_KeyPress);
            this.Resize += new System.EventHandler(this.TemplateTest_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView TemplateErrorList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private Allabex.Cell.CellForm ksCell1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
    }
}
