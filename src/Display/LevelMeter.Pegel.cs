namespace Display
{
	using System;
	using System.Drawing;

	// ************************************************************
	// Balken und Schleppzeiger des LevelMeters
	// ************************************************************
	public partial class LevelMeter
	{
		/// <summary>
		/// Zeigt den Spitzenpegel eines Blockes an: Spalte 0 (links) im oberen Streifen, Spalte 1
		/// (rechts) im unteren, in Sampelwerten.
		/// </summary>
		public void PegelAnzeigen (double[,] Daten)
		{
			double[] spitze = analyse.AbsoluteMaximaBetrag (Daten);
			Kanal (Position (spitze [0]), 0, ref Normal_1, ref Über_1, ref SchleppRelMerk1, ref SchleppAbsMerk1);
			Kanal (Position (spitze [1]), Höhe - BreiteBalken, ref Normal_2, ref Über_2, ref SchleppRelMerk2, ref SchleppAbsMerk2);
			SchleppzeigerLinienArraysFüllen ();
		}

		/// <summary>
		/// Balken und Schleppzeiger auf 0.
		/// </summary>
		public void Reset ()
		{
			Normal_1 = Normal_2 = Über_1 = Über_2 = Rectangle.Empty;
			SchleppRelMerk1 = SchleppRelMerk2 = SchleppAbsMerk1 = SchleppAbsMerk2 = 0;
			SchleppzeigerLinienArraysFüllen ();
		}

		// X-Position eines Spitzenwertes auf der gerade gezeichneten Skale (true: linear)
		private int Position (double spitze)
		{
			if (amplitudeLinLog)
				return (int) (MaßstabX_lin * spitze);
			if (spitze < 1)
				return 0;
			return (int) (MaßstabX_log * 20 * Math.Log10 (spitze));
		}

		private void Kanal (int pos, int oben, ref Rectangle normal, ref Rectangle über, ref int relativ, ref int absolut)
		{
			int null_dB = amplitudeLinLog ? NullPos_lin : NullPos_log;
			normal = new Rectangle (0, oben, Math.Min (pos, null_dB), BreiteBalken);
			über = pos > null_dB ? new Rectangle (null_dB, oben, pos - null_dB, BreiteBalken) : Rectangle.Empty;
			// Der relative Schleppzeiger springt auf eine neue Spitze und sinkt je Block um den
			// Trägheit-ten Teil des Abstandes (mindestens ein Pixel) zurück.
			if (pos >= relativ)
				relativ = pos;
			else
				relativ = Math.Max (pos, relativ - (int) Math.Ceiling ((relativ - pos) / schleppZeigerTrägheit));
			absolut = Math.Max (absolut, pos);
		}
	}
}
