using System;
using System.Text;
using xAnime.CLI;

namespace xAnime
{
    /// <summary>
    /// Builds the two command lines of the audio step: phase one decodes to a temporary WAV, phase
    /// two encodes to AAC. Everything is built once in the constructor, so later changes to
    /// Settings are not picked up.
    /// </summary>
    class AacCommandBuilder
    {
        private Settings oSettings;

        /// <summary>
        /// Private Strings to be used for building the command line.
        /// </summary>
        private string sCmdLine1 = "";
        private string sCmdLine2 = "";
        private string sCmdApp1 = "avs2wav.exe";
        private string sCmdApp2 = "";

        public AacCommandBuilder(Settings oSourceSettings)
        {
            oSettings = oSourceSettings;
            // BuildCLI writes oSettings.source_tmp_wav as a side effect, so constructing this
            // object modifies the Settings it was given.
            BuildCLI();
        }

        /// <summary>
        /// Framework for building the command line arguments for decoding the audio to wav ,
        /// and then for multiple encoding options.
        /// 
        /// The first phase decodes the audio input with avs2wav into a temporary wav file,
        /// the second phase passes the audio over to an Encoder.
        /// </summary>
        private void BuildCLI()
        {
            // Must run before the encoder switch, because it sets source_tmp_wav, which the
            // enc_aacPlus command lines read.
            sCmdLine1 = aac_wav();
                
            
            /**
             * enables Encoding Options depending on the Encoding mode selected in User Interface
             * and regarding the Profile selected.
             */

            switch (oSettings.aEncoderType)
            {

                case 0: //case for bepiped_eac3gui
                    SwitchToBePipedEACP();
                    break;
                case 1: // case for bepiped_nero
                    SwitchToBePipedNero();
                    break;
                case 2: // case for eac3gui encoding
                    SwitchToEACP();
                    break;

            }


        }

        /// <summary>
        /// turns on the eac3g2 based encoding modes.
        /// </summary>
        private void SwitchToEACP()
        {

            sCmdApp2 = "enc_aacPlus.exe";
            switch (oSettings.profile)
            {

                case 0:
                    sCmdLine2 = EACP_aac_pc();
                    break;
                case 1:
                    sCmdLine2 = EACP_aac_ipod();
                    break;

            }

        }

        /// <summary>
        /// turns on the Nero bepiped encoding modes.
        /// </summary>
        private void SwitchToBePipedNero()
        {

            sCmdApp2 = oSettings.sAppPath + "\\bepipe.exe";
            switch (oSettings.profile)
            {

                case 0:
                    sCmdLine2 = Nero_aac_pc();
                    break;
                case 1:
                    sCmdLine2 = Nero_aac_ipod();
                    break;

            }


        }
        /// <summary>
        /// turns on the eac3g2 bepiped encoding modes.
        /// </summary>
        private void SwitchToBePipedEACP()
        {

            sCmdApp2 = oSettings.sAppPath + "\\bepipe.exe";
            switch (oSettings.profile)
            {

                case 0:
                    sCmdLine2 = BepipeEACP_aac_PC();
                    break;
                case 1:
                    sCmdLine2 = BepipeEACP_aac_ipod();
                    break;

            }


        }


        #region SecondPhase Getters
        
        public string GetCmdApp1()
        {
            return sCmdApp1;
        }
        public string GetCmdApp2()
        {


                return sCmdApp2;
            
        }
        #endregion


        #region FirstPhase Getters
        

        public string GetCmdLine1()
        {
            return sCmdLine1;
        }

        #endregion

        #region SecondPhase Getters
        
        public string GetCmdLine2()
        {
          

            return sCmdLine2;
        }
        #endregion



        #region Encoding Modes

        private  string aac_wav()
        {

            // tempfolder is joined without a separator, so it must end in one, e.g. "C:\tmp\"
            // gives "C:\tmp\out.wav".
            string tmp = "\"" + oSettings.tAudio.source + "\" \"" + oSettings.tempfolder + "out.wav\" ";
            oSettings.source_tmp_wav = oSettings.tempfolder + "out.wav";
            return tmp; 
        }

        
        /// <summary>
        /// Regular mode, produces faac compliant aac streams for the max compatibility wave
        /// </summary>
        private string EACP_aac_pc()
        {
            // Convert.ToInt16 throws if the bitrate cannot be converted to Int16.
            Int16 bit = Convert.ToInt16(oSettings.aBitrate);

            // Bitrate is given in kbit/s; appending "000" turns 128 into "128000" bit/s.
            string tmp = "\"" + oSettings.source_tmp_wav + "\" \"" + oSettings.tAudio.output + "\"  --cbr " + oSettings.aBitrate + "000 ";
            
            // Up to 48 no profile flag is added, 49 to 96 adds --nops, and above 96 adds --lc.
            // E.g. 64 gets --nops and 128 gets --lc.
            if (bit > 48)
            {

                if (bit <= 96)
                {
                    tmp = tmp +  "--nops ";
                }
                else
                {
                    tmp = tmp + "--lc ";
                }

            }
            return tmp;
        }

        /// <summary>
        /// LC only --lc , produces faac compliant aac streams for the max compatibility wave
        /// </summary>
        private string EACP_aac_ipod()
        {

            string tmp = "\"" + oSettings.source_tmp_wav + "\" \"" + oSettings.tAudio.output + "\"  --cbr " + oSettings.aBitrate + "000 ";
            

           
                // The iPod profile always adds --lc, whatever the bitrate.
                tmp = tmp + "--lc ";

           
        
            return tmp;
        }


        private string Nero_aac_pc()
        {
            Int16 bit = Convert.ToInt16(oSettings.aBitrate);
            string source = oSettings.source_audio_avs;

            // The script text sits inside double quotes, so the path within it is delimited by ^.
            // Everything after the pipe is the encoder, which reads standard input through "-if
            // -".
            string tmp = "--script \"Import(^" + source + "^)\"   | neroAacEnc.exe -ignorelength -cbr " + oSettings.aBitrate + "000 -if - -of \"" + oSettings.tAudio.output + "\" ";
           

            return tmp;
        }

        /// <summary>
        /// Same arguments as Nero_aac_pc; the profile does not change the Nero command.
        /// </summary>
        private string Nero_aac_ipod()
        {

            string source = oSettings.source_audio_avs;
            string tmp = "--script \"Import(^" + source + "^)\"   | neroAacEnc.exe -ignorelength -cbr " + oSettings.aBitrate + "000 -if - -of \"" + oSettings.tAudio.output + "\" ";
           

            return tmp;
        }



        private string BepipeEACP_aac_PC()
        {
            Int16 bit = Convert.ToInt16(oSettings.aBitrate);
            string source = oSettings.source_audio_avs;

            string tmp = "--script \"Import(^" + source + "^)\"   | enc_aacPlus.exe - " + '"' + oSettings.tAudio.output + '"' + " --cbr " + oSettings.aBitrate + "000 ";

            

            // Same thresholds as EACP_aac_pc; keep both in step.
            if (bit > 48)
            {

                if (bit <= 96)
                {
                    tmp = tmp + "--nops ";
                }
                else
                {
                    tmp = tmp + "--lc ";
                }

            }
            return tmp;
        }

        private string BepipeEACP_aac_ipod()
        {

            string source = oSettings.source_audio_avs;

            string tmp = "--script \"Import(^" + source + "^)\"   | enc_aacPlus.exe - " + '"' + oSettings.tAudio.output + '"' + " --cbr " + oSettings.aBitrate + "000 ";
           
              tmp = tmp + "--lc ";



            return tmp;
        }

        #endregion
    }

}
