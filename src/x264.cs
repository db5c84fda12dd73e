/*
 * Builds the two command lines of a two-pass x264 encode from Settings once, in the constructor,
 * and the getters return those cached strings. Both passes start with the same rate and threading
 * options, then add profile options chosen by profile (0 pc, 1 ipod). The second pass also adds
 * quality options chosen by vQuality. The first pass writes to NUL and the second to
 * tVideo.output, and both end with the quoted tVideo.source path.
 */
using System;

namespace xAnime
{
    class x264
    {
        private Settings oSettings;

        private string sCmdLine1 = "";
        private string sCmdLine2 = "";
        private string sCmdApp = "x264.exe";



        public x264(Settings oSourceSettings)
        {
            oSettings = oSourceSettings;
            // Settings are read only here; changing them later does not alter the returned command
            // lines.
            BuildCLI();
        }



        private void BuildCLI()
        {

            // アプリ名は固定

            // 1st をビルド
            sCmdLine1 = this.pc_base();
            // Both passes begin with identical base options.
            sCmdLine2 = this.pc_base();

            // プロファイルによる分岐
            switch (oSettings.profile)
            {
                case 0: // pc

                    sCmdLine1 += this.pc_1st_pass();
                    sCmdLine1 += "--pass 1 ";

                    // A vQuality outside 0 to 2 adds no quality options but still adds --pass 2.
                    // With profile 0 and vQuality 1, the second line gets the common options, then
                    // "--subme 7 --ref 12 --trellis 1 --pass 2 ".
                    switch (oSettings.vQuality)
                    {
                        case 0:
                            sCmdLine2 += this.pc_low();
                            break;
                        case 1:
                            sCmdLine2 += this.pc_medium();
                            break;
                        case 2:
                            sCmdLine2 += this.pc_high();
                            break;
                    }
                    sCmdLine2 += "--pass 2 ";

                    break;

                case 1: // ipod

                    sCmdLine1 += this.ipod_1st_pass();
                    sCmdLine1 += "--pass 1 ";

                    switch (oSettings.vQuality)
                    {
                        case 0:
                            sCmdLine2 += this.ipod_low();
                            break;
                        case 1:
                            sCmdLine2 += this.ipod_medium();
                            break;
                        case 2:
                            sCmdLine2 += this.ipod_high();
                            break;
                    }

                    sCmdLine2 += "--pass 2 ";

                    break;
            }



            // Out NUL
            sCmdLine1 += "-o \"NUL:\" ";

            // Out File
            sCmdLine2 += "-o \"" + oSettings.tVideo.output + "\" ";



            // Source ファイル名をCLIに付加
            // @@1st
            sCmdLine1 += "\"" + oSettings.tVideo.source + "\" ";
            // @@2nd pass
            sCmdLine2 += "\"" + oSettings.tVideo.source + "\" ";


        }

        /// <summary>
        /// Returns the executable name only, without a path.
        /// </summary>
        public string GetCmdApp() { return (this.sCmdApp); }
        public string GetCmdLine1() { return (this.sCmdLine1); }
        public string GetCmdLine2() { return (this.sCmdLine2); }



        // Profile Common Option

        private string pc_base()
        {
            // Every option is added with a trailing space so the pieces can be joined directly. On
            // a machine with 8 logical processors this part ends with "--threads 8 ".
            string s = "";

            /*--bitrate*/
            s += "--bitrate " + oSettings.vBitrate + " ";

            s += "--no-fast-pskip ";

            s += "--no-psnr ";

            // This option is to make x264 print a current progress in a batch scheme friendly format
            s += "--progress ";

            // For x264 to use thread buffered input.
            // It will be slightly faster, but increase memory usage
            s += "--thread-input ";

            // for Multi Processer
            s += "--threads " + Environment.ProcessorCount + " ";

            return (s);
        }


        // 1st Pass

        private string pc_1st_pass()
        {
            // Shares the keyframe interval, B-frame, weightb and filter options of
            // pc_2nd_pass_common, so the two passes agree on these.
            string s = "";

            /* for 14pass */
            s += "--min-keyint 24 ";
            s += "--keyint 480 ";

            s += "--bime ";

            s += "--direct \"auto\" ";

            s += "--weightb ";

            s += "--bframes 3 ";

            s += "--filter 1:1 ";

            // 高速化のため
            s += "--me \"dia\" ";
            s += "--subme 1 ";
            s += "--ref 0 ";
            s += "--analyse \"none\" ";

            return (s);
        }


        private string pc_2nd_pass_common()
        {
            // Leaves subme, ref and trellis to pc_low, pc_medium and pc_high.
            string s = "";

            /* for 14pass */
            s += "--min-keyint 24 ";
            s += "--keyint 480 ";

            s += "--bime ";

            s += "--direct \"auto\" ";

            s += "--weightb ";

            s += "--bframes 3 ";

            s += "--filter 1:1 ";


            s += "--me \"umh\" ";
            s += "--8x8dct ";
            s += "--analyse \"all\" ";
            s += "--b-rdo ";
            s += "--mixed-refs ";

            return (s);
        }


        private string pc_low()
        {
            string s = this.pc_2nd_pass_common();
            // Quality steps for subme, ref and trellis are low 6/8/1, medium 7/12/1 and high
            // 7/16/2; the ipod methods use the same table.
            s += "--subme 6 ";
            s += "--ref 8 ";
            s += "--trellis 1 ";

            return (s);
        }

        private string pc_medium()
        {
            string s = this.pc_2nd_pass_common();

            s += "--subme 7 ";
            s += "--ref 12 ";
            s += "--trellis 1 ";

            return (s);
        }

        private string pc_high()
        {
            string s = this.pc_2nd_pass_common();

            s += "--subme 7 ";
            s += "--ref 16 ";
            s += "--trellis 2 ";

            return (s);
        }









        // ipod用

        private string ipod_1st_pass()
        {
            // Unlike the pc first pass, it uses no B-frames, no weightb and filter 0:0, and adds
            // --nr 150, --level 1.3 and --no-cabac.
            string s = "";

            /* for 14pass */
            s += "--min-keyint 24 ";
            s += "--keyint 480 ";

            s += "--bime ";

            s += "--direct \"auto\" ";

            s += "--bframes 0 ";

            s += "--filter 0:0 ";

            // 高速化のため
            s += "--me \"dia\" ";
            s += "--subme 1 ";
            s += "--ref 0 ";
            s += "--analyse \"none\" ";

            s += "--nr 150 ";
            s += "--level 1.3 ";

            s += "--no-cabac ";

            return (s);
        }


        private string ipod_2nd_pass_common()
        {
            // Matches ipod_1st_pass apart from the motion search and analysis options, and omits
            // the --8x8dct, --b-rdo and --mixed-refs of the pc second pass.
            string s = "";

            /* for 14pass */
            s += "--min-keyint 24 ";
            s += "--keyint 480 ";

            s += "--bime ";

            s += "--direct \"auto\" ";

            s += "--bframes 0 ";

            s += "--filter 0:0 ";


            s += "--me \"umh\" ";
            s += "--analyse \"all\" ";

            s += "--nr 150 ";
            s += "--level 1.3 ";

            s += "--no-cabac ";

            return (s);
        }


        private string ipod_low()
        {
            string s = this.ipod_2nd_pass_common();

            s += "--subme 6 ";
            s += "--ref 8 ";
            s += "--trellis 1 ";


            return (s);
        }

        private string ipod_medium()
        {
            string s = this.ipod_2nd_pass_common();

            s += "--subme 7 ";
            s += "--ref 12 ";
            s += "--trellis 1 ";


            return (s);
        }

        private string ipod_high()
        {
            string s = this.ipod_2nd_pass_common();

            s += "--subme 7 ";
            s += "--ref 16 ";
            s += "--trellis 2 ";


            return (s);
        }







    }
}
