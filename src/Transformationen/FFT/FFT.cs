using System;

namespace Transformationen.FFT
{
  public class FFT
  {
    #region Variablen

    //vereinbarte Fenstertypen
    public static string[] Fenstertypen = new string[]
      { "kein", "Rechteck", "Dreieck", "Gauss", "Cosinus",
        "Cosinus Wurzel", "Hamming" };

    //der für die FFT zu verwendene und die zu liefernde Länge an Daten
    private Int32 Sampellänge;
    private Int32 FFT_Länge;

    //für das zu verwendene und das zu liefernde Fenster beim FFT
    private string Fenstertyp_Eingang;
    private string Fenstertyp_Ausgang;
    #endregion Variablen

    #region Datenstrukturen
    //hier wird alles zu SinusWerten gespeichert
    private double[] COS = null;
    private double[] JSIN = null;

    //Fenster:
    private double[] FensterEingang = null; 
    private double[] FensterAusgang = null;

    //Tauscharray:
    private Int32[] Index_Fertig = null;
    #endregion Datenstrukturen

    #region Konstruktor

    
    /// <summary>
    /// Die Daten werden in der Instanz der Klasse FFT gespeichert und nach erfolgter
    /// Fouriertransformation im Ausgabearray wieder hergestellt.
    /// </summary>
    /// <param name="Sampelanzahl"> die Anzahl der Sampel in einer für die Fouriertransformierten
    /// bestimmten Datenmenge</param>
    /// <param name="Fenster_FFT"> Name des zu verwendeten Fensters für die FFT</param>
    /// <param name="Fenster_IFFT">Name des zu verwendeten Fensters für die IFFT</param>
    public FFT(Int32 Sampelanzahl,            
               string Fenster_FFT,
               string Fenster_IFFT )
    {
      Sampellänge = Sampelanzahl;      
      //Test ob Sampelänge 2^x entspricht
      Int32 test = Sampellänge ;
      // Divides out every factor 2. Only a power of two leaves 1 behind.
      for      (; test % 2 == 0; test /= 2)  {}
      if        (test > 1)                  {
         throw new   Exception("Transformationen.FFT.dll" +
                               "     Die Anzahl der Sampels ist keine Potenz von 2 !");
                                           }
      // Half length is used for the twiddle tables and for every halved result.
      FFT_Länge = Sampellänge/2;
      Fenstertyp_Eingang = Fenster_FFT;
      Fenstertyp_Ausgang = Fenster_IFFT;

      // Tables and windows are built once here and depend only on the sample length and window
      // names.
      Sinus_Werte_erzeugen();
      Fenster_erzeugen("Eingang",Fenstertyp_Eingang);
      Fenster_erzeugen("Ausgang",Fenstertyp_Ausgang);
      Tauscharray();
    }
    #endregion Konstruktor

    #region Startfunktionen

    /// <summary>
    ///  hier werden die Arreys der Sinus- und Cosinus-Werte zur Abarbeitung der
    ///  Fouriertransformation und deren Inverse berechnet (halbe Periode von 0 bis pi) 
    /// </summary>
    private void Sinus_Werte_erzeugen()
    {
      COS = new double[FFT_Länge];
      JSIN = new double[FFT_Länge];
      // Step is pi/(N/2) = 2*pi/N. For N=8 that is pi/4, giving the 4 angles 0, pi/4, pi/2, 3pi/4.
      // Pi itself is never reached.
      double Winkel_Abstand = Math.PI/FFT_Länge;
      double winkel = 0;
      for (Int32 w = 0; w < FFT_Länge; w++)
      {
        winkel  = w*Winkel_Abstand;
        COS[w]  = Math.Cos(winkel);
        JSIN[w] = Math.Sin(winkel);
      }
    }


    /// <summary>
    /// erzeugt das array des gewünschten Fenstertypes
    /// </summary>
    /// <param name="EinAus">gibt an, ob das Fenster für eine FFT oder Inverse FFT bestimmt ist</param>
    /// <param name="Fenstertyp">spezifizert, was im Fenster stehen soll</param>
    private void Fenster_erzeugen(
        string EinAus, 
        string Fenstertyp )  
    {
      double[] Fenster = new double[Sampellänge];
      // There is no default branch. An unknown name leaves the window all zeros, so every windowed
      // sample becomes 0.
      switch (Fenstertyp)
      {
        case ("kein"):
          for  (Int32 i = 0; i < Sampellänge; i++)
          {
            Fenster[i] = 1;
          }
          break;

        case ("Rechteck"):
          for  (Int32 i = 0; i < Sampellänge; i++)
          {
            Fenster[i] = 1;
          }
          break;

        case ("Dreieck"):
          // Rises from 0 to just under 2 in the first half, then falls from 2. For N=8: 0, 0.5, 1,
          // 1.5, 2, 1.5, 1, 0.5. The mean is 1.
          for  (Int32 i = 0; i < Sampellänge/2; i++)
          {
            Fenster[i]                 =        ((double)i*4)/Sampellänge; 
            Fenster[i + Sampellänge/2] = 2 - ((double)i*4)/Sampellänge; 
          } 
          break;

        case ("Gauss"):
          for (Int32 i = 0; i < Sampellänge; i++)
          {
            // Gauss curve centred at N/2 with sigma N/6. The factor 6/sqrt(2*pi) makes the peak
            // about 2.39 and the area about N.
            Fenster[i] = 
              (6/Math.Sqrt(2*Math.PI))*
              Math.Exp((-1)*(Math.Pow((i - Sampellänge/2d)/(Sampellänge/6d),2)/2));
          } 
          break;
        
        case ("Cosinus"):
          for  (Int32 i = 0; i < Sampellänge; i++)
          {
            // Ranges from 0 at i=0 to 2 at i=N/2. Over a full period the cosine averages 0, so the
            // mean gain is 1.
            Fenster[i] = 1 - Math.Cos((2*Math.PI*i)/Sampellänge);
          }
          break;

        case ("Cosinus Wurzel"):
          for  (Int32 i = 0; i < Sampellänge; i++)
          {
            // Square root of the cosine window. It peaks at sqrt(2), about 1.41.
            Fenster[i] =  Math.Pow( 1 - Math.Cos((2*Math.PI*i)/Sampellänge),0.5);
          }
          break;

        case ("Hamming"):
          for  (Int32 i = 0; i < Sampellänge; i++)
          {
            // Dividing by 0.54 sets the mean gain to 1. The ends are 0.08/0.54, about 0.148, and
            // the middle is 1/0.54, about 1.852.
            Fenster[i] = (1/(0.54))*(0.54 - 0.46*Math.Cos((2*Math.PI*i)/Sampellänge));
          }
          break;      
      }
       // Any name other than "Eingang" or "Ausgang" stores nothing, and the built window is
       // discarded.
       switch (EinAus)
      {
        case ("Eingang"):
          FensterEingang = new double[Sampellänge]; 
          Array.Copy(Fenster,FensterEingang,Sampellänge);
          break;

        case ("Ausgang"):
          FensterAusgang = new double[Sampellänge]; 
          Array.Copy(Fenster,FensterAusgang,Sampellänge);
          break;
      }
    }


    /// <summary>
    /// Erstellt ein Array zur Anordnung in aufsteigender Reihenfolge. Am Ende
    /// der FFT sind die Daten so indiziert anzutreffen, als hätte man sie von
    /// Anbeginn in korrekter Reihenfolge vorliegen.
    /// </summary>
    private void Tauscharray()
    {
      Int32[] Index = new Int32[Sampellänge];
      Index_Fertig = new Int32[Sampellänge];
      for  (Int32 i = 0; i < Sampellänge; i++)
      {
        Index[i] = i;
      }

       // Builds the reordering table by splitting every block into even and odd positions, once
       // per halving. For 8 samples, pass 1 gives 0 2 4 6 1 3 5 7 and pass 2 gives 0 4 2 6 1 5 3
       // 7. That is the bit-reversed order.
       for (Int32 j = 2; j <= Sampellänge/2; j*= 2)
       {
         Int32 Block = Sampellänge/j;
         Int32 Km = j/2;
         for (Int32 k = 0; k < Km; k++)
         {
           Int32 MK = 2*Block;
           for (Int32 m = k*MK ; m < Block + k*MK; m++)
          {
            Index_Fertig[m] = Index[2*m - MK*k];
            Index_Fertig[m + Block] = Index[2*m + 1 - 2*Block*k];
          }
         }
         // Each pass must read only the previous pass's order. Writing into Index_Fertig while
         // reading from Index keeps them apart, and the copy hands the result to the next pass.
         Index_Fertig.CopyTo(Index,0);
       }
    }
    #endregion Startfunktionen

    #region FFT -Routinen
    /// <summary>
    /// Fouriertransformation eines zweikanaligen Blockes: Spalte 0 ist der Realteil, Spalte 1 der
    /// Imaginärteil, so trägt eine komplexe FFT beide Kanäle. Jede Zeile wird mit dem Eingangsfenster
    /// gewichtet und das Ergebnis durch die Sampellänge geteilt, so dass der gefaltete Betrag eines
    /// Sinus seine Amplitude in Sampelwerten ergibt.
    /// </summary>
    /// <param name="Eingang">die Daten [Sampellänge,2]</param>
    /// <returns>das komplexe Spektrum [Sampellänge,2]</returns>
    public double[,] Transformieren(double[,] Eingang)
    {
      double[,] Ausgang = Schmetterlinge(Eingang, FensterEingang, -1);
      for (Int32 i = 0; i < Sampellänge; i++)
      {
        Ausgang[i,0] /= Sampellänge;
        Ausgang[i,1] /= Sampellänge;
      }
      return Ausgang;
    }

    /// <summary>
    /// Radix-2-FFT mit den Tabellen der Klasse. Die Eingangsdaten werden mit dem Fenster gewichtet
    /// (null: ungewichtet) in die bitumgekehrte Reihenfolge (Index_Fertig) gebracht; Vorzeichen -1
    /// rechnet die FFT, +1 die inverse FFT (ohne Skalierung).
    /// </summary>
    private double[,] Schmetterlinge(double[,] Eingang, double[] Fenster, Int32 Vorzeichen)
    {
      if (Sampellänge != Eingang.Length/2)
      {
        throw new   Exception("Transformationen.FFT.dll" +
                              "     Die Länge des übergebenen Arrays entspricht nicht der vereinbarten Länge von "
                               + Sampellänge.ToString() + "!");
      }
      double[,] Daten = new double[Sampellänge,2];
      for (Int32 i = 0; i < Sampellänge; i++)
      {
        Int32 j = Index_Fertig[i];
        double Gewicht = (Fenster == null) ? 1 : Fenster[j];
        Daten[i,0] = Eingang[j,0]*Gewicht;
        Daten[i,1] = Eingang[j,1]*Gewicht;
      }
      // Blocks of length 2, 4, ... N; the twiddle factor of position k in a block of length L is
      // the table entry k*N/L, since the tables step 2*pi/N.
      for (Int32 Länge = 2; Länge <= Sampellänge; Länge *= 2)
      {
        Int32 Hälfte = Länge/2;
        Int32 Schritt = Sampellänge/Länge;
        for (Int32 Block = 0; Block < Sampellänge; Block += Länge)
        {
          for (Int32 k = 0; k < Hälfte; k++)
          {
            double Wr = COS[k*Schritt];
            double Wi = Vorzeichen*JSIN[k*Schritt];
            Int32 o = Block + k;
            Int32 u = o + Hälfte;
            double Tr = Daten[u,0]*Wr - Daten[u,1]*Wi;
            double Ti = Daten[u,0]*Wi + Daten[u,1]*Wr;
            Daten[u,0] = Daten[o,0] - Tr;
            Daten[u,1] = Daten[o,1] - Ti;
            Daten[o,0] += Tr;
            Daten[o,1] += Ti;
          }
        }
      }
      return Daten;
    }

    /// <summary>
    /// Berechnet aus dem Komplexen array eines Frequenzspektrums den Betrag.
    /// Hier werden alle FFT-Punkte unter Einbeziehung der Symetrie zurückgegeben
    /// </summary>
    /// <param name="FFT_Komplex">Komplex-array der Fouriertransformierten</param>
    /// <returns>ein array des Betrages der Fouriertransformierten</returns>
    public double[] FFT_Betrag(double[,] FFT_Komplex)
    {
      double[] Betrag = new double[Sampellänge];

      // Length of a two-dimensional array counts every element. A [N,2] spectrum has 2N, so N=8
      // gives 16/2 = 8. Only this total is checked, not the shape.
      if (Sampellänge == FFT_Komplex.Length/2)
      {
        for (Int32 i = 0; i < Sampellänge; i++)
        {
          Betrag[i] = Math.Sqrt(FFT_Komplex[i,0]*FFT_Komplex[i,0] + 
                                     FFT_Komplex[i,1]*FFT_Komplex[i,1]);
        }
        return Betrag;
      }
      else
      {
        throw new   Exception("Transformationen.FFT.dll" +
                              "     Die Länge des übergebenen Frequenzarrays entspricht nicht der vereinbarten Länge von "                                                    
                               + Sampellänge.ToString() + "!");  
      }
    }


    /// <summary>
    /// Berechnet aus dem Komplexen array eines Frequenzspektrums den Betrag.
    /// Hier werden aber nur die FFT-Punkte unter Einbeziehung der Symetrie zurückgegeben!
    /// Dadurch hat man ein gefälltes Betrags-Array!
    /// </summary>
    /// <param name="FFT_Komplex">Komplex-array der Fouriertransformierten</param>
    /// <returns>ein array des Betrages der Fouriertransformierten</returns>
    public double[] FFT_Betrag_halb(double[,] FFT_Komplex)
    {
      double[] Betrag = new double[FFT_Länge];
      // Bin 0 is read before the length check, so an array that is too small can fail here rather
      // than with the length message.
      Betrag[0] = Math.Sqrt(FFT_Komplex[0,0]*FFT_Komplex[0,0] + 
        FFT_Komplex[0,1]*FFT_Komplex[0,1]);
      if (Sampellänge == FFT_Komplex.Length/2)
        
      {
        for (Int32 i = 1; i < FFT_Länge; i++)
        {
          // Bins above index 0 are doubled so the one-sided magnitude also carries the mirrored
          // upper half. Bin 0 is left single. Bin N/2 is not part of the result.
          Betrag[i] = 2* Math.Sqrt(FFT_Komplex[i,0]*FFT_Komplex[i,0] + 
                                     FFT_Komplex[i,1]*FFT_Komplex[i,1]);
        }
        return Betrag;
      }
      else
      {
        throw new   Exception("Transformationen.FFT.dll" +
                              "     Die Länge des übergebenen Frequenzarrays entspricht nicht der vereinbarten Länge von "                                                    
                               + Sampellänge.ToString() + "!");  
      }
    }
    
    /// <summary>
    /// Die Betragswerte sind ein gespiegeltes Halbarray. Hier wird dah Array 
    /// zusammengefält um die Daten so zu bekommen, wie sonst nach der
    ///  FFT_Routine.
    /// </summary>
    /// <param name="FFT_Betrag">ein Array eines Betragsspektrums, hier aber eine Halbarray-Spiegel</param>
    /// <returns>das aus dem Spiegel gefaltete Spektrum als erhaltene Betragswerte des Frequenzspektrums nach der FFT-Routine FFT_Betrag.</returns>
    public double[] FFT_BetragFalten(double[] FFT_Betrag)
    { 
      double[] BetragFaltung = new double[FFT_Länge];
      BetragFaltung[0] = FFT_Betrag[0];
      // The input must have the full sample length, but the result has only half of it.
      if (Sampellänge == FFT_Betrag.Length)
        
      {
        for (Int32 i = 1; i < FFT_Länge; i++)
        {
          // Adds each bin to its mirror N-i. For N=8: 1+7, 2+6, 3+5. Bin 0 is copied alone, and
          // bin 4 (N/2) is never included.
          BetragFaltung[i] = FFT_Betrag[i] + 
          FFT_Betrag[Sampellänge-i];
          //Anfang und Ende gespiegelt werden zusammengefaltet
        }
        return BetragFaltung;
      }
      else
      {
        throw new   Exception("Transformationen.FFT.dll" +
                              "     Die Länge des übergebenen Frequenzarrays entspricht nicht der vereinbarten Länge von "                                                    
                               + Sampellänge.ToString() + "!");  
      }
    }
    /// <summary>
    /// Berechnet aus dem Komplexen array eines Frequenzspektrums die Phase, 
    /// Hier werden aber alle FFT-Punkte unter Einbeziehung der Symetrie zurückgegeben!
    /// </summary>
    /// <param name="FFT_Komplex">Komplex-array der Fouriertransformierten</param>
    /// <returns>ein array der Phase der Fouriertransformierten</returns>
    public double[] FFT_Phase(double[,] FFT_Komplex)
    {
      double[] Phase = new double[Sampellänge];

      if (Sampellänge == FFT_Komplex.Length/2)
      {
        for (Int32 i = 0; i < Sampellänge; i++)
        {
          // Atan2 returns angles in -pi..pi and gives 0 for a bin whose real and imaginary parts
          // are both 0.
          Phase[i]  = Math.Atan2(FFT_Komplex[i,1],FFT_Komplex[i,0]);
        }
      return  Phase;
      }
      else
      {
        throw new   Exception("Transformationen.FFT.dll" +
                              "     Die Länge des übergebenen Frequenzarrays entspricht nicht der vereinbarten Länge von "                                                    
                               + Sampellänge.ToString() + "!");  
      }
    }
    /// <summary>
    /// Berechnet aus dem Komplexen array eines Frequenzspektrums die Phase, 
    /// Hier werden aber nur die FFT-Punkte unter Einbeziehung der Symetrie zurückgegeben!
    /// Dadurch erhält man ein gefälltes Phasen-Array
    /// </summary>
    /// <param name="FFT_Komplex">Komplex-array der Fouriertransformierten</param>
    /// <returns>ein array der Phase der Fouriertransformierten</returns>
    public double[] FFT_Phase_halb(double[,] FFT_Komplex)
    {
      double[] Phase = new double[FFT_Länge];

      if (Sampellänge == FFT_Komplex.Length/2)
      {
        for (Int32 i = 0; i < FFT_Länge; i++)
        {
          // Only the first N/2 bins are kept. Phase is not scaled, unlike the halved magnitude.
          Phase[i]  = Math.Atan2(FFT_Komplex[i,1],FFT_Komplex[i,0]);
        }
      return  Phase;
      }
      else
      {
        throw new   Exception("Transformationen.FFT.dll" +
                              "     Die Länge des übergebenen Frequenzarrays entspricht nicht der vereinbarten Länge von "                                                    
                               + Sampellänge.ToString() + "!");  
      }
    }
   #endregion FFT -Routinen



    #region IFFT-Routinen

    /// <summary>
    /// Inverse Fouriertransformation (ohne weitere Skalierung); danach wird jede Zeile mit dem
    /// Ausgangsfenster gewichtet. Spalte 0 ist der Realteil, Spalte 1 der Imaginärteil.
    /// </summary>
    /// <param name="FFT_Komplex">das komplexe Spektrum [Sampellänge,2]</param>
    /// <returns>die Daten [Sampellänge,2]</returns>
    public double[,] TransformierenInvers(double[,] FFT_Komplex)
    {
      double[,] Ausgang = Schmetterlinge(FFT_Komplex, null, 1);
      for (Int32 i = 0; i < Sampellänge; i++)
      {
        Ausgang[i,0] *= FensterAusgang[i];
        Ausgang[i,1] *= FensterAusgang[i];
      }
      return Ausgang;
    }

    /// <summary>
    /// Setzt aus Betrag und Phase das komplexe Frequenzspektrum zusammen
    /// </summary>
    /// <param name="Betrag">Betrasgarray der Fouriertransformierten</param>
    /// <param name="Phase">Phase der Fouriertransformierten</param>
    /// <returns>der komplexe Zahlenraum einer Frequenzverteilung
    /// aus Betrag und Phase</returns>
    public double[,] BetragPhase_zu_Komplex(double[] Betrag, double[] Phase)
    {
      double[,] FFT_Komplex = new double[Sampellänge,2];
      // Both arrays must have the full sample length. Halved arrays from the *_halb methods are
      // rejected.
      if (Betrag.Length == Sampellänge && Phase.Length == Sampellänge)
      {
        for (Int32 i = 0; i < Sampellänge; i++)
        {
          FFT_Komplex[i,0] = Betrag[i]*Math.Cos(Phase[i]);
          FFT_Komplex[i,1] = Betrag[i]*Math.Sin(Phase[i]);
        }
        return FFT_Komplex;
      }
      else
      {
        throw new   Exception("Transformationen.FFT.dll" +
                              "     Die Länge der Arrays für Betrag oder Phase " +
                              "entsprechen nicht der vereinbarten Länge von "           
                               + Sampellänge.ToString() + "!");  
      }
    }
    #endregion IFFT-Routinen

  }  
}
