/*
 * Exercises three display controls through their public properties, and through reflection where a
 * value is only held in a non-public field or method. EqualizerTest works on one Equalizer with
 * 2048 control values. It checks how handle gains become the per-bin EQ curve, how the mouse wheel
 * moves a single handle within limits, and that rejected settings leave the control as it was.
 * SpektrographTest checks the upper limit of the amplitude resolution. LevelMeterTest feeds
 * synthetic stereo blocks to PegelAnzeigen and reads the private bar rectangles and hold markers
 * to check their layout and decay.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Rillenputz.Tests
{
	public class EqualizerTest
	{
		// wie Form1_Load: 2048 Reglerwerte für Blöcke von 4096
		readonly Panel.Equalizer equalizer = new Panel.Equalizer();

		public EqualizerTest()
		{
			// The length set here fixes the length of EQ_Werte; AbgelehnteWerteBleibenNichtStehen
			// checks that it is still 2048 after a rejected value and a resize.
			equalizer.LängeReglerdaten = 2048;
		}

		[Fact]
		public void AngehobenerGriffGibtLineareRampen()
		{
			// GriffWerte is a two-column table: column 0 holds a handle's place on the bin axis
			// (handle 10 sits at bin 32) and column 1 its gain factor, where 1 is neutral.
			double[,] griffe = equalizer.GriffWerte;
			Assert.Equal(32, griffe[10, 0]);
			griffe[10, 1] = 2;
			equalizer.GriffWerte = griffe;
			// Raising handle 10 to 2 gives straight ramps: 1 at bin 24, 1.5 at 28 and 2 at 32, so
			// the rise spans 8 bins; the fall spans 16 bins, with 1.5 at 40 and 1 again at 48. Bin
			// 1000 lies outside and stays 1.
			double[] eq = equalizer.EQ_Werte;
			Assert.Equal(1, eq[24], 9);
			Assert.Equal(1.5, eq[28], 9);
			Assert.Equal(2, eq[32], 9);
			Assert.Equal(1.5, eq[40], 9);
			Assert.Equal(1, eq[48], 9);
			Assert.Equal(1, eq[1000], 9);

			// Reset must bring every bin back to the neutral factor 1.
			equalizer.Reset();
			Assert.All(equalizer.EQ_Werte, w => Assert.Equal(1, w));
		}

		[Fact]
		public void MausradBleibtImBereich()
		{
			// A size is needed so that GriffPositionen holds pixel coordinates; Griffposition then
			// reads handle 12's x from that private array.
			equalizer.Size = new Size(512, 225);
			// OnMouseWheel is protected on Control, so it is invoked through reflection instead of
			// sending a real wheel message.
			MethodInfo rad = typeof(Control).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance);
			double[,] griffe = equalizer.GriffWerte;
			int x = Griffposition(12);
			// One notch (delta 120) at handle 12's x raises only that handle, by 0.5 dB: factor
			// 10^(0.5/20) ≈ 1.059. Its neighbour 11 stays at 1.
			rad.Invoke(equalizer, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, 50, 120) });
			Assert.Equal(Math.Pow(10, 0.5 / 20), equalizer.GriffWerte[12, 1], 9);
			Assert.Equal(1, equalizer.GriffWerte[11, 1]);
			// A delta of -200 notches would mean 100 dB down, but the handle stops at 0.1, which
			// is -20 dB.
			rad.Invoke(equalizer, new object[] { new MouseEventArgs(MouseButtons.None, 0, x, 50, -120 * 200) });
			Assert.Equal(0.1, equalizer.GriffWerte[12, 1], 9);
		}

		[Fact]
		public void AbgelehnteWerteBleibenNichtStehen()
		{
			// 0 ließ die Prüfung auf Zweierpotenzen endlos halbieren
			Assert.True(Task.Run(() => Assert.ThrowsAny<Exception>(() => equalizer.LängeReglerdaten = 0)).Wait(5000));
			// Corner frequencies in falling order must throw and leave the previous pair 0 and
			// 22050 in place.
			Assert.ThrowsAny<Exception>(() => equalizer.Eckfrequenzen = new[] { 20000, 100 });
			Assert.Equal(new[] { 0, 22050 }, equalizer.Eckfrequenzen);
			// The resize rebuilds the curve, which must still use the unchanged length of 2048.
			equalizer.Size = new Size(400, 200);
			Assert.Equal(2048, equalizer.EQ_Werte.Length);
		}

		[Fact]
		public void NeueSkaleBehältDieKurve()
		{
			double[,] griffe = equalizer.GriffWerte;
			griffe[10, 1] = 2;
			equalizer.GriffWerte = griffe;
			// Both the resize and the new scale colour redraw the scale; the handle gain and the
			// derived curve value at bin 32 must survive both.
			equalizer.Size = new Size(600, 225);
			equalizer.Farbe_Scale = Color.White;
			Assert.Equal(2, equalizer.GriffWerte[10, 1]);
			Assert.Equal(2, equalizer.EQ_Werte[32], 9);
		}

		int Griffposition(int griff)
		{
			var positionen = (Point[])typeof(Panel.Equalizer).GetField("GriffPositionen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(equalizer);
			return positionen[griff].X;
		}
	}

	public class SpektrographTest
	{
		[Fact]
		public void AuflösungBisZweiunddreißigBit()
		{
			// 32 bits is accepted as the amplitude resolution, and 33 must throw.
			var spektrograph = new Display.Spektrograph();
			spektrograph.Auflösung_Amplitude = 32;
			Assert.ThrowsAny<Exception>(() => spektrograph.Auflösung_Amplitude = 33);
		}
	}

	public class LevelMeterTest
	{
		readonly Display.LevelMeter levelMeter = new Display.LevelMeter();

		T Feld<T>(string name)
		{
			// Reads a non-public instance field of the level meter by name and casts it to T.
			return (T)typeof(Display.LevelMeter).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(levelMeter);
		}

		static double[,] Block(double links, double rechts)
		{
			// 4096 stereo frames of one slow sine (period 2π/0.01 ≈ 628 samples), scaled per
			// channel, so each channel peaks close to its given amplitude.
			var daten = new double[4096, 2];
			for (int i = 0; i < 4096; i++)
			{
				daten[i, 0] = links * Math.Sin(i * 0.01);
				daten[i, 1] = rechts * Math.Sin(i * 0.01);
			}
			return daten;
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ÜbersteuerungNurImOberenStreifen(bool linear)
		{
			levelMeter.AmplitudeLinLog = linear;
			// The left amplitude is chosen to overdrive the meter and the right one not; the
			// assertions are checked in both the linear and the logarithmic scale.
			levelMeter.PegelAnzeigen(Block(50000, 10000));
			Rectangle über1 = Feld<Rectangle>("Über_1"), über2 = Feld<Rectangle>("Über_2");
			Rectangle normal1 = Feld<Rectangle>("Normal_1"), normal2 = Feld<Rectangle>("Normal_2");
			int nullPos = Feld<int>(linear ? "NullPos_lin" : "NullPos_log");
			// Expected layout: the left overload bar Über_1 starts at the zero position NullPos in
			// the top strip, and the left normal bar Normal_1 ends exactly at NullPos. The right
			// channel has no overload bar, and its normal bar sits at the bottom edge, shorter
			// than NullPos.
			Assert.Equal(0, über1.Y);
			Assert.Equal(nullPos, über1.X);
			Assert.True(über1.Width > 0);
			Assert.Equal(nullPos, normal1.Width);
			Assert.True(über2.IsEmpty);
			Assert.Equal(levelMeter.Height - normal2.Height, normal2.Y);
			Assert.InRange(normal2.Width, 1, nullPos - 1);
		}

		[Fact]
		public void NeueSkaleGibtDasAlteBildFrei()
		{
			levelMeter.AmplitudeLinLog = true;
			Image alt = levelMeter.BackgroundImage;
			levelMeter.Size = new Size(300, 60);
			Assert.NotSame(alt, levelMeter.BackgroundImage);
			// The resize must dispose the old background image; reading Width of a disposed GDI+
			// Image throws ArgumentException.
			Assert.Throws<ArgumentException>(() => alt.Width);
		}

		[Fact]
		public void RelativerZeigerSinktAbsoluterBleibt()
		{
			levelMeter.AmplitudeLinLog = true;
			levelMeter.PegelAnzeigen(Block(30000, 30000));
			// SchleppRelMerk1 is the left relative hold marker in pixels, taken after one loud
			// block.
			int spitze = Feld<int>("SchleppRelMerk1");
			levelMeter.PegelAnzeigen(Block(1000, 1000));
			int nachEinem = Feld<int>("SchleppRelMerk1");
			for (int i = 0; i < 200; i++)
				levelMeter.PegelAnzeigen(Block(1000, 1000));
			// After one quiet block the relative marker may fall by at most a tenth of the peak
			// and by at least one pixel. After 200 more blocks it has fallen to the bar width,
			// while both absolute markers still hold the peak, since both channels had the same
			// amplitude.
			Assert.InRange(nachEinem, spitze - spitze / 10, spitze - 1);
			Assert.Equal(Feld<Rectangle>("Normal_1").Width, Feld<int>("SchleppRelMerk1"));
			Assert.Equal(spitze, Feld<int>("SchleppAbsMerk1"));
			Assert.Equal(spitze, Feld<int>("SchleppAbsMerk2"));

			// Reset must clear the markers and the bar.
			levelMeter.Reset();
			Assert.Equal(0, Feld<int>("SchleppRelMerk1"));
			Assert.Equal(0, Feld<int>("SchleppAbsMerk1"));
			Assert.True(Feld<Rectangle>("Normal_1").IsEmpty);
		}
	}
}
