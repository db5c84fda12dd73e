/*
 * The main window of a batch encoding front end: the user queues input files, picks profile,
 * container, video, audio and filter settings, and Start encodes the queue one file at a time.
 * ProcessFileList turns the controls and the first queued path into a Settings object and hands it
 * to a new CLIProcessor. That processor's events come back through cli_EncoderCallback and the
 * other cli_ handlers. When a file completes, it is removed from the head of the list and
 * ProcessFileList runs again, until the list is empty. A NotifiableBool running flag enables and
 * disables the Start, Stop and settings controls. Settings live in xAnime.xml in the working
 * directory: the language is read in the constructor, the rest in Load, and everything is written
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;
using System.Threading;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

using MediaInfoWrapperTest;
using vbAccelerator.Components.Shell;
using xAnime.CLI;

namespace xAnime
{
    public partial class Main : xForm
    {
        public Main()
        {
            // The language is read before InitializeComponent because the resource manager there
            // applies localized texts and layouts for the current UI culture. Setting the culture
            // any later would leave the form in the default language.
            if (System.IO.File.Exists("xAnime.xml"))
            {
                LoadXMLLanguage();
            }
            InitializeComponent();

            // The running flag binds to buttonStart, buttonStop, tabPage2 and statusStrip1, so it
            // can only be created after InitializeComponent has built those controls.
            BindStartStopTrigger();

            this.Text = xAnimeStrings.MainWindowTitle;

            // show version number
            this.Text = System.Windows.Forms.Application.ProductName + " " + System.Windows.Forms.Application.ProductVersion;

            // intialize controls
            cboGProfil.SelectedIndex = 0;
            // Setting the profile index just above fires cboGProfil_SelectedIndexChanged, which
            // refills the container and audio bitrate lists. The selections below therefore index
            // into those refilled lists, not the designer items.
            cboGContainer.SelectedIndex = 0;
            cboVQuality.SelectedIndex = 0;

            // This runs after the profile handler, so "318" replaces the "316" that the handler
            // wrote for profile 0.
            txtVBitrate.Text = "318";

            cboAEncoder.SelectedIndex = 0;
            // With the list refilled for profile 0 (16, 24, 32, 48, ...), index 2 selects "32".
            cboABitrate.SelectedIndex = 2;

            cboFField.SelectedIndex = 0;
            cboFResize.SelectedIndex = 0;

            // The tool paths must be filled before buttonCheckFiles_Click reflects over them.
            SetToolPaths();

            // The tray helper is created here, but OnHandleCreated attaches it to the window
            // handle again whenever Windows creates or recreates that handle.
            sysTrayIcon = new SysTray(this);
            sysTrayIcon.Click += new EventHandler(sysTray_Click);
            sysTrayIcon.IconImageList = imageList1;
            sysTrayIcon.IconIndex = 2;
            sysTrayIcon.ShowInSysTray = true;

            // A single debug window is created here and reused by the status strip clicks and by
            // cli_EncoderCallback for every encoding run.
            debugWindow = new DebugForm();
            // The designer wired Main_FormClosing first, so on close the settings are saved before
            // this handler stops a running encoder.
            this.FormClosing += new FormClosingEventHandler(Main2_FormClosing);
        }


        protected override void OnHandleCreated(EventArgs e)
        {
            // The null check covers a handle created during InitializeComponent, which runs before
            // the constructor creates the tray helper.
            if (sysTrayIcon != null)
            {
                sysTrayIcon.AssignHandle(this.Handle);
                sysTrayIcon.ShowInSysTray = true;
            }
            base.OnHandleCreated(e);
        }

        // http://www.codeproject.com/KB/cs/sharpsystray.aspx
        private void sysTray_Click(object sender, EventArgs e)
        {
            RestoreMe();
        }

        // Misc Functions
        // Label from hthe toolstip
        private void ToolStripLabelInit()
        {
            toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            toolStripStatusLabel1.Overflow = ToolStripItemOverflow.Always;
        }

        /// <summary>
        /// Util méthode for easy calling
        /// </summary>
        /// <param name="sTexte"></param>
        private void ShowLog(string sTexte)
        {
            ShowLogOnToolStrip(sTexte);
        }

        /// <summary>
        /// Show info on the ToolStripLabel
        /// </summary>
        /// <param name="sTexte"></param>
        private void ShowLogOnToolStrip(string sTexte)
        {
            toolStripStatusLabel1.Text = sTexte; // Texte TEMP en anglais
        }

        /// <summary>
        /// show balloon for errors
        /// </summary>
        /// <param name="sTexte"></param>
        private void ShowErrorBalloon(string sTexte)
        {
            sysTrayIcon.ShowBalloonTip(sTexte, NotifyIconBalloonIconFlags.NIIF_ERROR, "xAnime");
        }

        /// <summary>
        /// show balloon for info
        /// </summary>
        /// <param name="sTexte"></param>
        private void ShowInfoBalloon(string sTexte)
        {
            sysTrayIcon.ShowBalloonTip(sTexte, NotifyIconBalloonIconFlags.NIIF_INFO, "xAnime");
        }

        /// <summary>
        /// Set the paths of the external tools
        /// </summary>
        private void SetToolPaths()
        {
            // StartupPath may or may not end in a backslash, so one is added to give a single
            // prefix for every tool path below.
            string sAppPath = System.Windows.Forms.Application.StartupPath;
            if (!sAppPath.EndsWith(@"\"))
            {
                sAppPath += @"\";
            }

            oToolPaths.avs2wav = sAppPath + "avs2wav.exe";
            oToolPaths.bepipe = sAppPath + "bepipe.exe";
            oToolPaths.Nero = sAppPath + "NeroAACEnc.exe";
            oToolPaths.Enc_aacplus = sAppPath + "enc_aacplus.exe";
            oToolPaths.Enc_aacplusDll = sAppPath + "enc_aacplus.dll";
            oToolPaths.x264 = sAppPath + "x264.exe";

            oToolPaths.MediaInfoDll = sAppPath + "MediaInfo.dll";
            oToolPaths.MediaInfoWrapperDll = sAppPath + "MediaInfoWrapper.dll";

            // The mkvmerge tool is expected in an "mkv" subfolder, while every other tool sits
            // beside the executable.
            oToolPaths.MkvMerge = sAppPath + @"mkv\" + "mkvmerge.exe";
            oToolPaths.MP4Box = sAppPath + "mp4box.exe";
        }

        /// <summary>
        /// Show the Debugging box
        /// </summary>
        /// <param name="s"></param>
        private static void ShowLogBox(string s)
        {
            // A null log, which happens before any text has been received, is shown as an empty
            // box.
            if (String.IsNullOrEmpty(s))
                s = "";

            // Each call builds a new standalone log window with its own snapshot of the text.
            // Later output does not update windows that are already open.
            Form oFormLog = new Form();
            oFormLog.Text = xAnimeStrings.MainWindowTitle + " (Logs)"; //Texte TEMP en anglais
            oFormLog.Width = 600;
            oFormLog.Height = 200;
            oFormLog.ShowInTaskbar = false;// no need in the taskbar
            RichTextBox rtb = new RichTextBox();
            oFormLog.Controls.Add(rtb);
            rtb.Dock = DockStyle.Fill;
            rtb.AppendText(s);

            oFormLog.Show();
        }

        /// <summary>
        /// What should show by default for each profil
        /// </summary>
        private void cboGProfil_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each profile rebuilds the container and audio bitrate choices and then selects
            // defaults. Clearing Items also resets the selection, so each case sets SelectedIndex
            // again right after refilling a list.
            switch (cboGProfil.SelectedIndex)
            {
                // Case HIGH PROFILE
                case 0:
                    cboGContainer.Items.Clear();
                    cboGContainer.Items.Add("MP4");
                    cboGContainer.Items.Add("MKV");
                    // Profile 0 offers both MP4 and MKV and defaults to index 1, MKV. The other
                    // profiles offer only MP4.
                    cboGContainer.SelectedIndex = 1;

                    txtVBitrate.Text = "316";
                    cboVQuality.SelectedIndex = 0;

                    cboABitrate.Items.Clear();
                    cboABitrate.Items.Add("16");
                    cboABitrate.Items.Add("24");
                    cboABitrate.Items.Add("32");
                    cboABitrate.Items.Add("48");
                    cboABitrate.Items.Add("64");
                    cboABitrate.Items.Add("96");
                    cboABitrate.Items.Add("112");
                    cboABitrate.Items.Add("128");
                    cboABitrate.Items.Add("192");
                    // For profile 0, index 2 is "32". For the other profiles, index 0 is "64".
                    cboABitrate.SelectedIndex = 2;

                    break;
                // Case LD PROFILE
                case 1:
                    cboGContainer.Items.Clear();
                    cboGContainer.Items.Add("MP4");
                    cboGContainer.SelectedIndex = 0;

                    txtVBitrate.Text = "136";
                    cboVQuality.SelectedIndex = 0;

                    cboABitrate.Items.Clear();
                    cboABitrate.Items.Add("64");
                    cboABitrate.Items.Add("96");
                    cboABitrate.Items.Add("112");
                    cboABitrate.Items.Add("128");
                    cboABitrate.Items.Add("192");
                    cboABitrate.SelectedIndex = 0;

                    break;
                // Case LQ PROFILE
                case 2:
                    cboGContainer.Items.Clear();
                    cboGContainer.Items.Add("MP4");
                    cboGContainer.SelectedIndex = 0;

                    txtVBitrate.Text = "161";
                    cboVQuality.SelectedIndex = 1;

                    cboABitrate.Items.Clear();
                    cboABitrate.Items.Add("64");
                    cboABitrate.Items.Add("96");
                    cboABitrate.Items.Add("112");
                    cboABitrate.Items.Add("128");
                    cboABitrate.Items.Add("192");
                    cboABitrate.SelectedIndex = 0;

                    break;
            }

        }

        private Settings MakeSettings()
        {
            // The Settings object is assembled from the current control state. Combo boxes store
            // their index, except the audio bitrate and resize values, which are stored as their
            // visible text.
            Settings bSettings = new Settings();
            bSettings.sAppPath = System.Windows.Forms.Application.StartupPath;
            bSettings.bAnalyzed = false;
            bSettings.sVersion = this.Text;
            bSettings.profile = cboGProfil.SelectedIndex;
            bSettings.container = cboGContainer.SelectedIndex;

            bSettings.aEncoderType = cboAEncoder.SelectedIndex;

            // Only the first queued file is encoded per run. The caller guarantees that the list
            // is not empty, and cli_EncodingCompleted removes this entry when it finishes.
            bSettings.source = lstFiles.Items[0].ToString();

            // This call must come after source and container are set, because it derives the
            // output folder and extension from them.
            SetOutputFile(ref bSettings);

            bSettings.vQuality = cboVQuality.SelectedIndex;
            bSettings.vBitrate = txtVBitrate.Text;
            bSettings.aBitrate = cboABitrate.Text;
            bSettings.fFieldOps = cboFField.SelectedIndex;
            bSettings.fResize = cboFResize.Text;

            return bSettings;
        }

        /// <summary>
        /// Setup files for in and out
        /// </summary>
        /// <param name="bSettings"></param>
        private void SetOutputFile(ref Settings bSettings)
        {
            // With no output folder chosen, the output goes next to the source. For example,
            // source "D:\v\ep1.avi" gives output folder "D:\v".
            if (String.IsNullOrEmpty(sOutputFolder))
            {
                bSettings.outputFolder = Path.GetDirectoryName(bSettings.source);
            }
            else
            {
                bSettings.outputFolder = sOutputFolder;
            }

            string nameWithoutExt;
            string folders = bSettings.outputFolder;
            nameWithoutExt = Path.GetFileName(bSettings.source);
            // The path joins the folder and the full source file name, and the container extension
            // is appended below. Any index other than AnimeUtility.MP4 is treated as MKV.
            bSettings.output = folders + Path.DirectorySeparatorChar + nameWithoutExt;

            // Add container properties
            if (bSettings.container == AnimeUtility.MP4)
            {
                //container = MP4
                bSettings.output = bSettings.output + ".mp4";
            }
            else
            {
                //container = MKV
                bSettings.output = bSettings.output + ".mkv";
            }

            // SetTempFolder always leaves a trailing separator, so the file names below can be
            // concatenated directly. For example, "C:\Temp\" gives "C:\Temp\input.avs".
            bSettings.tempfolder = sTempFolder;

            // The comparison is lowercased, so ".AVS" matches as well. An AviSynth source gets its
            // generated script beside it as xAnime.avs, and any other source gets input.avs in the
            // temp folder.
            if (Path.GetExtension(bSettings.source).ToLower() == ".avs")
            {
                string inputFolder;
                inputFolder = Path.GetDirectoryName(bSettings.source);
                bSettings.source_avs = inputFolder + "\\" + "xAnime.avs";
            }
            else
            {
                //Temp file name to use
                bSettings.source_avs = bSettings.tempfolder + "input.avs";
            }

            bSettings.source_video_avs = bSettings.tempfolder + "video_input.avs";
            bSettings.source_audio_avs = bSettings.tempfolder + "audio_input.avs";
            bSettings.bePipe_tmp_bat = bSettings.tempfolder + "_bepipe.bat";
        }

        private void LoadXML()
        {
            // This reads back the layout that SaveXML writes. Each recognised element is followed
            // by its text node, and needReset then skips past the closing tag. Language and the
            // Core version elements are not handled here.
            bool needReset = false;
            XmlTextReader reader = new XmlTextReader("xAnime.xml");
            reader.XmlResolver = null;
 
            // This first Read consumes the XML declaration before the loop starts walking the
            // nodes.
            reader.Read();
            try
            {
                while (reader.Read())
                {
                    reader.MoveToElement();
 
                    // After the match, Read moves onto the element's text node. A text node has no
                    // attributes, so MoveToNextAttribute stays put and Value holds the stored
                    // text. Because the node's name is then empty, none of the later checks match
                    // in this pass.
                    if (reader.Name.Equals("Profil")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        // SaveXML writes Profil before Output and Audio_Bitrate. Setting the
                        // profile here refills those lists first, and the saved indices read later
                        // are then applied to the refilled lists.
                        cboGProfil.SelectedIndex = Convert.ToInt16(reader.Value);
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("Output")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        cboGContainer.SelectedIndex = Convert.ToInt16(reader.Value);
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("TempFolder")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        SetTempFolder(reader.Value);

                        needReset = true;
                    }
                    if (reader.Name.Equals("Video_Quality")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        cboVQuality.SelectedIndex = Convert.ToInt16(reader.Value);
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("Video_Bitrate")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        txtVBitrate.Text = reader.Value;
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("Audio_Bitrate")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        cboABitrate.SelectedIndex = Convert.ToInt16(reader.Value);
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("Audio_Encoder")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        cboAEncoder.SelectedIndex = Convert.ToInt16(reader.Value);
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("Field_Operation")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        cboFField.SelectedIndex = Convert.ToInt16(reader.Value);
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("Resize")) {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        // The resize combo is editable, so its saved text is restored as-is rather
                        // than by index.
                        cboFResize.Text = reader.Value;
 
                        needReset = true;
                    }
                    if (reader.Name.Equals("Input")) {
                        // This walks the File_N children of Input and collects every node with a
                        // non-empty value, which means the file path text nodes. It stops at the
                        // closing Input tag or when the depth returns to Input's level. Paths are
                        // added in document order, so the queue order is kept.
                        while (!((reader.NodeType == XmlNodeType.EndElement) && (reader.Name.Equals("Input"))))
                        {   

                            if (!reader.Value.Length.Equals(0)) //Check for nodes that do not have values, we just skip these for now
                                lstFiles.Items.Add(reader.Value);
                            reader.Read();
                            reader.MoveToNextAttribute();

                            if (reader.Depth <= 1) //We do not want to go above the root note under any circumstance!
                                break;
                        }  
                        needReset = true;
                    }
                    
                    

                    // The extra Read steps from the text node onto the closing tag, so the loop's
                    // own Read moves on to the next element.
                    if (needReset.Equals(true))
                    {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        needReset = false;
                    }
                }
            }catch{
				System.Windows.Forms.MessageBox.Show("Error loading XML", "xAnime", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            reader.Close();
        }

        private void SaveXML()
        {
            // The file is rewritten on every close in the working directory. It holds a Core block
            // with version info, a Setting block grouped as General, Video, Audio and Filtering,
            // and an Input block listing the queued files.
            XmlTextWriter w = new XmlTextWriter("xAnime.xml", null);
            w.WriteStartDocument();
            w.WriteComment("xAnime Configuration File");

            w.WriteStartElement("xAnime");

            //Core
            w.WriteStartElement("Core");

            w.WriteStartElement("Version", "");
            w.WriteString("Alpha 6");
            w.WriteEndElement();
            w.WriteStartElement("XML_Revision", "");
            w.WriteString("3");
            w.WriteEndElement();
            
            w.WriteEndElement();
            //Settings

            w.WriteStartElement("Setting");
            w.WriteStartElement("General");

            w.WriteStartElement("Language", "");
            // The culture is stored as its numeric LCID (for example 1033 for en-US), which
            // LoadXMLLanguage parses back with int.Parse.
            w.WriteString(System.Windows.Forms.Application.CurrentCulture.LCID.ToString());
            w.WriteEndElement();
            w.WriteStartElement("TempFolder", "");
            w.WriteString(sTempFolder);
            w.WriteEndElement();
            w.WriteStartElement("Profil", "");
            w.WriteString(Convert.ToString(cboGProfil.SelectedIndex));
            w.WriteEndElement();
            w.WriteStartElement("Output", "");
            w.WriteString(Convert.ToString(cboGContainer.SelectedIndex));
            w.WriteEndElement();

            w.WriteEndElement();

            w.WriteStartElement("Video");

            w.WriteStartElement("Video_Quality", "");
            w.WriteString(Convert.ToString(cboVQuality.SelectedIndex));
            w.WriteEndElement();

            w.WriteStartElement("Video_Bitrate", "");
            w.WriteString(txtVBitrate.Text);
            w.WriteEndElement();

            w.WriteEndElement();
        
            w.WriteStartElement("Audio");

            w.WriteStartElement("Audio_Bitrate", "");
            w.WriteString(Convert.ToString(cboABitrate.SelectedIndex));
            w.WriteEndElement();
            w.WriteStartElement("Audio_Encoder", "");
            w.WriteString(Convert.ToString(cboAEncoder.SelectedIndex));
            w.WriteEndElement();

            w.WriteEndElement();

            w.WriteStartElement("Filtering");

            w.WriteStartElement("Field_Operation", "");
            w.WriteString(Convert.ToString(cboFField.SelectedIndex));
            w.WriteEndElement();
            w.WriteStartElement("Resize", "");
            w.WriteString(cboFResize.Text);
            w.WriteEndElement();

            w.WriteEndElement();
        
            w.WriteEndElement();
        
            w.WriteStartElement("Input");

            // With the list in single selection, selecting item i drops the previous selection, so
            // SelectedItems[0] is item i. Elements are named File_0, File_1 and so on, in queue
            // order.
            for(int i=0;i<lstFiles.Items.Count;i++){

                lstFiles.SetSelected(i, true);

                w.WriteStartElement("File_" + i.ToString(), "");
                w.WriteString(lstFiles.SelectedItems[0].ToString());
                w.WriteEndElement();
            }
            

            w.WriteEndElement();
        

            w.WriteEndDocument();
            w.Close();
        }

        /// <summary>
        /// This scans the same file as LoadXML but acts only on Language. It runs from the
        /// constructor, so the culture it sets is used by InitializeComponent's resources.
        /// </summary>
        private void LoadXMLLanguage()
        {
            bool needReset = false;
            XmlTextReader reader = new XmlTextReader("xAnime.xml");
            reader.XmlResolver = null;
 
            reader.Read();
            try
            {
                while (reader.Read())
                {
                    reader.MoveToElement();

                    if (reader.Name.Equals("Language"))
                    {
                        reader.Read();
                        reader.MoveToNextAttribute();

                        try
                        {

                            // Both the formatting culture and the UI culture are set. An unknown
                            // or unparsable LCID only shows the exception message and leaves the
                            // current culture unchanged.
                            System.Windows.Forms.Application.CurrentCulture = new CultureInfo(int.Parse(reader.Value), true);
                            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Windows.Forms.Application.CurrentCulture;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }

                        needReset = true;
                    }

                    //Resetting current reader
                    if (needReset.Equals(true))
                    {
                        reader.Read();
                        reader.MoveToNextAttribute();
                        needReset = false;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Error loading XML", "xAnime", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            reader.Close();
        }

        // Encoding Functions
        private void ProcessFileList()
        {
            // The flag is raised first and lowered again if the queue is empty. That empty case is
            // how the chain of runs started by cli_EncodingCompleted ends once the last file is
            // done.
            IsRunning.Value = true;

            if (lstFiles.Items.Count <= 0)
            {
                IsRunning.Value = false;
                return;
            }

            // Make the settings
            oSettings = MakeSettings();

            // send it to cliprocessor
            cli = new CLIProcessor(oSettings, this);
            // Each run creates a new processor and subscribes to it, and the cli field then points
            // at the newest one, which buttonStop_Click and Main2_FormClosing use.
            cli.EncodingCompleted += new CLIProcessor.EncodingCompletedDelegate(cli_EncodingCompleted);
            cli.OutputReceived += new CLIProcessor.EncoderOutputReceived(cli_OutputReceived);
            cli.InfoReceived += new CLIProcessor.EncodingInfoReceived(cli_InfoReceived);
            cli.EncodingFailedOrCanceled += new CLIProcessor.EncodingFailedOrCanceledDelegate(cli_EncodingFailedOrCanceled);

            cli.EncoderProgressChanged += new EncoderProgressReceived(cli_EncoderProgressChanged);
            cli.ProcessorNotification += new CLI.NotifierDelegate(cli_EncoderCallback);
            
            // start it
            cli.Start();
        }

        private void cli_EncoderProgressChanged(int progress)
        {
            // method to do my thing
            ShowProgressOnProgressBar(progress);
        }

        /// <summary>
        /// Deal with debug info given by the encoder engine
        /// </summary>
        /// <param name="s"></param>
        private void cli_InfoReceived(string s)
        {
            // The log buffer is cleared once it passes 512000 characters, before the new text is
            // appended. For example, a buffer of 512001 characters becomes just the incoming
            // chunk.
            if (sOutput != null && sOutput.Length > 512000) // clean after 500k
            {
                sOutput = "";
            }
            sOutput += s;
        }

        /// <summary>
        /// Get text from the console
        /// </summary>
        /// <param name="s"></param>            
        private void cli_OutputReceived(string s)
        {
            ShowLogOnToolStrip(s);
        }

        private void ShowLogOnProgressBar(string s)
        {
            toolStripProgressBar1.Text = s;
        }

        /// <summary>
        /// Update progressbar
        /// </summary>
        /// <param name="p"></param>
        private void ShowProgressOnProgressBar(int p)
        {
            // The value is assigned only when it changes, to avoid needless repaints. It must lie
            // within the bar's Minimum and Maximum, or the ProgressBar setter throws.
            if (toolStripProgressBar1.ProgressBar.Value != p)
            {
                toolStripProgressBar1.ProgressBar.Value = p;
            }
        }

        /// <summary>
        /// failed to encode
        /// </summary>
        private void cli_EncodingFailedOrCanceled()
        {
            IsRunning.Value = false;
            
        }

        /// <summary>
        /// Files succesfuly encoded
        /// </summary>
        private void cli_EncodingCompleted()
        {
            // Index 0 is the file that MakeSettings just encoded, so removing it makes the next
            // file the head of the queue.
            lstFiles.Items.RemoveAt(0);
            ShowLogOnToolStrip(xAnimeStrings.EncodingCompleted + " " 
                + xAnimeStrings.ClicToShowLog + Environment.NewLine);
            // pop is
            ShowInfoBalloon(xAnimeStrings.EncodingCompleted);

            // DoEvents lets the status text and balloon paint before the next run starts
            // synchronously in ProcessFileList.
            Application.DoEvents();
            ProcessFileList();
        }

        private void BindStartStopTrigger()
        {
            // The flag starts false, so the controls begin in the idle state.
            isRunning = new NotifiableBool(false);
            isRunning.BindToControlEnabling(buttonStart, true);
            isRunning.BindToControlEnabling(buttonStop, false);
            isRunning.BindToControlEnabling(tabPage2, true);
            isRunning.BindTo(statusStrip1, "Visible", false);
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // Saved values loaded here override the defaults that the constructor put into the
            // controls.
            if (System.IO.File.Exists("xAnime.xml") == true)
            {
                LoadXML();
            }
            // If the file had no TempFolder element, or there was no file, the system temp path
            // becomes the default.
            if (sTempFolder == "")
            {
                SetTempFolder(Path.GetTempPath());
            }

            toolTip1.SetToolTip(buttonSetTempFolder, sTempFolder);
        }

        
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveXML();
        }


        private void lstFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted. For any other data the effect stays None, so the list
            // refuses the drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }



        private void lstFiles_DragDrop(object sender, DragEventArgs e)
        {
            string[] strArray = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Each dropped path is queued as-is, duplicates included, at the end of the list.
            foreach (string sFile in strArray)
            {
                lstFiles.Items.Add(sFile);
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string call = null;
            // The event also fires when the selection is cleared, and then the count is 0. Only a
            // single selected icon triggers a launch.
            if (listView1.SelectedIndices.Count != 1)
                return;
            switch (listView1.SelectedIndices[0])
            {
                default:
                    return;
                case 0:
                    call = @"http://www.encoder-home.example";
                    break;
                // Donation
                case 1:
                    call = @"https://www.paypal.com/xclick/business=donate@encoder-home.example&no_shipping=1&item_name=xAnime";
                    break;
                // Doom9
                case 2:
                    call = @"http://forum.doom9.org";
                    break;
                case 3:
                    call = @"Yamb.exe";
                    break;
                case 4:
                    call = @"mkv\mmg.exe";
                    break;
                case 5:
                    call = @"DGIndex.exe";
                    break;
            }
            // Indices without a case return before this line, so the call never receives null.
            // Bare executable names resolve against the working directory, and web addresses open
            // in the default browser.
            Process.Start(call);

        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the menu does nothing in that case.
            if (lstFiles.SelectedIndex > -1)
            {
                lstFiles.Items.RemoveAt(lstFiles.SelectedIndex);
            }
        }

        private void emptyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lstFiles.Items.Clear();
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog oFile = new OpenFileDialog();
            oFile.RestoreDirectory = true;
            oFile.Multiselect = true;
            oFile.ShowDialog();
            // If the dialog is cancelled, FileNames is empty and nothing is added.
            lstFiles.Items.AddRange(oFile.FileNames);
        }

        private void toolStripStatusLabel1_Click(object sender, EventArgs e)
        {
        }

        private void toolStripProgressBar1_Click(object sender, EventArgs e)
        {
        }

        private void statusStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Clicking the status label shows the text gathered by cli_InfoReceived and the Notify
            // events.
            ShowLogBox(sOutput);
        }

        private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo text is used as a culture name. The change applies to resources loaded
            // later and is saved as an LCID on close, so the whole form appears in the new
            // language at the next start.
            System.Windows.Forms.Application.CurrentCulture = new CultureInfo(comboBoxLanguage.Text, true);
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Windows.Forms.Application.CurrentCulture;
        }

        private void buttonOutputFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog sFolder = new FolderBrowserDialog();
            // The dialog opens at the current output folder. If it is cancelled, the previous
            // folder is kept.
            if(!String.IsNullOrEmpty(sOutputFolder))
                sFolder.SelectedPath = sOutputFolder;
            DialogResult sResult = sFolder.ShowDialog();
            if (sResult == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(sFolder.SelectedPath))
                {
                    sOutputFolder = sFolder.SelectedPath;
                }
                toolTip1.SetToolTip(buttonOutputFolder, sOutputFolder.ToString());
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            // DoEvents paints the empty-list message right away. ProcessFileList checks the count
            // again and returns without starting anything.
            if (lstFiles.Items.Count == 0)
            {
                IsRunning.Value = false;
                ShowLogOnToolStrip(xAnimeStrings.FileListEmpty);
                Application.DoEvents();
            }
            else
            {
                IsRunning.Value = true;
            }

            ProcessFileList();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {

            // Stop acts on the processor of the latest run, and lowering the flag re-enables Start
            // and the settings tab.
            cli.Stop();
            IsRunning.Value = false;
        }

        private void Main2_FormClosing(object sender, FormClosingEventArgs e)
        {

            // A WeakReference built on a null target reports IsAlive as false, so this check skips
            // the stop logic when encoding has never started.
            WeakReference weakref = new WeakReference(cli);
            if (weakref.IsAlive)
            {
                if (cli.IsRunning())
                {
                    cli.Stop();
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Using for Marshalling the CLI command back to the UI
        /// </summary>
        /// <param name="s"></param>
        internal void cli_EncoderCallback(NotifierEventArgs s)
        {
            // Processor events can arrive on a worker thread. Invoke reruns this method on the UI
            // thread and blocks the caller until the controls have been updated.
            if (InvokeRequired)
            {
                //  Pass the same function to Invoke,
                //  but the call would come on the correct
                //  thread and InvokeRequired will be false.
                NotifierDelegate d = new NotifierDelegate(cli_EncoderCallback);
                this.Invoke(d, new object[] { s });
                return;
            }
            switch (s.Type)
            {
                case NotifierEventArgs.EventType.Progress:
                    ShowProgressOnProgressBar((int)s.Progress);
                    break;
                case NotifierEventArgs.EventType.Done:
                    ShowLogOnToolStrip(xAnimeStrings.EncodingCompleted);
                    // A Done notification goes through the same completion path, which removes the
                    // finished file and starts the next one.
                    cli_EncodingCompleted();
                    break;
                case NotifierEventArgs.EventType.Aborted:
                    ShowLogOnToolStrip(xAnimeStrings.EncodingCanceled);
                    IsRunning.Value = false;
                    break;
                case NotifierEventArgs.EventType.Error:
                    ShowLogOnToolStrip(xAnimeStrings.ErrorEncoding
                        + s.Message);
                    IsRunning.Value = false;
                    break;
                case NotifierEventArgs.EventType.Display:
                    ShowLogOnToolStrip(s.Message);
                    break;
                case NotifierEventArgs.EventType.Notify:
                    // Notify messages go both to the debug window and, timestamped, to the log
                    // buffer shown by the status label. Log, StdErr and StdOut messages go only to
                    // the debug window.
                    string notify = "Notify : " + s.Message;
                    debugWindow.addInfo(notify);
                    this.sOutput += DateTime.Now.ToLocalTime() + " " + notify + System.Environment.NewLine;
                    break;
                case NotifierEventArgs.EventType.Log:
                    string log = "Info : " + s.Message;
                    debugWindow.addInfo(log);
                    break;
                case NotifierEventArgs.EventType.StdErr:
                    debugWindow.addStdErr(s.Message);
                    break;
                case NotifierEventArgs.EventType.StdOut:
                    debugWindow.addStdOut(s.Message);
                    break;
            }
        }

        private void Main2_Load(object sender, EventArgs e)
        {
            statusStrip1.Click += new EventHandler(statusStrip1_Click);
        }

        private void statusStrip1_Click(object sender, EventArgs e)
        {
            // The designer wires this to statusStrip1, the progress strip, which the running flag
            // shows only while encoding.
            debugWindow.Show();
        }

        private void mediaInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Media details are shown only for the selected queued file. Nothing happens when no
            // file is selected.
            if (lstFiles.SelectedIndex > -1)
            {
                string sFile = lstFiles.SelectedItem.ToString();

                MediaInfoForm mediaInfo = new MediaInfoForm(sFile);

                mediaInfo.Show();
            }
        }

        private void statusStrip2_MouseClick(object sender, MouseEventArgs e)
        {
            // A right-click on the status strip opens the debug window.
            if (e.Button == MouseButtons.Right)
            {
                debugWindow.Show();
            }
        }

        private void lstFiles_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The handler needs a selected item. For example, with [a, b, c] and b selected, '+'
            // gives [a, c, b] with b still selected, and '-' gives [b, a, c]. Because files are
            // encoded from index 0, '-' makes a file run sooner.
            int index = lstFiles.SelectedIndex;
            if (index < 0)
                return;
            string selected = lstFiles.SelectedItem.ToString();
            // Up
            if (e.KeyChar == '+')
            {
                // The bounds checks make '+' on the last item and '-' on the first item do
                // nothing.
                if (index < lstFiles.Items.Count-1)
                {
                    lstFiles.Items.RemoveAt(index);
                    lstFiles.Items.Insert(index + 1, selected);
                    lstFiles.SelectedIndex = index + 1;
                }
            }

            // Down
            if (e.KeyChar == '-')
            {
                if (index > 0)
                {
                    lstFiles.Items.RemoveAt(index);
                    lstFiles.Items.Insert(index - 1, selected);
                    lstFiles.SelectedIndex = index - 1;
                }
            }

            // Delete, handed on by lstFiles_KeyDown as the DEL character
            if (e.KeyChar == (char)127)
            {
                if (index >= 0)
                {
                    lstFiles.Items.RemoveAt(index);
                }
            }
        }

        private void lstFiles_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key types no character, so KeyPress never sees it.
            if (e.KeyCode == Keys.Delete)
            {
                lstFiles_KeyPress(sender, new KeyPressEventArgs((char)127));
            }
        }

        private void buttonSetTempFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog sFolder = new FolderBrowserDialog();
            if (!string.IsNullOrEmpty(sTempFolder))
                sFolder.SelectedPath = sTempFolder;
            DialogResult sResult = sFolder.ShowDialog();
            if (sResult == DialogResult.OK)
            {
                if (!String.IsNullOrEmpty(sFolder.SelectedPath))
                {
                    SetTempFolder(sFolder.SelectedPath);
                }
            }
        }

        private void buttonResetTempFolder_Click(object sender, EventArgs e)
        {
            SetTempFolder(Path.GetTempPath());
        }

        private void SetTempFolder(string path)
        {
            // DirectoryInfo.FullName turns a relative path into an absolute one, and a separator
            // is then appended. For example, "C:\Temp" becomes "C:\Temp\". The folder itself is
            // not created here.
            DirectoryInfo sFolder = new DirectoryInfo(path);
            sTempFolder = sFolder.FullName;
            if (!sTempFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                sTempFolder += Path.DirectorySeparatorChar;
            }

            toolTip1.SetToolTip(buttonSetTempFolder, sTempFolder);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(@"http://www.nero.com/nerodigital/eng/Nero_Digital_Audio.html");
        }

        private void buttonOpenTempFolder_Click(object sender, EventArgs e)
        {
            // The temp folder is opened in the shell only if it exists.
            if (Directory.Exists(sTempFolder))
            {
                Process.Start(sTempFolder);
            }
        }

        private void buttonOpenXAnimeFolder_Click(object sender, EventArgs e)
        {
            Process.Start(System.Windows.Forms.Application.StartupPath);
        }

        private void buttonCheckFiles_Click(object sender, EventArgs e)
        {
            string s = "";
            string t;
            // Every public field of the tool path set is listed as "path : OK" or "path :
            // Missing". A field left unset is null, and File.Exists returns false for null, so it
            // shows as Missing.
            FieldInfo[] oToolPathsProperties = oToolPaths.GetType().GetFields();
            foreach (FieldInfo oProperty in oToolPathsProperties)
            {
                t = (string)oProperty.GetValue(oToolPaths);
                s += t + " : ";
                if (File.Exists(t))
                {
                    s += "OK";
                }
                else
                {
                    s += "Missing";
                }
                s += System.Environment.NewLine;
            }

            MessageBox.Show(s, "Checking files", MessageBoxButtons.OK);
            
            
        }
        
    }
}
