using System;

namespace ArrayMath
{
	#region Klasse ArrayAnalyse
	/// <summary>
	/// Die Klasse "ArrayAnalyse" stellt Analysemethoden für Wertereihen und Matrizen bereit
	/// </summary>
	public class ArrayAnalyse
	{
		#region Instanz-Konstruktoren
		/// <summary>
        /// Der Standard-Instanz-Konstruktor von ArrayAnalyse.
		/// </summary>
		public ArrayAnalyse() {
		}
		#endregion

        #region Glättungs und Glättungsvorbereitende Methoden

        /// <summary>
        /// erzeugt als arithmetisches Mittel muliziert mit einer Cosinusperiode einen Cosinusimpulsdatensatz
        /// </summary>
        /// <param name="Elementzahl">die Anzahl der Elemente in der Schwingung</param>
        public double[] CosinusimpulsErzeugen(int Elementzahl) {
            // For Elementzahl < 0 this allocation throws OverflowException before the check below
            // runs; for 0 it yields an empty array and the check then throws.
            double[] arr = new double[Elementzahl];
            if (Elementzahl <= 0) throw
                new Exception("ArrayMath.ArrayAnalyse.dll     Die Elementezahl muß größer als 0 sein!");
            for (int i = 0; i < Elementzahl; i++) {
                // Each sample is (1 - cos(2πi/N)) / N, so the samples sum to exactly 1 and a
                // smoothing with this kernel keeps the mean level. Example N=4: 0, 0.25, 0.5,
                // 0.25.
                arr[i] = (1 - Math.Cos(2 * Math.PI * i / Elementzahl)) / Elementzahl;
            }
            return arr;
        }
        
        /// <summary>
        /// Glättet den übergebenen Eingang
        /// </summary>
        /// <param name="Eingang">der zu glättende Wert-Vektor</param>
        /// <param name="Glättungsfunktion">die reversible Matrix die ist wie folgt belegt ist:
        /// _                                                                            		                        _
        /// |                                                                              	 								|
        /// | c_0                 c_(anz_koeff/2-1)             c_(anz_koeff/2)               c_(anz_koeff-1)	|
        /// | c_(-anz_koeff/2+1)  c_0                       c_1                           0                                |
        /// | c_(-anz_loeff/2+2)  c_(-1)                    c_0                           c_1                             |
        /// | c_(-anz_koeff/2+3)  c_(-2)                   c_(-1)                        c_0	                          |
        /// | c_(-anz_koeff/2+4)         i.d.R      ...            i.d.R                          c_(-1)	|
        /// | c_(-anz_koeff/2+5)		0			... 		0                          c_(-2)	|
        /// | ...                                 ...                             c_(-anz_koeff/2+4)  c_(-anz_koeff/2+3)	|
        /// |                                                                              	 								|
        /// 
        /// die Summe der Kositen-Vektor Elemente ist =1 somit wird für jedes Element aus dem kollabierenden
        /// Wertevektor eine entsprechende Multiplikation mit den Elementen des Kositen-Vektors auf den
        /// Ergebnisvektor summiert. Wenn zb im Kosinenvektor nur ein Element vorkommt wird im Ursprungsvektor
        /// dieses Element überlesen. Wenn im Eingangsvektor ein wert fehlt wird für das Symmetriestelle in 
        /// Bezug auf das Fehlende Element in Eingangsvektor der Wert des Eingangsvektors genommen.        
        /// </param>
        public double[] Glättung(double[] Eingang, double[] Glättungsfunktion) {
            int Elemente = Eingang.Length;// Anzahl der Elemente im Eingangsvektor
            int Koeff = Glättungsfunktion.Length; // Länge der Glättungsfunktion
            // The mirroring at the edges needs at least as many input values as coefficients,
            // otherwise i - j could leave the array too.
            if (Elemente < Koeff) throw
                new Exception("ArrayMath.ArrayAnalyse.dll     Die Länge des Faltungsarrays muß kleiner oder gleich der des Eingangsarrays sein!");
            double[] Ausgang = new double[Elemente];
            double Temp = 0;
            for (int i = 0; i < Elemente; i++) {
                Temp = 0;
                // The window runs from -Koeff/2 up to Koeff - Koeff/2 - 1, so every coefficient
                // is used once, for odd Koeff too (Koeff=3: -1..1, Koeff=1: 0).
                for (int j = -Koeff / 2; j < Koeff - Koeff / 2; j++) {
                    if (i + j >= 0 && i + j < Elemente) Temp += Eingang[i + j] * Glättungsfunktion[j + Koeff / 2];
                    // Outside the range the mirrored sample i - j is used instead, e.g. i=0, j=-2
                    // reads Eingang[2]. This stays in range only because Elemente >= Koeff was
                    // checked above.
                    if (i + j < 0 || i + j >= Elemente) Temp += Eingang[i - j] * Glättungsfunktion[j + Koeff / 2];
                }
                Ausgang[i] = Temp;
            }
            return Ausgang;
        }

        /// <summary>
        /// Glättet den übergebenen Eingang spaltenweise
        /// mehr Infos bei welcher Glättungsart siehe: Glättung(double[] Eingang, double[] Glättungsfunktion)
        /// </summary>
        public double[,] Glättung(double[,] Eingang, double[] Glättungsfunktion) {
            int Spalten = Eingang.GetLength(1);
            // Eingang.Length is rows times columns, so this equals GetLength(0); a matrix with
            // zero columns throws DivideByZeroException here.
            int Zeilen = Eingang.Length / Spalten; 
            int Koeff = Glättungsfunktion.Length;
            if (Zeilen < Koeff) throw
                new Exception("ArrayMath.ArrayAnalyse.dll     Die Länge des Faltungsarrays muß kleiner oder gleich der des Eingangsarrays sein!");
            double[,] Ausgang = new double[Zeilen,Spalten];
            double Temp = 0;
            // Each column is smoothed on its own; values never mix between columns.
            for (int k = 0; k < Spalten; k++) {
                for (int i = 0; i < Zeilen; i++) {
                    Temp = 0;
                    for (int j = -Koeff / 2; j < Koeff - Koeff / 2; j++) {
                        if (i + j >= 0 && i + j < Zeilen) Temp += Eingang[i + j,k] * Glättungsfunktion[j + Koeff / 2];
                        // Same edge mirroring as in the vector version, applied per column k.
                        if (i + j < 0 || i + j >= Zeilen) Temp += Eingang[i - j,k] * Glättungsfunktion[j + Koeff / 2];
                    }
                    Ausgang[i,k] = Temp;
                }
            }
            return Ausgang;
        }
        
        #endregion

        #region Mittelwertbildungen

        /// <summary>
        /// liefert die arithmetischen Mittelwerte zweier gleichlanger Eingangsvektoren
        /// </summary>
        /// <param name="Eingang1">der erste Mittelungsdatensatz</param>
        /// <param name="Eingang2">der zweite Mittelungsdatensatz</param>
        public double[] ArithmetischeMittelwerte(double[] Eingang1, double[] Eingang2) {
            int Länge1 = Eingang1.Length;
            int Länge2 = Eingang2.Length;
            if (Länge1 != Länge2) throw
                new Exception("ArrayMath.ArrayAnalyse.dll     Die Länge beider Eingangsarrays muß gleich sein!");
            double[] Ausgang = new double[Länge1];
            for (int i = 0; i < Länge1; i++) {
                Ausgang[i] = 0.5 * (Eingang1[i] + Eingang2[i]);
            }
            return Ausgang;
        }

        /// <summary>
        /// liefert die geometrischen Mittelwerte zweier gleichlanger Eingangsvektoren
        /// </summary>
        /// <param name="Eingang1">der erste Mittelungsdatensatz</param>
        /// <param name="Eingang2">der zweite Mittelungsdatensatz</param>
        public double[] GeometrischeMittelwerte(double[] Eingang1, double[] Eingang2) {
            int Länge1 = Eingang1.Length;
            int Länge2 = Eingang2.Length;
            if (Länge1 != Länge2) throw
                new Exception("ArrayMath.ArrayAnalyse.dll     Die Länge beider Eingangsarrays muß gleich sein!");
            double[] Ausgang = new double[Länge1];
            for (int i = 0; i < Länge1; i++) {
                // A negative product gives NaN.
                Ausgang[i] = Math.Sqrt(Eingang1[i] * Eingang2[i]);
            }
            return Ausgang;
        }

        #endregion

        #region lokale Extrema

        /// <summary>
        /// Verbindet zwei aufeinanderfolgende lokale Minima durch lineare interpolation
        /// </summary>
        /// <param name="Eingang">der Eingangsdatensatz</param>
        public double[] LocaleMinimaVerbinden(double[] Eingang) {
            int Elemente = Eingang.Length;
            double[] Ausgang = new double[Elemente];
            double Diff = 0;
            double Steigung = 0;
            bool MinimumVorhergehend = false;
            double AnfangsY = Eingang[0];
            int AnfangsX = 0;
            Ausgang[0] = Eingang[0];
            // Needs at least one element, otherwise Eingang[0] throws; a single element returns
            // itself.
            for (int i = 1; i < Elemente; i++) {
                // The flag is set from the previous step's difference, so a minimum is only
                // recognised one step after the falling edge.
                if (Diff < 0) MinimumVorhergehend = true;
                Diff = Eingang[i] - Eingang[i - 1];
                // A segment closes at a local minimum at i-1 (falling then not falling) or at the
                // last point, which ends the line.
                if (i == Elemente - 1 || (MinimumVorhergehend && Diff >= 0)) {
                    int Ende = (MinimumVorhergehend && Diff >= 0) ? i - 1 : i;
                    // Slope from the last anchor to the end point. Example: anchor (0, 0),
                    // Eingang[3]=6 gives Steigung 2.
                    Steigung = (Eingang[Ende] - AnfangsY) / (Ende - AnfangsX);
                    // Each value is built on the one before it, so the line is filled from
                    // AnfangsX+1 up to Ende.
                    for (int j = AnfangsX+1; j <= Ende; j++) { Ausgang[j] = Ausgang[j - 1] + Steigung; }
                    AnfangsY = Eingang[Ende]; AnfangsX = Ende;
                    MinimumVorhergehend = false;
                    // A minimum just before the last point leaves one step to it.
                    if (Ende < i && i == Elemente - 1) Ausgang[i] = Eingang[i];
                }
            }
            return Ausgang;
        }

        /// <summary>
        /// extraiert die lokalen Minima aus einer Eingangsreihe (gibt alle anderen Elemente null zurück)
        /// </summary>
        /// <param name="Eingang">der Eingangsdatensatz</param>
        public double[] LocaleMinimaExtrahieren(double[] Eingang) {
            int Elemente = Eingang.Length;
            double[] Ausgang = new double[Elemente];
            double Diff = 0;
            bool MinimumVorhergehend = false;
            // The first element is always copied, whether or not it is a minimum.
            Ausgang[0] = Eingang[0];
            for (int i = 1; i < Elemente; i++) {
                if (Diff < 0) MinimumVorhergehend = true;
                Diff = Eingang[i] - Eingang[i - 1];
                // Only the found minima are copied, the last element when it falls to the end;
                // all other entries stay at 0.
                if (MinimumVorhergehend && Diff >= 0) { Ausgang[i - 1] = Eingang[i - 1]; MinimumVorhergehend = false; }
                if (i == Elemente - 1 && Diff < 0) Ausgang[i] = Eingang[i];
            }
            return Ausgang;
        }

        /// <summary>
        /// Verbindet zwei aufeinanderfolgende lokale Maxima durch lineare interpolation
        /// </summary>
        /// <param name="Eingang">der Eingangsdatensatz</param>
        public double[] LocaleMaximaVerbinden(double[] Eingang) {
            int Elemente = Eingang.Length;
            double[] Ausgang = new double[Elemente];
            double Diff = 0;
            double Steigung = 0;
            bool MaximumVorhergehend = false;
            // As in the minimum version, the line starts at the real first value.
            double AnfangsY = Eingang[0];
            int AnfangsX = 0;
            Ausgang[0] = Eingang[0];
            for (int i = 1; i < Elemente; i++) {
                // Same one-step delay as for the minima, here on a rising edge.
                if (Diff > 0) MaximumVorhergehend = true;
                Diff = Eingang[i] - Eingang[i - 1];
                if (i == Elemente - 1 || (MaximumVorhergehend && Diff <= 0)) {
                    // The segment ends at the maximum at i-1 or at the last point, as in the
                    // minimum version.
                    int Ende = (MaximumVorhergehend && Diff <= 0) ? i - 1 : i;
                    Steigung = (Eingang[Ende] - AnfangsY) / (Ende - AnfangsX);
                    for (int j = AnfangsX + 1; j <= Ende; j++) { Ausgang[j] = Ausgang[j - 1] + Steigung; }
                    AnfangsY = Eingang[Ende]; AnfangsX = Ende;
                    MaximumVorhergehend = false;
                    if (Ende < i && i == Elemente - 1) Ausgang[i] = Eingang[i];
                }
            }
            return Ausgang;
        }

        /// <summary>
        /// extraiert die lokalen Maxima aus einer Eingangsreihe (gibt alle anderen Elemente null zurück)
        /// </summary>
        /// <param name="Eingang">der Eingangsdatensatz</param>
        public double[] LocaleMaximaExtrahieren(double[] Eingang) {
            int Elemente = Eingang.Length;
            double[] Ausgang = new double[Elemente];
            double Diff = 0;
            bool MaximumVorhergehend = false;
            Ausgang[0] = Eingang[0];
            for (int i = 1; i < Elemente; i++) {
                if (Diff > 0) MaximumVorhergehend = true;
                Diff = Eingang[i] - Eingang[i - 1];
                // Plateaus count as ending a rise, because Diff <= 0 also catches equal
                // neighbours.
                if (MaximumVorhergehend && Diff <= 0) { Ausgang[i - 1] = Eingang[i - 1]; MaximumVorhergehend = false; }
                if (i == Elemente - 1 && Diff > 0) Ausgang[i] = Eingang[i];
            }
            return Ausgang;
        }
        #endregion

        #region absolute extrema

        /// <summary>
        /// liefert das größte Element aus dem Vektor zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMaximum(double[] Eingang) {
            int Elemente = Eingang.Length;
            // An empty array throws IndexOutOfRangeException here.
            double Max = Eingang[0];
            for (int i = 1; i < Elemente; i++) Max = Math.Max(Max, Eingang[i]);
            return Max;
        }

        /// <summary>
        /// liefert das größte Element aus der Matrix zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMaximum(double[,] Eingang) {
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            double Max = Eingang[0, 0];
            for (int j = 0; j < Spalten; j++)
                for (int i = 0; i < Zeilen; i++)
                    Max = Math.Max(Max, Eingang[i, j]);
            return Max;
        }

        /// <summary>
        /// liefert das kleinste Element aus dem Vektor zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMinimum(double[] Eingang) {
            int Elemente = Eingang.Length;
            double Min = Eingang[0];
            for (int i = 1; i < Elemente; i++) Min = Math.Min(Min, Eingang[i]);
            return Min;
        }

        /// <summary>
        /// liefert das kleinste Element aus der Matrix zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMinimum(double[,] Eingang) {
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            double Min = Eingang[0, 0];
            for (int j = 0; j < Spalten; j++)
                for (int i = 0; i < Zeilen; i++)
                    Min = Math.Min(Min, Eingang[i, j]);
            return Min;
        }

        /// <summary>
        /// liefert die absolut größten Elemente des Vektors in jeder Zeile
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double[] AbsoluteMaxima(double[,] Eingang) {
            // Each result covers one column, e.g. a 3x2 matrix gives 2 values.
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            double[] Max = new double[Spalten];
            for (int j = 0; j < Spalten; j++) {
                Max[j] = Eingang[0, j];
                // Starting at i=0 compares the first cell with itself; this is harmless.
                for (int i = 0; i < Zeilen; i++) Max[j] = Math.Max(Max[j], Eingang[i, j]);
            }
            return Max;
        }

        /// <summary>
        /// liefert die absolut kleinsten Elemente des Vektors in jeder Zeile
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double[] AbsoluteMinima(double[,] Eingang) {
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            double[] Min = new double[Spalten];
            for (int j = 0; j < Spalten; j++) {
                Min[j] = Eingang[0, j];
                for (int i = 0; i < Zeilen; i++) Min[j] = Math.Min(Min[j], Eingang[i, j]);
            }
            return Min;
        }

        /// <summary>
        /// liefert das größte Element aus dem Vektor auf Basis der BetragsDefinition zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMaximumBetrag(double[] Eingang) {
            int Elemente = Eingang.Length;
            double Max = Math.Abs(Eingang[0]);
            // The loop starts at 0 and repeats the first element; the result is unchanged.
            for (int i = 0; i < Elemente; i++) Max = Math.Max(Max, Math.Abs(Eingang[i]));
            return Max;
        }

        /// <summary>
        /// liefert das größte Element aus der Matrix auf Basis der BetragsDefinition zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMaximumBetrag(double[,] Eingang) {
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            // The maximum absolute value is returned, so the sign of the original element is lost.
            double Max = Math.Abs(Eingang[0, 0]);
            for (int j = 0; j < Spalten; j++)
                for (int i = 0; i < Zeilen; i++)
                    Max = Math.Max(Max, Math.Abs(Eingang[i, j]));
            return Max;
        }

        /// <summary>
        /// liefert das kleinste Element aus dem Vektor auf Basis der BetragsDefinition zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMinimumBetrag(double[] Eingang) {
            int Elemente = Eingang.Length;
            double Min = Math.Abs(Eingang[0]);
            for (int i = 0; i < Elemente; i++) Min = Math.Min(Min, Math.Abs(Eingang[i]));
            return Min;
        }

        /// <summary>
        /// liefert das kleinste Element aus der Matrix auf Basis der BetragsDefinition zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double AbsolutesMinimumBetrag(double[,] Eingang) {
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            double Min = Math.Abs(Eingang[0, 0]);
            for (int j = 0; j < Spalten; j++)
                for (int i = 0; i < Zeilen; i++)
                    Min = Math.Min(Min, Math.Abs(Eingang[i, j]));
            return Min;
        }

        /// <summary>
        /// liefert die absolut größten Elemente des Vektors in jeder Zeile auf Basis der BetragsDefinition zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double[] AbsoluteMaximaBetrag(double[,] Eingang) {
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            double[] Max = new double[Spalten];
            for (int j = 0; j < Spalten; j++) {
                Max[j] = Math.Abs(Eingang[0, j]);
                for (int i = 0; i < Zeilen; i++) Max[j] = Math.Max(Max[j], Math.Abs(Eingang[i, j]));
            }
            return Max;
        }

        /// <summary>
        /// liefert die absolut kleinsten Elemente des Vektors in jeder Zeile auf Basis der BetragsDefinition zurück
        /// </summary>
        /// <param name="Eingang">der eingangsvektor</param>
        public double[] AbsoluteMinimaBetrag(double[,] Eingang) {
            int Zeilen = Eingang.GetLength(0);
            int Spalten = Eingang.GetLength(1);
            double[] Min = new double[Spalten];
            for (int j = 0; j < Spalten; j++) {
                Min[j] = Math.Abs(Eingang[0, j]);
                for (int i = 0; i < Zeilen; i++) Min[j] = Math.Min(Min[j], Math.Abs(Eingang[i, j]));
            }
            return Min;
        }
        #endregion
    }
	#endregion
}
