using System;

namespace Filter
{
	public class Denoiser
	{
		#region Eigenschaften

		public int Glätten
		{
			set
			{
				// The value is doubled before the check, so the accepted input runs from 1 up to
				// one sixteenth of the array length. Depends on längeSchwelle, which the
				// constructor sets.
				glätten = value * 2;
				// On failure the doubled value stays stored and the smoothing sequence is left
				// unchanged.
				if (glätten < 2 || glätten > längeSchwelle / 8)
				{
					throw new Exception("Filter.Denoiser.dll         Glätten muß zwischen 2 und einem Achtel der Länge des zu bearbeitenden Arrays liegen!");
				}
				glättungsfolge = arrayAnalyse.CosinusimpulsErzeugen(glätten);
			}
		}
		public double Auflösung
		{
			set
			{
				// Example: 5 gives 2^4 = 16, the field's default.
				auflösung = Math.Pow(2, value - 1);
			}
		}
		public double Rauschdämpfung
		{
			set
			{
				// Converts dB to a linear gain. Example: 20 gives 0.1, and the valid input range
				// is 0 to 40 dB (gain 1 down to 0.01). An invalid value stays stored after the
				// throw.
				rauschdämpfung = Math.Pow(10, -(value / 20));
				if (rauschdämpfung < 0.01 || rauschdämpfung > 1)
				{
					throw new Exception("Filter.Denoiser.dll         Rauschdämpfung muß zwischen 0 und 40 liegen!");
				}
			}
		}
		public double SchwelleRegler
		{
			set
			{
				// Example: 50 gives e - 1 ≈ 1.718, and 0 gives 0.
				schwelleRegler = Math.Exp(value / 50) - 1;
			}
		}
		public double Steilheit
		{
			set
			{
				// Accepts 10 to 100 as a percentage, giving 0.1 to 1.
				steilheit = value / 100;
				if (steilheit < 0.1 || steilheit > 1)
				{
					throw new Exception("Filter.Denoiser.dll         Steilheit muß zwischen 10 und 100 liegen!");
				}
			}
		}
		public double Anstieg
		{
			set
			{
				anstieg = value;
				if (anstieg < 0)
				{
					throw new Exception("Filter.Denoiser.dll         Anstieg muß positiv sein!");
				}
			}
		}
		public double Abfall
		{
			set
			{
				// Example: 25 is stored as 2.5, and inputs below 10 throw.
				abfall = value / 10;
				if (abfall < 1)
				{
					throw new Exception("Filter.Denoiser.dll         Abfall muß größer oder gleich 10 sein!");
				}
			}
		}
		public bool Einfrieren
		{
			set
			{
				einfrieren = value;
			}
		}
		public bool Rauschen
		{
			set
			{
				rauschen = value;
			}
		}
		public bool Schellack
		{
			set
			{
				schellack = value;
			}
		}
		public bool Ein
		{
			set
			{
				ein = value;
			}
		}
		public double[] Filterschwelle
		{
			get
			{
				return filterschwelle;
			}
			set
			{
				// Stores the caller's array reference without copying it.
				filterschwelle = value;
			}
		}
		public double[] Anzeige
		{
			get
			{
				return filterschwelleGeregelt;
			}
		}
		public bool EQ_Ein
		{
			set
			{
				eq_ein = value;
			}
		}
		public double[] EQ_Werte
		{
			get
			{
				return eq_werte;
			}
			set
			{
				eq_werte = value;
			}
		}



		#endregion
		#region private Variabel-Deklarationen

		private int längeBetrag = 0;
		private int längeSchwelle = 0;
		private double ObererMittelwert = 0;
		private double[] glättungsfolge = null;
		private double[] MinimaRoh = null;
		private double[] Minima = null;
		private double[] MinimaAlt = null;
		private ArrayMath.ArrayAnalyse arrayAnalyse = null;
		private int glätten = 4;
		private double auflösung = 16;
		private double rauschdämpfung = 0;
		private double schwelleRegler = 0;
		private double steilheit = 0;
		private double anstieg = 0;
		private double abfall = 0;
		private bool einfrieren = false;
		private bool rauschen = false;
		private bool schellack = false;
		private bool ein = true;
		private double[] filterschwelle = null;
		private double[] filterschwelleGeregelt = null;
		private bool eq_ein = true;
		private double[] eq_werte = null;

		#endregion

		/// <summary>
		/// Threshold and equaliser arrays have half the magnitude length. Example: 4096 gives 2048
		/// entries.
		/// </summary>
		public Denoiser(int LängeBetrag)
		{
			längeBetrag = LängeBetrag;
			längeSchwelle = LängeBetrag / 2;

			arrayAnalyse = new ArrayMath.ArrayAnalyse();
			MinimaRoh = new double[längeSchwelle];
			Minima = new double[längeSchwelle];
			MinimaAlt = new double[längeSchwelle];
			filterschwelle = new double[längeSchwelle];
			filterschwelleGeregelt = new double[längeSchwelle];
			eq_werte = new double[längeSchwelle];
		}

		/// <summary>
		/// Senkt im Betragsspektrum eines Blockes alles ab, was nicht deutlich über der
		/// Rauschschwelle liegt. Betrag hat die Länge N (die zwei Kanäle als Real- und Imaginärteil),
		/// BetragHalb ist der gefaltete Betrag (Halbbin i = Bin i + Bin N-i). Die Verstärkung von
		/// Halbbin i gilt für Bin i und Bin N-i gleich, so bleiben links und rechts getrennt.
		/// </summary>
		public double[] Entrauschen(double[] Betrag, double[] BetragHalb)
		{
			if (!ein)
				return Betrag;

			// Untere Hüllkurve des Spektrums: die lokalen Minima verbunden und geglättet.
			MinimaRoh = arrayAnalyse.LocaleMinimaVerbinden(BetragHalb);
			Minima = arrayAnalyse.Glättung(MinimaRoh, glättungsfolge);

			// Der Schwelle von Block zu Block folgen: beim Steigen um Anstieg Prozent des
			// Abstandes, beim Fallen um ein Abfall-tel davon. Eingefroren bleibt sie, wie sie ist.
			// Die neue Schwelle kommt in ein neues Array, denn ein von außen gesetztes gehört dem
			// Aufrufer.
			if (!einfrieren)
			{
				double[] neu = new double[längeSchwelle];
				for (int i = 0; i < längeSchwelle; i++)
				{
					double Abstand = Minima[i] - filterschwelle[i];
					neu[i] = filterschwelle[i] + (Abstand > 0 ? Abstand * anstieg / 100 : Abstand / abfall);
				}
				filterschwelle = neu;
			}

			// 78er Schellackplatten tragen oberhalb eines Achtels der Abtastrate kaum Musik, nur
			// Rauschen: dort wird die Schwelle mindestens auf den mittleren Betrag dieses oberen
			// Bereiches (ObererMittelwert) gehoben, so dass nur deutlich Lauteres bleibt.
			int ObererBereich = längeSchwelle / 4;
			if (schellack)
			{
				ObererMittelwert = 0;
				for (int i = ObererBereich; i < längeSchwelle; i++)
					ObererMittelwert += BetragHalb[i];
				ObererMittelwert /= längeSchwelle - ObererBereich;
			}

			double[] Verstärkung = new double[längeSchwelle];
			for (int i = 0; i < längeSchwelle; i++)
			{
				double Schwelle = filterschwelle[i];
				if (schellack && i >= ObererBereich)
					Schwelle = Math.Max(Schwelle, ObererMittelwert);
				// Was Vollaussteuerung erreicht, gilt nie als Rauschen.
				filterschwelleGeregelt[i] = Math.Min(Schwelle * schwelleRegler, auflösung);

				// Übergang von der Schwelle (Rauschdämpfung) bis zum (1 + 1/Steilheit)-fachen
				// der Schwelle (unverändert).
				double Anteil = 1;
				if (filterschwelleGeregelt[i] > 0)
					Anteil = Math.Max(0, Math.Min(1, (BetragHalb[i] / filterschwelleGeregelt[i] - 1) * steilheit));
				double g = rauschdämpfung + (1 - rauschdämpfung) * Anteil;
				if (rauschen)
					g = 1 - g;
				if (eq_ein)
					g *= eq_werte[i];
				Verstärkung[i] = g;
			}

			double[] Ausgang = new double[längeBetrag];
			Ausgang[0] = Betrag[0] * Verstärkung[0];
			for (int i = 1; i < längeSchwelle; i++)
			{
				Ausgang[i] = Betrag[i] * Verstärkung[i];
				Ausgang[längeBetrag - i] = Betrag[längeBetrag - i] * Verstärkung[i];
			}
			Ausgang[längeSchwelle] = Betrag[längeSchwelle] * Verstärkung[längeSchwelle - 1];
			return Ausgang;
		}
	}
}
