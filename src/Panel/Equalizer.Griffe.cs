using System;
using System.Drawing;
using System.Windows.Forms;

namespace Panel
{
	/// <summary>
	/// Die Anfasser des Equalizers: ihre Werte (Spalte 1 von griffWerte, linear, 1 für 0 dB)
	/// liegen zwischen +20 dB oben und -20 dB am Frequenzlineal, 0 dB bei Mitte.
	/// </summary>
	public partial class Equalizer
	{
		private const double RadSchritt = 0.5; // dB je Mausradraste

		/// <summary>
		/// Alle Anfasser auf 0 dB, keiner markiert.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i <= AnzahlKurvenAbschnitte; i++)
				griffWerte[i, 1] = 1;
			GriffFüllung = -1;
			PunkteSetzen();
		}

		/// <summary>
		/// Y der Anfasser aus ihren Werten (Umkehrung der Formel des Tooltips), die Kästchen darum,
		/// dann die Kurve neu berechnen.
		/// </summary>
		private void PunkteSetzen()
		{
			for (int i = 0; i <= AnzahlKurvenAbschnitte; i++)
			{
				double dB = 20 * Math.Log10(griffWerte[i, 1]);
				GriffPositionen[i].Y = (int)Math.Round(Mitte - dB / MaßstabY);
				Anfasser[i] = new Rectangle(GriffPositionen[i].X - anfassergröße / 2, GriffPositionen[i].Y - anfassergröße / 2, anfassergröße, anfassergröße);
			}
			EQ_Berechnen();
		}

		private int NächsterGriff(int X)
		{
			int nächster = 0;
			for (int i = 1; i <= AnzahlKurvenAbschnitte; i++)
				if (Math.Abs(GriffPositionen[i].X - X) < Math.Abs(GriffPositionen[nächster].X - X))
					nächster = i;
			return nächster;
		}

		private void GriffSetzen(int Griff, double dB)
		{
			dB = Math.Max(-20, Math.Min(20, dB));
			griffWerte[Griff, 1] = Math.Pow(10, dB / 20);
			PunkteSetzen();
		}

		/// <summary>
		/// Der Anfasser, der der Maus am nächsten liegt, nimmt ihre Höhe an.
		/// </summary>
		private void PunktBewegen()
		{
			Point maus = PointToClient(Control.MousePosition);
			GriffFüllung = NächsterGriff(maus.X);
			GriffSetzen(GriffFüllung, MaßstabY * (Mitte - maus.Y));
		}

		/// <summary>
		/// Der Anfasser, der der Maus am nächsten liegt, geht auf 0 dB zurück.
		/// </summary>
		private void PunktRücksetzen()
		{
			GriffSetzen(NächsterGriff(PointToClient(Control.MousePosition).X), 0);
		}

		private void Equalizer_MouseWheel(object sender, MouseEventArgs e)
		{
			GriffFüllung = NächsterGriff(e.X);
			GriffSetzen(GriffFüllung, 20 * Math.Log10(griffWerte[GriffFüllung, 1]) + RadSchritt * e.Delta / 120);
		}
	}
}
