using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using MediaInfoWrapperTest;

namespace xAnime
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private GroupBox groupBox1;
        private ComboBox cboGProfil;
        private Label label1;
        private ComboBox cboGContainer;
        private Label label2;
        private GroupBox groupBox2;
        private ComboBox cboVQuality;
        private Label label3;
        private TextBox txtVBitrate;
        private Label label4;
        private GroupBox groupBox3;
        private ComboBox cboABitrate;
        private Label label6;
        private GroupBox groupBox4;
        private GroupBox groupBox6;
        private ComboBox cboFField;
        private GroupBox groupBox7;
        private ComboBox cboFResize;
        private ListView listView1;
        private ImageList imageList1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripMenuItem emptyToolStripMenuItem;
        private TabPage tabPage4;
        private GroupBox groupBox5;
        private ComboBox comboBoxLanguage;
        private Button buttonStart;
        private ToolStripContainer toolStripContainer1;
        private ComboBox cboAEncoder;
        private Label label5;
        private Button buttonStop;
        private ContextMenuStrip contextMenuStrip2;
        private StatusStrip statusStrip2;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private StatusStrip statusStrip1;
        private ToolStripProgressBar toolStripProgressBar1;
        private Button buttonOutputFolder;
        private ListBox lstFiles;
        private ToolStripMenuItem mediaInfoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolTip toolTip1;
        private Button buttonResetTempFolder;
        private Button buttonSetTempFolder;

        private CLIProcessor cli;
        private DebugForm debugWindow;
        private Settings oSettings;
        private ToolPaths oToolPaths;

        private string sOutput;
        private vbAccelerator.Components.Shell.SysTray sysTrayIcon;
        private NotifiableBool isRunning;
        private LinkLabel linkLabel1;
        private Button buttonOpenTempFolder;
        private Button buttonOpenXAnimeFolder;
        private Button buttonCheckFiles;
        private string sOutputFolder;

        // Propriétés

        private vbAccelerator.Components.Shell.SysTray SysTrayIcon
        {
            get { return sysTrayIcon; }
            set { sysTrayIcon = value; }
        }

        private string sTempFolder = "";

        private string SOutputFolder
        {
            get { return sOutputFolder; }
            set { sOutputFolder = value; }
        }

        private NotifiableBool IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.buttonOutputFolder = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emptyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mediaInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cboFField = new System.Windows.Forms.ComboBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.cboFResize = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cboAEncoder = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboABitrate = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtVBitrate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboVQuality = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboGContainer = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboGProfil = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.listView1 = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.buttonCheckFiles = new System.Windows.Forms.Button();
            this.buttonOpenXAnimeFolder = new System.Windows.Forms.Button();
            this.buttonOpenTempFolder = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.buttonResetTempFolder = new System.Windows.Forms.Button();
            this.buttonSetTempFolder = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip2);
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControl1);
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.TopToolStripPanelVisible = false;
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Click += new System.EventHandler(this.statusStrip1_Click);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // statusStrip2
            // 
            resources.ApplyResources(this.statusStrip2, "statusStrip2");
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.SizingGrip = false;
            this.statusStrip2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.statusStrip2_MouseClick);
            this.statusStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.statusStrip2_ItemClicked);
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripStatusLabel1.Spring = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.buttonOutputFolder);
            this.tabPage1.Controls.Add(this.buttonStop);
            this.tabPage1.Controls.Add(this.buttonStart);
            this.tabPage1.Controls.Add(this.lstFiles);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // buttonOutputFolder
            // 
            resources.ApplyResources(this.buttonOutputFolder, "buttonOutputFolder");
            this.buttonOutputFolder.Name = "buttonOutputFolder";
            this.toolTip1.SetToolTip(this.buttonOutputFolder, resources.GetString("buttonOutputFolder.ToolTip"));
            this.buttonOutputFolder.UseVisualStyleBackColor = true;
            this.buttonOutputFolder.Click += new System.EventHandler(this.buttonOutputFolder_Click);
            // 
            // buttonStop
            // 
            resources.ApplyResources(this.buttonStop, "buttonStop");
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonStart
            // 
            resources.ApplyResources(this.buttonStart, "buttonStart");
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // lstFiles
            // 
            this.lstFiles.AllowDrop = true;
            this.lstFiles.ContextMenuStrip = this.contextMenuStrip1;
            this.lstFiles.FormattingEnabled = true;
            resources.ApplyResources(this.lstFiles, "lstFiles");
            this.lstFiles.Name = "lstFiles";
            this.toolTip1.SetToolTip(this.lstFiles, resources.GetString("lstFiles.ToolTip"));
            this.lstFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstFiles_DragEnter);
            this.lstFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstFiles_DragDrop);
            this.lstFiles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstFiles_KeyPress);
            this.lstFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstFiles_KeyDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.toolStripMenuItem1,
            this.removeToolStripMenuItem,
            this.emptyToolStripMenuItem,
            this.toolStripSeparator1,
            this.mediaInfoToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // emptyToolStripMenuItem
            // 
            this.emptyToolStripMenuItem.Name = "emptyToolStripMenuItem";
            resources.ApplyResources(this.emptyToolStripMenuItem, "emptyToolStripMenuItem");
            this.emptyToolStripMenuItem.Click += new System.EventHandler(this.emptyToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mediaInfoToolStripMenuItem
            // 
            this.mediaInfoToolStripMenuItem.Name = "mediaInfoToolStripMenuItem";
            resources.ApplyResources(this.mediaInfoToolStripMenuItem, "mediaInfoToolStripMenuItem");
            this.mediaInfoToolStripMenuItem.Click += new System.EventHandler(this.mediaInfoToolStripMenuItem_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.groupBox7);
            this.groupBox4.Controls.Add(this.groupBox6);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cboFField);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // cboFField
            // 
            this.cboFField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFField.FormattingEnabled = true;
            this.cboFField.Items.AddRange(new object[] {
            resources.GetString("cboFField.Items"),
            resources.GetString("cboFField.Items1"),
            resources.GetString("cboFField.Items2")});
            resources.ApplyResources(this.cboFField, "cboFField");
            this.cboFField.Name = "cboFField";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.cboFResize);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // cboFResize
            // 
            this.cboFResize.FormattingEnabled = true;
            this.cboFResize.Items.AddRange(new object[] {
            resources.GetString("cboFResize.Items"),
            resources.GetString("cboFResize.Items1"),
            resources.GetString("cboFResize.Items2"),
            resources.GetString("cboFResize.Items3"),
            resources.GetString("cboFResize.Items4"),
            resources.GetString("cboFResize.Items5"),
            resources.GetString("cboFResize.Items6"),
            resources.GetString("cboFResize.Items7")});
            resources.ApplyResources(this.cboFResize, "cboFResize");
            this.cboFResize.Name = "cboFResize";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cboAEncoder);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.cboABitrate);
            this.groupBox3.Controls.Add(this.label6);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // cboAEncoder
            // 
            this.cboAEncoder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAEncoder.FormattingEnabled = true;
            this.cboAEncoder.Items.AddRange(new object[] {
            resources.GetString("cboAEncoder.Items"),
            resources.GetString("cboAEncoder.Items1")});
            resources.ApplyResources(this.cboAEncoder, "cboAEncoder");
            this.cboAEncoder.Name = "cboAEncoder";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cboABitrate
            // 
            this.cboABitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboABitrate.FormattingEnabled = true;
            this.cboABitrate.Items.AddRange(new object[] {
            resources.GetString("cboABitrate.Items"),
            resources.GetString("cboABitrate.Items1"),
            resources.GetString("cboABitrate.Items2"),
            resources.GetString("cboABitrate.Items3"),
            resources.GetString("cboABitrate.Items4"),
            resources.GetString("cboABitrate.Items5"),
            resources.GetString("cboABitrate.Items6"),
            resources.GetString("cboABitrate.Items7")});
            resources.ApplyResources(this.cboABitrate, "cboABitrate");
            this.cboABitrate.Name = "cboABitrate";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtVBitrate);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cboVQuality);
            this.groupBox2.Controls.Add(this.label3);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // txtVBitrate
            // 
            resources.ApplyResources(this.txtVBitrate, "txtVBitrate");
            this.txtVBitrate.Name = "txtVBitrate";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cboVQuality
            // 
            this.cboVQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVQuality.FormattingEnabled = true;
            this.cboVQuality.Items.AddRange(new object[] {
            resources.GetString("cboVQuality.Items"),
            resources.GetString("cboVQuality.Items1"),
            resources.GetString("cboVQuality.Items2")});
            resources.ApplyResources(this.cboVQuality, "cboVQuality");
            this.cboVQuality.Name = "cboVQuality";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cboGContainer);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboGProfil);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cboGContainer
            // 
            this.cboGContainer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGContainer.FormattingEnabled = true;
            this.cboGContainer.Items.AddRange(new object[] {
            resources.GetString("cboGContainer.Items"),
            resources.GetString("cboGContainer.Items1")});
            resources.ApplyResources(this.cboGContainer, "cboGContainer");
            this.cboGContainer.Name = "cboGContainer";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cboGProfil
            // 
            this.cboGProfil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGProfil.FormattingEnabled = true;
            resources.ApplyResources(this.cboGProfil, "cboGProfil");
            this.cboGProfil.Items.AddRange(new object[] {
            resources.GetString("cboGProfil.Items"),
            resources.GetString("cboGProfil.Items1")});
            this.cboGProfil.Name = "cboGProfil";
            this.cboGProfil.SelectedIndexChanged += new System.EventHandler(this.cboGProfil_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.listView1);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listView1.Items5")))});
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowItemToolTips = true;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "yamb.PNG");
            this.imageList1.Images.SetKeyName(1, "matroskalogo_big.ico");
            this.imageList1.Images.SetKeyName(2, "images.ico");
            this.imageList1.Images.SetKeyName(3, "pp_favicon_x.ico");
            this.imageList1.Images.SetKeyName(4, "forum.ico");
            this.imageList1.Images.SetKeyName(5, "dgindex.PNG");
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.buttonCheckFiles);
            this.tabPage4.Controls.Add(this.buttonOpenXAnimeFolder);
            this.tabPage4.Controls.Add(this.buttonOpenTempFolder);
            this.tabPage4.Controls.Add(this.linkLabel1);
            this.tabPage4.Controls.Add(this.buttonResetTempFolder);
            this.tabPage4.Controls.Add(this.buttonSetTempFolder);
            this.tabPage4.Controls.Add(this.groupBox5);
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // buttonOpenXAnimeFolder
            // 
            resources.ApplyResources(this.buttonOpenXAnimeFolder, "buttonOpenXAnimeFolder");
            this.buttonOpenXAnimeFolder.Name = "buttonOpenXAnimeFolder";
            this.buttonOpenXAnimeFolder.UseVisualStyleBackColor = true;
            this.buttonOpenXAnimeFolder.Click += new System.EventHandler(this.buttonOpenXAnimeFolder_Click);
            // 
            // buttonOpenTempFolder
            // 
            resources.ApplyResources(this.buttonOpenTempFolder, "buttonOpenTempFolder");
            this.buttonOpenTempFolder.Name = "buttonOpenTempFolder";
            this.buttonOpenTempFolder.UseVisualStyleBackColor = true;
            this.buttonOpenTempFolder.Click += new System.EventHandler(this.buttonOpenTempFolder_Click);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.toolTip1.SetToolTip(this.linkLabel1, resources.GetString("linkLabel1.ToolTip"));
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // buttonResetTempFolder
            // 
            resources.ApplyResources(this.buttonResetTempFolder, "buttonResetTempFolder");
            this.buttonResetTempFolder.Name = "buttonResetTempFolder";
            this.buttonResetTempFolder.UseVisualStyleBackColor = true;
            this.buttonResetTempFolder.Click += new System.EventHandler(this.buttonResetTempFolder_Click);
            // 
            // buttonSetTempFolder
            // 
            resources.ApplyResources(this.buttonSetTempFolder, "buttonSetTempFolder");
            this.buttonSetTempFolder.Name = "buttonSetTempFolder";
            this.buttonSetTempFolder.UseVisualStyleBackColor = true;
            this.buttonSetTempFolder.Click += new System.EventHandler(this.buttonSetTempFolder_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.comboBoxLanguage);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Items.AddRange(new object[] {
            resources.GetString("comboBoxLanguage.Items"),
            resources.GetString("comboBoxLanguage.Items1")});
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBoxLanguage_SelectedIndexChanged);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            // 
            // buttonCheckFiles
            // 
            resources.ApplyResources(this.buttonCheckFiles, "buttonCheckFiles");
            this.buttonCheckFiles.Name = "buttonCheckFiles";
            this.buttonCheckFiles.UseVisualStyleBackColor = true;
            this.buttonCheckFiles.Click += new System.EventHandler(this.buttonCheckFiles_Click);
            // 
            // Main
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Load += new System.EventHandler(this.Main_Load);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
