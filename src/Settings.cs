/*
 * Holds tool locations and job settings as plain structs, along with enums for info kinds, info
 * options and stream kinds. Settings is a struct, so each encoder receives its own copy.
 */
using xAnime;

namespace xAnime
{
    public struct ToolPaths
    {
        public string MediaInfoDll;
        public string MediaInfoWrapperDll;
        public string Nero;
        public string Enc_aacplus;
        public string Enc_aacplusDll;
        public string bepipe;
        public string avs2wav;
        public string x264;
        public string MkvMerge;
        public string MP4Box;
    }

	public struct Settings
	{
		public string sVersion;
		public string sAppPath;
		public bool bAnalyzed;
		public string source;
		public string source_avs;
		public string source_video_avs;
		public string source_audio_avs;
		public string source_tmp_wav;
		/// <summary>
		/// Batch file that the encoder rewrites on every run.
		/// </summary>
		public string bePipe_tmp_bat;
		public string output;
		public string tempfolder;
		public string outputFolder;
		public Track tVideo;
		public Track tAudio;
		public Track tSubtitle;
		public int profile;
		public int container;
		public int vQuality;
		public string vBitrate;
		public string aBitrate;
		public int aEncoderType;
        public int fFieldOps;
        public string fResize;
	}

	public enum InfoKind
	{
		Name,
		Text,
		Measure,
		Options,
		NameText,
		MeasureText,
		Info,
		HowTo
	}

	public enum InfoOptions
	{
		ShowInInform,
		Support,
		ShowInSupported,
		TypeOfValue
	}

	public enum StreamKind
	{
		General,
		Video,
		Audio,
		Text,
		Chapters,
		Image
	}
}
