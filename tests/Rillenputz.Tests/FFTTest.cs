/*
 * Checks the FFT class with "kein" passed for both window names. A forward and inverse pass must
 * return random stereo data, folded magnitudes must show each channel's pure tone at its bin and
 * amplitude, and blocks of the wrong length must throw. The assembly attribute turns off parallel
 * runs for all tests, since Form1Test changes the process working directory.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rillenputz.Tests
{
	public class FFTTest
	{
		[Fact]
		public void HinUndZurückOhneFensterGibtDieDatenWieder()
		{
			var fft = new Transformationen.FFT.FFT(64, "kein", "kein");
			var zufall = new Random(3);
			var daten = new double[64, 2];
			for (int i = 0; i < 64; i++)
			{
				daten[i, 0] = zufall.Next(-30000, 30000);
				daten[i, 1] = zufall.Next(-30000, 30000);
			}
			double[,] zurück = fft.TransformierenInvers(fft.Transformieren(daten));
			for (int i = 0; i < 64; i++)
			{
				Assert.Equal(daten[i, 0], zurück[i, 0], 6);
				Assert.Equal(daten[i, 1], zurück[i, 1], 6);
			}
		}

		[Fact]
		public void SinusZeigtSeineAmplitudeImRichtigenBin()
		{
			const int N = 1024;
			var fft = new Transformationen.FFT.FFT(N, "kein", "kein");
			var daten = new double[N, 2];
			for (int i = 0; i < N; i++)
			{
				daten[i, 0] = 1000 * Math.Sin(2 * Math.PI * 50 * i / N);
				daten[i, 1] = 300 * Math.Cos(2 * Math.PI * 7 * i / N);
			}
			// 50 cycles per 1024 samples on channel 0 and 7 cycles on channel 1 land in bins 50
			// and 7 with their peak amplitudes 1000 and 300. Bin 51 stays 0 because each tone fits
			// the block exactly.
			double[] gefaltet = fft.FFT_BetragFalten(fft.FFT_Betrag(fft.Transformieren(daten)));
			Assert.Equal(1000, gefaltet[50], 6);
			Assert.Equal(300, gefaltet[7], 6);
			Assert.Equal(0, gefaltet[51], 6);
		}

		[Fact]
		public void FalscheLängeWirftEineAusnahme()
		{
			var fft = new Transformationen.FFT.FFT(64, "kein", "kein");
			// Assert.Throws needs exactly the type Exception, not a subclass.
			Assert.Throws<Exception>(() => fft.Transformieren(new double[32, 2]));
			Assert.Throws<Exception>(() => fft.TransformierenInvers(new double[128, 2]));
		}
	}
}
