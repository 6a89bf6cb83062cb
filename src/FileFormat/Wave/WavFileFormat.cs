/*
 * Reads and writes the header of a RIFF WAVE file. WAV_Format_lesen searches the start of a file
 * for the RIFF, fmt and data tags and fills the private fields behind the read-only properties. It
 * throws if a tag is missing or the type is not WAVE. WAV_Format_schreiben builds a 64-byte header
 * from those same fields plus a given data length. A read or setting Channels must therefore come
 * first, or a fresh instance writes zeros. Each method closes any stream left in Datei before
 * opening its own.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.DirectX.DirectSound;

namespace FileFormat.Wave
{	
	public class WavFileFormat
	{
        #region Eigenschaften

        /// <summary>
        /// Holds the RIFF size field plus 8. This is the size the header claims for the whole file,
        /// not the length measured on disk.
        /// </summary>
        public int File_Length
        {
            get { return lengthFile; }
        }
        /// <summary>
        /// Computed after reading as channels * bitsPerSample / 8, not taken from the file. The
        /// value stored in that slot of the file is exposed as BytesPerSample.
        /// </summary>
        public int BlockAlign
        {
            get { return blockAlign; }
        }
        public int Channels
        {
            get { return channels; }
            set { channels = value; }
        }
        public int SamplesPerSecond
        {
            get { return samplesPerSecond; }
        }
        public int BytesPerSecond
        {
            get { return bytesPerSecond; }
        }
        public int BytesPerSample
        {
            get { return bytesPerSample; }
        }
        public int BitsPerSample
        {
            get { return bitsPerSample; }
        }
        /// <summary>
        /// Offset of the first audio byte: the data tag position plus 8 for the tag and its size
        /// field. For a header from WAV_Format_schreiben this is 64.
        /// </summary>
        public int WaveBeginn
        {
            get { return waveBeginn; }
        }
        public int WaveLength
        {
            get { return waveLength; }
        }

        #endregion //Eigenschaften

        #region private Variablendeklarationen

        private int lengthFile = 0;
        private int blockAlign = 0;
        private int channels = 0;
        private int samplesPerSecond = 0;
        private int bytesPerSecond = 0;
        private int bytesPerSample = 0;
        private int bitsPerSample = 0;
        private int waveBeginn = 0;
        private int waveLength = 0;
        /// <summary>
        /// The four bytes after the RIFF size, compared at the end with the WAVE value.
        /// </summary>
        private int datei_Typ = 0;
        /// <summary>
        /// Each flag is set when its tag is found; the read succeeds only if all three are true.
        /// </summary>
        private bool RIFF = false;
        private bool fmt = false;
        private bool data = false;
        private FileStream Datei = null;

		#endregion //private Variablendeklarationen

		#region Konstruktoren, static

		public WavFileFormat()
		{

		}

		#endregion //Konstruktoren, static

		#region öffentliche Methoden

		public void WAV_Format_lesen(string FileName)
		{
			if (Datei != null) Datei.Close();

			bitsPerSample = 0;
			blockAlign = 0;
			channels = 0;
			samplesPerSecond = 0;
			RIFF = false;
			fmt = false;
			data = false;
			byte[] b = new byte[4];

			Datei = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.Read, 32768, false);
			Datei.Seek(0, SeekOrigin.Begin);

			// Each tag is searched byte by byte from offset 0 to 8192 inclusive, independently of
			// the other searches. The chunks may appear in any order but must start within the
			// first 8193 bytes.
			for (int StartByte = 0; StartByte <= 8192; StartByte++)
			{
				Datei.Seek(StartByte, SeekOrigin.Begin);
				Datei.Read(b, 0, b.Length);
				if (b[0] == 82 && b[1] == 73 && b[2] == 70 && b[3] == 70)
				{
					Datei.Seek(StartByte + 4, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					// Little-endian 32-bit size; adding 8 counts the tag and size field
					// themselves. Example: bytes 36 0 0 0 give 44.
					lengthFile = b[0] + (256 * b[1]) + (65536 * b[2]) + (16777216 * b[3]) + 8;
					Datei.Seek(StartByte + 8, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					datei_Typ = (b[0] + (256 * b[1]) + (65536 * b[2]) + (16777216 * b[3]));
					RIFF = true;
					break;
				}
			}
			for (int StartByte = 0; StartByte <= 8192; StartByte++)
			{
				Datei.Seek(StartByte, SeekOrigin.Begin);
				Datei.Read(b, 0, b.Length);
				if (b[0] == 102 && b[1] == 109 && b[2] == 116 && b[3] == 32)
				{
					// Offsets are relative to the tag. The chunk size sits at +4 and the format
					// code at +8, which is not read, so channels start at +10.
					Datei.Seek(StartByte + 10, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					channels = (b[0] + (256 * b[1]));
					Datei.Seek(StartByte + 12, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					samplesPerSecond = b[0] + (256 * b[1]) + (65536 * b[2]) + (16777216 * b[3]);
					Datei.Seek(StartByte + 16, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					bytesPerSecond = b[0] + (256 * b[1]) + (65536 * b[2]) + (16777216 * b[3]);
					Datei.Seek(StartByte + 20, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					bytesPerSample = b[0] + (256 * b[1]);
					Datei.Seek(StartByte + 22, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					bitsPerSample = b[0] + (256 * b[1]);
					fmt = true;
					break;
				}
			}
			for (int StartByte = 0; StartByte <= 8192; StartByte++)
			{
				Datei.Seek(StartByte, SeekOrigin.Begin);
				Datei.Read(b, 0, b.Length);
				if (b[0] == 100 && b[1] == 97 && b[2] == 116 && b[3] == 97)
				{
					waveBeginn = StartByte + 8;
					Datei.Seek(StartByte + 4, SeekOrigin.Begin);
					Datei.Read(b, 0, b.Length);
					waveLength = b[0] + (256 * b[1]) + (65536 * b[2]) + (16777216 * b[3]);
					data = true;
					break;
				}
			}
			blockAlign = channels * bitsPerSample / 8;
			Datei.Close();

			// The stream is already closed here, so a failed check leaves no file open. The fields
			// keep whatever the searches found.
			if (!(RIFF & fmt & data & datei_Typ == 1163280727)) //WAVE bzw 0x57415645
			{
				throw new Exception("Die gewählte Datei ist deffekt oder hat ein falsches Format!");
			}
		}
		public void WAV_Format_schreiben(string FileName, int DataLength)
		{
			if (Datei != null) Datei.Close();
			byte[] b = new byte[64];
			//RIFF-Signatur:
			b[0] = 82; //RIFF
			b[1] = 73;
			b[2] = 70;
			b[3] = 70;
			int dl;
			// The RIFF size counts everything after its own size field: the 56 header bytes from
			// offset 8 to 63 plus the audio data.
			dl = DataLength + 56;
			// Splits dl into four little-endian bytes by remainder and integer division;
			// Math.Ceiling leaves the whole values unchanged. Example: DataLength 1000 gives dl
			// 1056, stored as 32, 4, 0, 0.
			b[4] = (byte)Math.Ceiling((double)(dl % 16777216 % 65536 % 256));
			b[5] = (byte)Math.Ceiling((double)(dl % 16777216 % 65536 / 256));
			b[6] = (byte)Math.Ceiling((double)(dl % 16777216 / 65536));
			b[7] = (byte)Math.Ceiling((double)(dl / 16777216));
			b[8] = 87; //WAVE
			b[9] = 65;
			b[10] = 86;
			b[11] = 69;

			//fmt-Unterabschnitt
			b[12] = 102; //fmt 
			b[13] = 109;
			b[14] = 116;
			b[15] = 32;
			b[16] = 16; // Größe = 16 LSB first 16000000
			b[17] = 0;
			b[18] = 0;
			b[19] = 0;
			b[20] = 1; // Audio Format PCM
			b[21] = 0;
			b[22] = (byte)Math.Ceiling((double)(channels % 256));
			b[23] = (byte)Math.Ceiling((double)(channels / 256));
			b[24] = (byte)Math.Ceiling((double)(samplesPerSecond % 16777216 % 65536 % 256));
			b[25] = (byte)Math.Ceiling((double)(samplesPerSecond % 16777216 % 65536 / 256));
			b[26] = (byte)Math.Ceiling((double)(samplesPerSecond % 16777216 / 65536));
			b[27] = (byte)Math.Ceiling((double)(samplesPerSecond / 16777216));
			b[28] = (byte)Math.Ceiling((double)(bytesPerSecond % 16777216 % 65536 % 256));
			b[29] = (byte)Math.Ceiling((double)(bytesPerSecond % 16777216 % 65536 / 256));
			b[30] = (byte)Math.Ceiling((double)(bytesPerSecond % 16777216 / 65536));
			b[31] = (byte)Math.Ceiling((double)(bytesPerSecond / 16777216));
			b[32] = (byte)Math.Ceiling((double)(bytesPerSample % 256));
			b[33] = (byte)Math.Ceiling((double)(bytesPerSample / 256));
			b[34] = (byte)Math.Ceiling((double)(bitsPerSample % 256));
			b[35] = (byte)Math.Ceiling((double)(bitsPerSample / 256));

			//PAD-Unterabschnitt
			b[36] = 80; //PAD
			b[37] = 65;
			b[38] = 68;
			b[39] = 32;
			// A chunk size of 12 followed by zero bytes 44 to 55 puts the data tag at 56 and the
			// audio at 64.
			b[40] = 12;
			b[41] = 0;
			b[42] = 0;
			b[43] = 0;
			for (int i = 44; i < 56; i++) b[i] = 0; //0-Byte's

			//data-Unterabschnitt
			b[56] = 100; //data
			b[57] = 97;
			b[58] = 116;
			b[59] = 97;
			b[60] = (byte)Math.Ceiling((double)(DataLength % 16777216 % 65536 % 256));
			b[61] = (byte)Math.Ceiling((double)(DataLength % 16777216 % 65536 / 256));
			b[62] = (byte)Math.Ceiling((double)(DataLength % 16777216 / 65536));
			b[63] = (byte)Math.Ceiling((double)(DataLength / 16777216));

			// FileMode.Open needs an existing file. Only its first 64 bytes are overwritten;
			// nothing is truncated and no audio is written.
			Datei = new FileStream(FileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 64, false);
			Datei.Seek(0, SeekOrigin.Begin);
			Datei.Write(b, 0, b.Length);
			Datei.Close();
		}

		#endregion //öffentliche Methoden
	}
}
