/*
 * Tests three processing stages. DeclickerTest puts a six-sample click on a 440 Hz tone and passes
 * it through the wavelet transform, Entknacken and the inverse transform; it checks the output
 * near and far from the click with the filter on, with only the clicks kept, and with the filter
 * off. ArrayAnalyseTest checks smoothing with odd-length kernels and the straight-line envelopes
 * through local minima or maxima. DenoiserTest repeats the main window's spectral path: it
 * denoises the magnitude of a windowed FFT and rebuilds the block with the original phase, after
 * letting the threshold settle over repeated blocks.
 */
using System;
using System.Linq;
using Xunit;

namespace Rillenputz.Tests
{
	public class DeclickerTest
	{
		const int N = 4096;
		/// <summary>
		/// The wavelet transform is built for the same 4096 samples as the block it transforms.
		/// </summary>
		readonly Transformationen.Wavelet.WaveletDaubechies53 WaveTrans = new Transformationen.Wavelet.WaveletDaubechies53(N);
		readonly Filter.Declicker declick = new Filter.Declicker();
		readonly double[,] Sampels = new double[N, 2];

		public DeclickerTest()
		{
			// wie Form1 beim Öffnen: Empfindlichkeit 170, Breite 5
			declick.Empfindlichkeit = 170;
			declick.Knacklänge = 5;
			declick.KnacksHören = false;
			declick.Ein = true;
			for (int i = 0; i < N; i++)
			{
				Sampels[i, 0] = Ton(i);
				Sampels[i, 1] = Ton(i);
			}
			// Samples 2000 to 2005 get +15000 on the left and -12000 on the right, a click centred
			// near 2003.
			for (int i = 2000; i < 2006; i++)
			{
				Sampels[i, 0] += 15000;
				Sampels[i, 1] -= 12000;
			}
		}

		static double Ton(int i) { return 1000 * Math.Sin(2 * Math.PI * 440 * i / 44100.0); }

		double[,] Filtern() { return WaveTrans.TransformierenInvers(declick.Entknacken(WaveTrans.Transformieren(Sampels))); }

		/// <summary>
		/// Within 80 samples of 2003 the output may differ from the tone by up to 2000; outside it
		/// must match to 6 decimals.
		/// </summary>
		static bool Fern(int i) { return Math.Abs(i - 2003) > 80; }

		[Fact]
		public void KnackWirdEntferntUndDerTonBleibt()
		{
			double[,] aus = Filtern();
			for (int i = 0; i < N; i++)
			{
				if (!Fern(i))
				{
					Assert.InRange(aus[i, 0] - Ton(i), -2000, 2000);
					Assert.InRange(aus[i, 1] - Ton(i), -2000, 2000);
				}
				else
				{
					Assert.Equal(Ton(i), aus[i, 0], 6);
					Assert.Equal(Ton(i), aus[i, 1], 6);
				}
			}
		}

		[Fact]
		public void NurKlicksLiefertDasEntfernte()
		{
			// KnacksHören makes the filter return what it removed: near the click centre about the
			// added amplitude, and zero far away.
			declick.KnacksHören = true;
			double[,] aus = Filtern();
			Assert.InRange(aus[2003, 0], 12000, 16000);
			Assert.InRange(aus[2003, 1], -14000, -9000);
			for (int i = 0; i < N; i++)
				if (Fern(i))
					Assert.Equal(0, aus[i, 0], 6);
		}

		[Fact]
		public void AusGibtDenBlockUnverändert()
		{
			// With Ein false the inverse transform must give back the input block.
			declick.Ein = false;
			double[,] aus = Filtern();
			for (int i = 0; i < N; i++)
				Assert.Equal(Sampels[i, 0], aus[i, 0], 6);
		}
	}

	public class ArrayAnalyseTest
	{
		readonly ArrayMath.ArrayAnalyse analyse = new ArrayMath.ArrayAnalyse();

		[Fact]
		public void GlättungMitUngeraderLängeNutztJedenKoeffizienten()
		{
			double[] rampe = { 1, 2, 3, 4, 5, 6 };
			// A one-element kernel of 1 leaves the data unchanged.
			Assert.Equal(rampe, analyse.Glättung(rampe, new double[] { 1 }));
			// The kernel 0.25, 0.5, 0.25 maps a ramp onto itself at interior points, e.g. index 2:
			// 0.25·2 + 0.5·3 + 0.25·4 = 3; the edge points 0 and 5 are not checked. The matrix
			// overload smooths each column on its own, so the constant column stays 10.
			double[] glatt = analyse.Glättung(rampe, new double[] { 0.25, 0.5, 0.25 });
			var matrix = new double[6, 2];
			for (int i = 0; i < 6; i++) { matrix[i, 0] = rampe[i]; matrix[i, 1] = 10; }
			double[,] spalten = analyse.Glättung(matrix, new double[] { 0.25, 0.5, 0.25 });
			for (int i = 1; i < 5; i++)
			{
				Assert.Equal(rampe[i], glatt[i], 9);
				Assert.Equal(rampe[i], spalten[i, 0], 9);
				Assert.Equal(10, spalten[i, 1], 9);
			}
		}

		[Fact]
		public void ExtremaVerbindenVomErstenBisZumLetztenWert()
		{
			// Minima 1 (index 1) and 2 (index 3) are joined by a line giving 1.5 between them, and
			// the line then runs on to the last value, giving 2.5 and 3. The first value 5 stays
			// as the start point. With five values the last value 6 follows directly. For maxima,
			// 5 and 6 give 5.5, and 6 to the last 4 gives 5.
			Assert.Equal(new double[] { 5, 1, 1.5, 2, 2.5, 3 }, analyse.LocaleMinimaVerbinden(new double[] { 5, 1, 4, 2, 6, 3 }));
			Assert.Equal(new double[] { 5, 1, 1.5, 2, 6 }, analyse.LocaleMinimaVerbinden(new double[] { 5, 1, 4, 2, 6 }));
			Assert.Equal(new double[] { 1, 5, 5.5, 6, 5, 4 }, analyse.LocaleMaximaVerbinden(new double[] { 1, 5, 2, 6, 3, 4 }));
		}
	}

	public class DenoiserTest
	{
		const int N = 4096;
		/// <summary>
		/// A 4096-point FFT with "Cosinus Wurzel" passed for both window names, as in the main
		/// window.
		/// </summary>
		readonly Transformationen.FFT.FFT Transform = new Transformationen.FFT.FFT(N, "Cosinus Wurzel", "Cosinus Wurzel");
		readonly Filter.Denoiser denoiser = new Filter.Denoiser(N);
		readonly Random zufall = new Random(7);

		public DenoiserTest()
		{
			// wie Form1.RechenKlassenAbleiten mit den Startwerten der Regler
			denoiser.Glätten = 32;
			denoiser.Auflösung = 16;
			denoiser.SchwelleRegler = 40;
			denoiser.Steilheit = 40;
			denoiser.Rauschdämpfung = 20;
			denoiser.Anstieg = 50;
			denoiser.Abfall = 10;
			denoiser.Ein = true;
			denoiser.EQ_Ein = false;
		}

		double Rauschen(double sigma)
		{
			// Box–Muller normal noise with standard deviation sigma; 1 - NextDouble lies in (0,
			// 1], so the logarithm never sees 0.
			return sigma * Math.Sqrt(-2 * Math.Log(1 - zufall.NextDouble())) * Math.Cos(2 * Math.PI * zufall.NextDouble());
		}

		double[,] Block(double tonLinks, double rauschenLinks, double rauschenRechts)
		{
			var s = new double[N, 2];
			for (int i = 0; i < N; i++)
			{
				// 100 cycles per block put the left tone in bin 100 and its mirror N - 100; the
				// right channel gets noise only.
				s[i, 0] = tonLinks * Math.Sin(2 * Math.PI * 100 * i / N) + Rauschen(rauschenLinks);
				s[i, 1] = Rauschen(rauschenRechts);
			}
			return s;
		}

		// wie Form1.Filtern: Betrag entrauschen, mit der alten Phase zurück
		double[] Betrag, Entrauscht;
		/// <summary>
		/// Betrag and Entrauscht of the latest call stay in fields for Dämpfung and the assertions.
		/// </summary>
		double[,] Filtern(double[,] Sampels)
		{
			double[,] komplex = Transform.Transformieren(Sampels);
			Betrag = Transform.FFT_Betrag(komplex);
			Entrauscht = denoiser.Entrauschen(Betrag, Transform.FFT_BetragFalten(Betrag));
			return Transform.TransformierenInvers(Transform.BetragPhase_zu_Komplex(Entrauscht, Transform.FFT_Phase(komplex)));
		}

		/// <summary>
		/// RMS ratio of output to input magnitude over bins von to bis - 1; 0.5 is about -6 dB.
		/// </summary>
		double Dämpfung(int von, int bis)
		{
			double aus = 0, ein = 0;
			for (int i = von; i < bis; i++) { aus += Entrauscht[i] * Entrauscht[i]; ein += Betrag[i] * Betrag[i]; }
			return Math.Sqrt(aus / ein);
		}

		[Fact]
		public void RauschenWirdGesenktDerTonBleibt()
		{
			double[,] probe = Block(5000, 300, 300);
			// Thirty passes over the same block give the noise threshold time to settle before
			// anything is measured.
			for (int i = 0; i < 30; i++)
				Filtern(probe);
			// The tone bins 100 and N - 100 must keep at least 99 %; noise bands on both halves
			// must fall to at most half, and Anzeige at bin 1000 must lie between 1 and 5000.
			Assert.InRange(Entrauscht[100] / Betrag[100], 0.99, 1.0);
			Assert.InRange(Entrauscht[N - 100] / Betrag[N - 100], 0.99, 1.0);
			Assert.InRange(Dämpfung(200, 1800), 0, 0.5);
			Assert.InRange(Dämpfung(N - 1800, N - 200), 0, 0.5);
			Assert.InRange(denoiser.Anzeige[1000], 1, 5000);
		}

		[Fact]
		public void NurRauschenGibtDasKomplement()
		{
			double[,] probe = Block(5000, 300, 300);
			for (int i = 0; i < 30; i++)
				Filtern(probe);
			// With the threshold frozen, the normal output plus the Rauschen output must equal the
			// input magnitude in every bin, and the tone must be almost absent from the Rauschen
			// output.
			denoiser.Einfrieren = true;
			Filtern(probe);
			double[] betragBehalten = Entrauscht;
			denoiser.Rauschen = true;
			Filtern(probe);
			for (int i = 0; i < N; i++)
				Assert.Equal(Betrag[i], betragBehalten[i] + Entrauscht[i], 6);
			Assert.InRange(Entrauscht[100] / Betrag[100], 0, 0.01);
		}

		[Fact]
		public void EinfrierenHältDieSchwelle()
		{
			for (int i = 0; i < 20; i++)
				Filtern(Block(0, 100, 100));
			denoiser.Einfrieren = true;
			// Cloned, so the later comparison does not see changes made to the same array.
			double[] gefroren = (double[])denoiser.Filterschwelle.Clone();
			for (int i = 0; i < 5; i++)
				Filtern(Block(0, 2000, 2000));
			Assert.Equal(gefroren, denoiser.Filterschwelle);
			denoiser.Einfrieren = false;
			Filtern(Block(0, 2000, 2000));
			// Once unfrozen, a single block with 20 times the noise level must raise the threshold
			// at bin 1000 more than twofold.
			Assert.True(denoiser.Filterschwelle[1000] > 2 * gefroren[1000]);
		}

		[Fact]
		public void NurLinksBleibtRechtsStill()
		{
			double[,] aus = null;
			// Silent right input must give an exactly silent right output, while the left tone
			// stays in the 1000 to 20000 range.
			for (int i = 0; i < 5; i++)
				aus = Filtern(Block(5000, 300, 0));
			for (int i = 0; i < N; i++)
				Assert.Equal(0, aus[i, 1], 6);
			Assert.InRange(aus.Cast<double>().Max(), 1000, 20000);
		}

		[Fact]
		public void EqualizerKurveSenktIhreBins()
		{
			// A threshold of 0 leaves only the EQ curve acting. The curve has N/2 entries; bins
			// 500 to 599 at 0.1 must lower both 550 and N - 550, while bin 300 stays unchanged.
			denoiser.SchwelleRegler = 0;
			denoiser.EQ_Ein = true;
			double[] kurve = Enumerable.Repeat(1.0, N / 2).ToArray();
			for (int i = 500; i < 600; i++)
				kurve[i] = 0.1;
			denoiser.EQ_Werte = kurve;
			Filtern(Block(5000, 300, 300));
			Assert.Equal(0.1, Entrauscht[550] / Betrag[550], 6);
			Assert.Equal(0.1, Entrauscht[N - 550] / Betrag[N - 550], 6);
			Assert.Equal(1, Entrauscht[300] / Betrag[300], 6);
			// Ein false must pass the magnitude through unchanged even with the EQ on.
			denoiser.Ein = false;
			Filtern(Block(5000, 300, 300));
			Assert.Equal(Betrag, Entrauscht);
		}

		[Fact]
		public void SchellackSenktDieHöhenStärker()
		{
			double[,] probe = Block(5000, 300, 300);
			for (int i = 0; i < 30; i++)
				Filtern(probe);
			denoiser.Einfrieren = true;
			Filtern(probe);
			// The bands are split at bin N/8 = 512, with a 10-bin margin on each side. Schellack
			// must cut the upper band by more than a further 20 % and leave the lower band
			// identical to 9 decimals.
			double ohne = Dämpfung(N / 8 + 10, N / 2), tiefOhne = Dämpfung(200, N / 8 - 10);
			denoiser.Schellack = true;
			Filtern(probe);
			Assert.True(Dämpfung(N / 8 + 10, N / 2) < 0.8 * ohne);
			Assert.Equal(tiefOhne, Dämpfung(200, N / 8 - 10), 9);
		}
	}
}
