/*
 * Checks, each in isolation, the pieces the encoding chain is built from. These are: Analyze
 * turning a source file into AviSynth scripts and track settings; the x264, AAC and muxer
 * command-line builders; OutputParser reading progress lines; CLIProcessor checking a step's
 * result; and the CLIEncoder classes handling batch files, progress and exit codes. Settings come
 * from Make, with every temporary path under folder. Private members are reached by name through
 * the Call, Get and Set helpers, so renaming them breaks these tests. Programs are run through
 * /bin/sh, so the tests need a POSIX shell.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using xAnime.CLI;
using Xunit;

namespace xAnime.Tests
{
    /// <summary>The rules the encoding chain rests on: scripts, command lines, parsing, steps.</summary>
    public class ChainRulesTests : Helpers
    {
        /// <summary>
        /// Only source, profile, field operation and resize vary between cases; the application
        /// path is always "/app" and the bitrates are always "318" for video and "128" for audio.
        /// </summary>
        private Settings Make(string source, int profile, int fieldOps, string resize)
        {
            Settings s = new Settings();
            s.sAppPath = "/app";
            s.source = source;
            s.tempfolder = folder;
            s.source_avs = folder + "input.avs";
            s.source_video_avs = folder + "video_input.avs";
            s.source_audio_avs = folder + "audio_input.avs";
            s.output = folder + "out_final.mp4";
            s.profile = profile;
            s.fFieldOps = fieldOps;
            s.fResize = resize;
            s.vBitrate = "318";
            s.aBitrate = "128";
            return s;
        }

        /// <summary>
        /// Media files are looked up in a data folder beside the test binaries, not in the working
        /// directory.
        /// </summary>
        private static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        [Fact]
        public void AnalyzeWritesScriptsPerFieldOperationResizeAndProfile()
        {
            // The file is written relative to the working directory but passed as folder +
            // "movie.avs", so this test relies on folder being the working directory.
            File.WriteAllText("movie.avs", "ColorBars()\n");
            Settings avs = Make(folder + "movie.avs", 1, 2, "Auto");
            // Worked case: the .avs source keeps its own lines first, then the marker line, then
            // field operation 2 as the TDeint plugin and call, then resize "Auto" under profile 1
            // as BilinearResize(320,240). The plugin path is sAppPath joined to a backslash path.
            // The generated script becomes the video source.
            new Analyze(ref avs);
            Assert.True(avs.bAnalyzed);
            Assert.Equal(new[] { "ColorBars()", "# xAnime", "LoadPlugin(\"/app\\avs\\TDeint.dll\")", "TDeint()", "BilinearResize(320,240)" },
                File.ReadAllLines("input.avs"));
            Assert.Equal(folder + "input.avs", avs.tVideo.source);

            // An .avi with audio is split into a video script and an audio script, both opening it
            // with DirectShowSource; field operation 1 adds TIVTC's tfm and tdecimate, and resize
            // "None" adds nothing. The MKV container turns the video output into out.mkv, while
            // audio stays .aac.
            Settings avi = Make(Data("clip.avi"), 0, 1, "None");
            avi.container = AnimeUtility.MKV;
            new Analyze(ref avi);
            Assert.True(avi.tAudio.encode);
            Assert.Equal(folder + "out.mkv", avi.tVideo.output);
            Assert.Equal(folder + "out.aac", avi.tAudio.output);
            Assert.Equal(new[] { "# xAnime", "DirectShowSource(\"" + Data("clip.avi") + "\")", "LoadPlugin(\"/app\\avs\\TIVTC.dll\")", "tfm()", "tdecimate(mode=1)" },
                File.ReadAllLines("video_input.avs"));
            Assert.Equal(new[] { "# xAnime", "DirectShowSource(\"" + Data("clip.avi") + "\")", "EnsureVBRMP3Sync" }, File.ReadAllLines("audio_input.avs"));

            // Only profiles 0 and 1 resize; an .avi without audio leaves audio off.
            Settings silent = Make(Data("silent.avi"), 2, 0, "320x240");
            new Analyze(ref silent);
            Assert.True(silent.tVideo.encode);
            Assert.False(silent.tAudio.encode);
            // The first case left a BilinearResize line in input.avs, so this check also shows
            // that analysing the silent source rewrote that file.
            Assert.DoesNotContain(File.ReadAllLines("input.avs"), l => l.Contains("Resize"));

            // An .mkv source is not analysed at all: bAnalyzed stays false, and the file does not
            // even need to exist.
            Settings mkv = Make(folder + "movie.mkv", 0, 0, "None");
            new Analyze(ref mkv);
            Assert.False(mkv.bAnalyzed);
        }

        [Fact]
        public void X264LinesFollowProfileAndQuality()
        {
            // Profile 0 at quality 2 gives two lines: pass 1 with the cheapest search settings
            // writing to NUL:, and pass 2 with the full settings writing the real output. Both
            // lines quote their paths and end with a space, and the suffix checks depend on that
            // trailing space.
            Settings s = Make("in.avs", 0, 0, "None");
            s.vQuality = 2;
            s.tVideo.source = "v.avs";
            s.tVideo.output = "out.mp4";
            x264 pc = new x264(s);
            Assert.Equal("x264.exe", pc.GetCmdApp());
            Assert.StartsWith("--bitrate 318 --no-fast-pskip", pc.GetCmdLine1());
            Assert.EndsWith("--me \"dia\" --subme 1 --ref 0 --analyse \"none\" --pass 1 -o \"NUL:\" \"v.avs\" ", pc.GetCmdLine1());
            Assert.EndsWith("--mixed-refs --subme 7 --ref 16 --trellis 2 --pass 2 -o \"out.mp4\" \"v.avs\" ", pc.GetCmdLine2());

            // Profile 1 at quality 0 drops B-frames and CABAC, and lowers the second pass to subme
            // 6 with 8 references.
            s.profile = 1;
            s.vQuality = 0;
            x264 ipod = new x264(s);
            Assert.Contains("--bframes 0 --filter 0:0 --me \"dia\"", ipod.GetCmdLine1());
            Assert.EndsWith("--no-cabac --subme 6 --ref 8 --trellis 1 --pass 2 -o \"out.mp4\" \"v.avs\" ", ipod.GetCmdLine2());

            s.profile = 2;
            // Profile 2's second line carries no --pass switch.
            Assert.DoesNotContain("--pass", new x264(s).GetCmdLine2());
        }

        [Fact]
        public void AacLinesFollowEncoderProfileAndBitrate()
        {
            // The bitrate string is multiplied by 1000 on the command line: "48" becomes --cbr
            // 48000.
            Settings s = Make("in.avs", 0, 0, "None");
            s.tAudio.source = "a.avs";
            s.tAudio.output = "out.aac";
            s.aBitrate = "48";
            // The default encoder has two steps. First, avs2wav renders the audio script to
            // out.wav in the temp folder. Then bepipe, found under sAppPath, pipes audio_input.avs
            // into enc_aacPlus, with the Import path wrapped in ^ characters inside the quoted
            // argument.
            AacCommandBuilder low = new AacCommandBuilder(s);
            Assert.Equal("avs2wav.exe", low.GetCmdApp1());
            Assert.Equal("\"a.avs\" \"" + folder + "out.wav\" ", low.GetCmdLine1());
            Assert.Equal("/app\\bepipe.exe", low.GetCmdApp2());
            Assert.Equal("--script \"Import(^" + folder + "audio_input.avs^)\"   | enc_aacPlus.exe - \"out.aac\" --cbr 48000 ", low.GetCmdLine2());
            // Under profile 0 the extra flag follows the bitrate: 48 adds none, 64 adds --nops,
            // 128 adds --lc; under profile 1, 48 already gets --lc.
            s.aBitrate = "64";
            Assert.EndsWith("--cbr 64000 --nops ", new AacCommandBuilder(s).GetCmdLine2());
            s.aBitrate = "128";
            Assert.EndsWith("--cbr 128000 --lc ", new AacCommandBuilder(s).GetCmdLine2());
            s.profile = 1;
            s.aBitrate = "48";
            Assert.EndsWith("--cbr 48000 --lc ", new AacCommandBuilder(s).GetCmdLine2());

            // Encoder type 1 keeps the bepipe step and swaps the receiving program for neroAacEnc
            // reading standard input.
            s.aEncoderType = 1;
            Assert.EndsWith("| neroAacEnc.exe -ignorelength -cbr 48000 -if - -of \"out.aac\" ", new AacCommandBuilder(s).GetCmdLine2());

            // Encoder type 2 drops the pipe: enc_aacPlus itself reads the wav written by the first
            // step.
            s.aEncoderType = 2;
            s.profile = 0;
            s.aBitrate = "96";
            AacCommandBuilder direct = new AacCommandBuilder(s);
            Assert.Equal("enc_aacPlus.exe", direct.GetCmdApp2());
            Assert.Equal("\"" + folder + "out.wav\" \"out.aac\"  --cbr 96000 --nops ", direct.GetCmdLine2());
        }

        [Fact]
        public void MuxerLinesFollowContainerAndTracks()
        {
            // Tracks are added video first, then audio, and only those with encode set.
            Settings s = Make("in.avs", 0, 0, "None");
            s.output = "o.mp4";
            s.tVideo.encode = true;
            s.tVideo.output = "v.mp4";
            s.tAudio.encode = true;
            s.tAudio.output = "a.aac";
            output mp4 = new output(s);
            Assert.Equal("MP4Box.exe", mp4.GetCmdApp());
            Assert.Equal("-new \"o.mp4\" -add \"v.mp4\" -add \"a.aac\" ", mp4.GetCmdLine1());

            // For MKV the muxer is mkvmerge from the mkv subfolder, and the output name is used as
            // given, extension unchanged.
            s.container = AnimeUtility.MKV;
            s.tAudio.encode = false;
            output mkv = new output(s);
            Assert.Equal("mkv" + Path.DirectorySeparatorChar + "mkvmerge.exe", mkv.GetCmdApp());
            Assert.Equal("-o \"o.mp4\" \"v.mp4\" ", mkv.GetCmdLine1());
        }

        [Fact]
        public void OutputParserReadsProgressLines()
        {
            // Worked line: the frame count 12, the total 200, the bracketed 6.00% and the 29.97
            // fps are each read from their own field.
            string x264 = "encoded frames: 12/200 (6.00%), 29.97 fps";
            Assert.Equal(6.0, OutputParser.X264getPercentage(x264));
            Assert.Equal(12, OutputParser.X264getFrameNumber(x264));
            Assert.Equal(200, OutputParser.X264getFrameTotal(x264));
            Assert.Equal(29.97, OutputParser.X264getFPS(x264));
            // MP4Box progress comes from the bracketed fraction, 50/100 giving 50; mkvmerge's is
            // the number before the percent sign.
            Assert.Equal(50.0, OutputParser.MP4BoxGetPercentage("Importing: |=====     | (50/100)"));
            Assert.Equal(45.0, OutputParser.MkvMergeGetPercentage("progress: 45%"));
            Assert.Equal(97.16, OutputParser.BePipeGetProgress("97.16%"));

            // bepipe parsing returns 0 when there is no percent sign or no number before it,
            // instead of throwing.
            Assert.Equal(0, OutputParser.BePipeGetProgress("no percent sign"));
            Assert.Equal(0, OutputParser.BePipeGetProgress("done %"));
            // The x264 and mkvmerge parsers do throw on lines without their pattern, so any other
            // line passed to them ends in these exceptions.
            Assert.Throws<ArgumentOutOfRangeException>(() => OutputParser.X264getPercentage("x264 [info]: profile High"));
            Assert.Throws<FormatException>(() => OutputParser.MkvMergeGetPercentage("progress: n/a%"));
        }

        [Fact]
        public void StepCheckNotifiesAnErrorWhenTheExpectedFileIsMissing()
        {
            using (Form form = new Form())
            {
                Settings s = Make("in.avs", 0, 0, "None");
                s.tAudio.output = folder + "out.aac";
                // Notifications are collected in the order they are raised.
                CLIProcessor processor = new CLIProcessor(s, form);
                List<NotifierEventArgs> events = new List<NotifierEventArgs>();
                processor.ProcessorNotification += events.Add;

                // Step 2 is the audio step: its check looks for tAudio.output and reports
                // ErrorAudio when the file is absent.
                Call(processor, "VerifyEncoding", 2);
                Assert.Equal(NotifierEventArgs.EventType.Error, events[0].Type);
                Assert.Equal(xAnimeStrings.ErrorAudio, events[0].Message);

                // With the file there, the chain moves on; video is off, so to the muxer (missing here).
                File.WriteAllText("out.aac", "");
                // The step number is set back to 2 so the second check starts from the audio step
                // again.
                Set(processor, "EncodingStepNumber", 2);
                Call(processor, "VerifyEncoding", 2);
                // The count jumps straight from 2 to 5, and the last notification names the
                // muxer's program.
                Assert.Equal(5, Get<int>(processor, "EncodingStepNumber"));
                Assert.Equal(xAnimeStrings.FileMissing + "MP4Box.exe", events[events.Count - 1].Message);
            }
        }

        /// <summary>
        /// Writes a private instance field by name; GetField returns null for a wrong name, so a
        /// typo surfaces as a NullReferenceException rather than passing silently.
        /// </summary>
        private static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(o, value);
        }

        [Fact]
        public void BatchEncodersWriteOemBatchEndByExitCodeAndStopUnwatched()
        {
            using (Form form = new Form())
            {
                Settings s = Make("in.avs", 0, 0, "None");
                s.bePipe_tmp_bat = folder + "_bepipe.bat";
                foreach (CLIEncoder encoder in new CLIEncoder[] { new CLIEncoderNero(s, form), new CLIEncoderEncAACPlus(s, form) })
                {
                    // Stop is called before anything has run and must not throw.
                    encoder.Stop();

                    // Each encoder writes the batch with @ as its first byte and the é of the path
                    // as a single byte, not UTF-8's two.
                    Call(encoder, "MakeBePipeBat", "\"C:\\Vidéos\\bepipe.exe\"");
                    byte[] bat = File.ReadAllBytes("_bepipe.bat");
                    Assert.Equal((byte)'@', bat[0]);
                    // é in the Western OEM code pages (437, 850)
                    Assert.Contains((byte)0x82, bat);

                    List<NotifierEventArgs> events = new List<NotifierEventArgs>();
                    encoder.EncoderNotification += events.Add;
                    // A process that has already exited with status 3 is planted as calcProc and
                    // the exit handler is called directly, so no encoder program runs.
                    Process failed = Process.Start("/bin/sh", "-c \"exit 3\"");
                    failed.WaitForExit();
                    Set(encoder, "calcProc", failed);
                    Call(encoder, "calcProc_Exited", failed, EventArgs.Empty);
                    // A non-zero exit ends in Error, and no Done appears anywhere among the
                    // notifications.
                    Assert.Equal(NotifierEventArgs.EventType.Error, events[events.Count - 1].Type);
                    Assert.DoesNotContain(events, e => e.Type == NotifierEventArgs.EventType.Done);
                }
            }
        }

        /// <summary>
        /// Runs an encoder against a shell script written as tool.sh and made executable, then
        /// returns the notifications once Done or Error appears; if PumpUntil never sees either,
        /// the test fails.
        /// </summary>
        private List<NotifierEventArgs> RunEncoder(CLIEncoder encoder, string script)
        {
            File.WriteAllText("tool.sh", "#!/bin/sh\n" + script + "\n");
            Process.Start("chmod", "+x tool.sh").WaitForExit();
            List<NotifierEventArgs> events = new List<NotifierEventArgs>();
            encoder.EncoderNotification += events.Add;
            encoder.OutputReceived += delegate { };
            encoder.InfoReceived += delegate { };
            encoder.EncodingFailedOrCanceled += delegate { };
            encoder.FileName = folder + "tool.sh";
            encoder.FileParams = "";
            encoder.Start();
            Assert.True(PumpUntil(() => events.Exists(e => e.Type == NotifierEventArgs.EventType.Done || e.Type == NotifierEventArgs.EventType.Error)));
            return events;
        }

        [Fact]
        public void EncodersReportProgressAndEndByExitCode()
        {
            using (Form form = new Form())
            {
                // Reading Handle creates the window handle, which Control.Invoke needs to carry
                // calls from the reader threads back to this thread.
                IntPtr handle = form.Handle;
                Settings s = Make("in.avs", 0, 0, "None");
                // x264 writes its progress to stderr, and the 50.00% line surfaces as a Progress
                // notification of 50.
                List<NotifierEventArgs> x264 = RunEncoder(new CLIEncoderX264(s, form), "echo 'encoded frames: 50/100 (50.00%), 10 fps' >&2; exit 0");
                Assert.Contains(x264, e => e.Type == NotifierEventArgs.EventType.Progress && e.Progress == 50);
                Assert.Equal(NotifierEventArgs.EventType.Done, x264[x264.Count - 1].Type);

                // MP4Box progress is read from stdout; exit code 1 ends in ErrorMuxing even after
                // progress was shown.
                List<NotifierEventArgs> failed = RunEncoder(new CLIEncoderMP4Box(s, form), "echo 'Importing: |==  | (25/100)'; exit 1");
                Assert.Contains(failed, e => e.Type == NotifierEventArgs.EventType.Progress && e.Progress == 25);
                Assert.Equal(xAnimeStrings.ErrorMuxing, failed[failed.Count - 1].Message);
                Assert.DoesNotContain(failed, e => e.Type == NotifierEventArgs.EventType.Done);

                // Exit code 0 ends in Done.
                List<NotifierEventArgs> muxed = RunEncoder(new CLIEncoderMP4Box(s, form), "echo 'Saving o.mp4: 0.500 secs Interleaving'; exit 0");
                Assert.Equal(NotifierEventArgs.EventType.Done, muxed[muxed.Count - 1].Type);
            }
        }
    }
}
