/*
 * Builds the muxing command for the chosen container. The constructor picks MP4Box.exe or
 * mkvmerge.exe from the settings' container index and assembles its argument string once, and
 * GetCmdApp and GetCmdLine1 then return them. Each track marked for encoding contributes its
 * output file in video, audio, subtitle order, quoted so that paths with spaces stay single
 * arguments.
 */
using System.IO;
using System.Windows.Forms;

namespace xAnime
{
        /// <summary>
        /// Container indexes, in the order of the container list.
        /// </summary>
        static class AnimeUtility
        {
                /// <summary>
                /// These values are compared against oSettings.container in output.BuildCLI.
                /// </summary>
                public const int MP4 = 0;
                public const int MKV = 1;
        }

        class output
        {
                Settings oSettings;

                /// <summary>
                /// Both stay empty if the container matches neither index.
                /// </summary>
                private string sCmdLine1 = string.Empty, sCmdApp = string.Empty;

                public output(Settings oSourceSettings)
                {
                        oSettings = oSourceSettings;
                        // The command is built only here, so settings changed after construction
                        // are not reflected.
                        this.BuildCLI();
                }
                private void BuildCLI()
                {
                        switch (oSettings.container)
                        {
                                case AnimeUtility.MP4:
                                {
                                        sCmdApp = "MP4Box.exe";
                                        sCmdLine1 = this.out_mp4();
                                        break;
                                }
                                case AnimeUtility.MKV:
                                {
                                        // A relative path into an "mkv" subfolder, for example
                                        // "mkv\mkvmerge.exe" on Windows.
                                        sCmdApp = "mkv"+ Path.DirectorySeparatorChar + "mkvmerge.exe";
                                        sCmdLine1 = this.out_mkv();
                                        break;
                                }
                        }
                }

                public string GetCmdApp(){
                        return this.sCmdApp;
                }
                
                public string GetCmdLine1(){
                        return this.sCmdLine1;
                }

                /// <summary>
                /// MP4Box creates the file named after -new and imports each track with -add. For
                /// example, with only video and audio encoded, output "a.mp4", video "v.264" and
                /// audio "a.aac", this gives: -new "a.mp4" -add "v.264" -add "a.aac", with a
                /// trailing space.
                /// </summary>
                private string out_mp4()
                {
                        string cmd = "-new \"" + oSettings.output + "\" ";

                        if (oSettings.tVideo.encode)
                        {
                                cmd += "-add \"" + oSettings.tVideo.output + "\" ";
                        }

                        if (oSettings.tAudio.encode)
                        {
                                cmd += "-add \"" + oSettings.tAudio.output + "\" ";
                        }

                        if (oSettings.tSubtitle.encode)
                        {
                                cmd += "-add \"" + oSettings.tSubtitle.output + "\" ";
                        }
                        return cmd;
                }

                /// <summary>
                /// mkvmerge takes the output path after -o and the inputs as bare quoted arguments.
                /// For example, with video only the result is: -o "a.mkv" "v.264", with a trailing
                /// space.
                /// </summary>
                private string out_mkv()
                {
                        string cmd = "-o \"" + oSettings.output + "\" ";
                        if (oSettings.tVideo.encode)
                                cmd += "\"" + oSettings.tVideo.output + "\" ";

                        if (oSettings.tAudio.encode)
                                cmd += "\"" + oSettings.tAudio.output + "\" ";

                        if (oSettings.tSubtitle.encode)
                                cmd += "\"" + oSettings.tSubtitle.output + "\" ";

                        return cmd;
                }
        }
}
