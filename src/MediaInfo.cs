/*
 * Holds details of one media stream as a value type: paths, language, codec and video or audio
 * properties.
 */
using System.Diagnostics;
using System.Timers;

namespace xAnime
{
    public delegate void DataReceivedHandler(object sender, DataReceivedEventArgs e);

    public struct Track
    {
        public bool encode;
        public string source;
        public string output;
		public string language;
		public string codec;
		public float fps;
		public float aspectratio;
		public short width;
		public short height;
		public short channel;
		public bool bIsSBR;
    }
}
