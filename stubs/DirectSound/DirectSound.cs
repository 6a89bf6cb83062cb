// Stand-in for Managed DirectX's DirectSound: a plain stand-in for the sound device, not a sound
// library. It holds only the members that Rillenputz calls. One device (the default one) is listed;
// a buffer keeps the bytes written into it, and after Play its play cursor runs on with the clock at
// the format's bytes per second, so that the preview's timer sees it move. Nothing is heard.
using System;
using System.Collections;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
	public enum CooperativeLevel { Priority }
	public enum LockFlag { None }
	public enum BufferPlayFlags { Looping }

	public struct DeviceInformation
	{
		public string Description;
		public Guid DriverGuid;
	}

	public class DevicesCollection : IEnumerable
	{
		public IEnumerator GetEnumerator()
		{
			DeviceInformation standard = new DeviceInformation();
			standard.Description = "Primärer Soundtreiber";
			standard.DriverGuid = Guid.Empty;
			return new DeviceInformation[] { standard }.GetEnumerator();
		}
	}

	public class Device
	{
		public Device() : this(Guid.Empty) { }
		public Device(Guid Treiber) { }
		public void SetCooperativeLevel(Control Besitzer, CooperativeLevel Stufe) { }
	}

	public class WaveFormat
	{
		public short Channels;
		public short BlockAlign;
		public int SamplesPerSecond;
		public int AverageBytesPerSecond;
		public short BitsPerSample;
	}

	public class BufferDescription
	{
		public WaveFormat Format;
		public bool GlobalFocus, ControlPan, ControlVolume, CanGetCurrentPosition;
		public int BufferBytes;
		public BufferDescription(WaveFormat Format) { this.Format = Format; }
	}

	public class BufferStatus
	{
		public bool Playing;
	}

	public class SecondaryBuffer : IDisposable
	{
		private readonly byte[] daten;
		private readonly WaveFormat format;
		private int startPosition = 0;
		private DateTime startZeit;
		private bool spielt = false;

		public SecondaryBuffer(BufferDescription Beschreibung, Device Gerät)
		{
			format = Beschreibung.Format;
			daten = new byte[Beschreibung.BufferBytes];
		}

		public WaveFormat Format { get { return format; } }

		public BufferStatus Status { get { BufferStatus s = new BufferStatus(); s.Playing = spielt; return s; } }

		// The play cursor: where Play started, plus the bytes the clock has run through since,
		// whole sample frames only, wrapping at the buffer's end.
		public int PlayPosition
		{
			get
			{
				if (!spielt)
					return startPosition;
				long bytes = (long)((DateTime.Now - startZeit).TotalSeconds * format.AverageBytesPerSecond);
				bytes -= bytes % Math.Max(1, (int)format.BlockAlign);
				return (int)((startPosition + bytes) % daten.Length);
			}
		}

		// The write cursor stands 10 ms ahead of the play cursor while playing.
		public int WritePosition
		{
			get
			{
				if (!spielt)
					return PlayPosition;
				int vorlauf = format.AverageBytesPerSecond / 100;
				vorlauf -= vorlauf % Math.Max(1, (int)format.BlockAlign);
				return (PlayPosition + vorlauf) % daten.Length;
			}
		}

		public void Write(int Position, Array Quelle, LockFlag Flags)
		{
			int länge = Math.Min(Buffer.ByteLength(Quelle), daten.Length);
			int bisEnde = Math.Min(länge, daten.Length - Position);
			Buffer.BlockCopy(Quelle, 0, daten, Position, bisEnde);
			Buffer.BlockCopy(Quelle, bisEnde, daten, 0, länge - bisEnde);
		}

		public void Play(int Priorität, BufferPlayFlags Flags)
		{
			if (spielt)
				return;
			startZeit = DateTime.Now;
			spielt = true;
		}

		public void Stop()
		{
			startPosition = PlayPosition;
			spielt = false;
		}

		public void Dispose()
		{
			spielt = false;
		}
	}
}
