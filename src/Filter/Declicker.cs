using System;

namespace Filter
{
	public class Declicker
	{
		private double empfindlichkeit = 0;
		private int knacklänge = 0;
		private bool knacksHören = false;
		private bool ein = true;

		public double Empfindlichkeit
		{
			set
			{
				// Maps the slider value exponentially. Example: 100 gives e ≈ 2.718, and 0 gives
				// 1.
				empfindlichkeit = Math.Exp(value / 100);
			}
		}
		public int Knacklänge
		{
			set
			{
				knacklänge = value;
			}
		}
		public bool KnacksHören
		{
			set
			{
				knacksHören = value;
			}
		}
		public bool Ein
		{
			set
			{
				ein = value;
			}
		}

		public Declicker()
		{ }

		/// <summary>
		/// Entfernt Knackser aus einem Block im Wavelet-Bereich (WaveletDaubechies53, N Zeilen, 2
		/// Kanäle). Stufe s hat ihre Detailwerte in den Zeilen N/2^(s+1) bis N/2^s - 1; die
		/// Knacklänge gibt an, wie viele Stufen, von der feinsten an, durchsucht werden. Ein Wert,
		/// dessen Betrag den mittleren Betrag seiner Stufe und seines Kanals um mehr als das
		/// 50/Empfindlichkeit-fache davon übersteigt, gilt als Knackser und wird auf diesen
		/// mittleren Betrag zurückgesetzt. Der grobe Rest vorne bleibt, wie er ist. Mit KnacksHören
		/// wird nur das Entfernte geliefert.
		/// </summary>
		public double[,] Entknacken(double[,] Eingang)
		{
			if (!ein)
				return Eingang;
			int Zeilen = Eingang.GetLength(0);
			double[,] Ausgang = (double[,])Eingang.Clone();
			double[,] Knackse = new double[Zeilen, 2];
			for (int Stufe = 0; Stufe < knacklänge; Stufe++)
			{
				int Anfang = Zeilen >> (Stufe + 1);
				int Ende = Zeilen >> Stufe;
				for (int Kanal = 0; Kanal < 2; Kanal++)
				{
					double Mittel = 0;
					for (int i = Anfang; i < Ende; i++)
						Mittel += Math.Abs(Eingang[i, Kanal]);
					Mittel /= Ende - Anfang;
					double Schwelle = Mittel * (1 + 50 / empfindlichkeit);
					for (int i = Anfang; i < Ende; i++)
					{
						double Wert = Eingang[i, Kanal];
						if (Math.Abs(Wert) > Schwelle)
						{
							Ausgang[i, Kanal] = Math.Sign(Wert) * Mittel;
							Knackse[i, Kanal] = Wert - Ausgang[i, Kanal];
						}
					}
				}
			}
			return knacksHören ? Knackse : Ausgang;
		}
	}
}
