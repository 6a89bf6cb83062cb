/*
 * Computes one level of a 5/3 wavelet transform and its inverse on the leading block of an N×2
 * array, with each column filtered on its own using the same taps. The forward pass puts low-pass
 * results in rows 0..pos-1 and high-pass results in rows pos..ArrLaeng-1. The inverse reads that
 * layout and interleaves even and odd samples back. At both edges, missing neighbours are
 * mirrored, which shows up as summed taps. When Stufe is above 0, rows past the block are copied
 * through unchanged.
 */
using System;

namespace Transformationen.Wavelet
{
 public class WaveletDaubechies53_Einfach
  {
   #region Felder

   /// <summary>
   /// Analysis taps: TP is the 5-tap low-pass filter centred on index 2, and HP is the 3-tap
   /// high-pass filter centred on index 1.
   /// </summary>
   private double[] TP = null;
   private double[] HP = null;

   /// <summary>
   /// Synthesis taps: TP_I weights low-pass coefficients and HP_I weights high-pass coefficients.
   /// </summary>
   private double[] TP_I = null;
   private double[] HP_I = null;

   #endregion

   #region Konstruktoren

   public WaveletDaubechies53_Einfach()
    {
     TP = new double[5];
     HP = new double[3];

     TP_I = new double[3];
	 HP_I = new double[5];

	 TP[0] = -0.125; TP[1] = 0.25; TP[2] = 0.75;
     TP[3] = 0.25;  TP[4] = -0.125;

     HP[0] = -0.25; HP[1] = 0.5; HP[2] = -0.25;

	 TP_I[0] = 0.5;  TP_I[1] = 1.0; TP_I[2] = 0.5;

	 HP_I[0] = -0.25; HP_I[1] = -0.5; HP_I[2] = 1.5;
	 HP_I[3] = -0.5;  HP_I[4] = -0.25;
    }//Konstruktor

   #endregion

   #region Methoden

   public double[,] Transformieren(double[,] Eingang, int Stufe)
    {
     int AnzElem = Eingang.Length/2;
     // Block length at this level: Stufe 0 covers all N rows, while Stufe 2 with N 64 covers 16
     // rows.
     int ArrLaeng = (AnzElem/(int)(Math.Pow(2,Stufe)));
     double[,] Ausgang = new double[AnzElem,2];
     int pos = 0;
     int j = 0;

     if(ArrLaeng < 4)
      throw new System.Exception("Transformationen.Wavelet.Daubechies53.dll" +
                                 "    " +
                                 "Die Länge des zu bearbeitenden Arraystückes muß " +
			         "größer als 4 sein!");

	 if(Stufe < 0)
	  throw new System.Exception("Transformationen.Wavelet.Daubechies53.dll" +
	                             "    " +
			             "Die ganze Zahl für die Stufe muß größer " +
				     "oder gleich 0 sein!");

     if( (ArrLaeng%2) != 0 )
      throw new System.Exception("Transformationen.Wavelet.Daubechies53.dll" +
                                 "    " +
                                 "Die Länge des zu bearbeitenden Arraystückes ist nicht " +
			         "durch 2 teilbar!");

	 // pos is the row where the high-pass half starts; with ArrLaeng 8, low-pass goes to rows 0-3
	 // and high-pass to rows 4-7.
	 pos = ArrLaeng/2;

	 // The copy keeps the rows from ArrLaeng on. At Stufe 0 every row is written below, so no copy
	 // is made.
	 if(Stufe != 0)
      Array.Copy(Eingang,0,Ausgang,0,AnzElem*2);

	 // The first low-pass value is centred on sample 0, with x[-1] mirrored to x[1] and x[-2] to
	 // x[2], hence the summed taps. The high-pass value at row pos is centred on sample 1.
	 Ausgang[0,0] = Eingang[0,0]*TP[2] + Eingang[1,0]*(TP[1] + TP[3]) + Eingang[2,0]*(TP[0] + TP[4]);
	 Ausgang[pos,0] = Eingang[0,0]*HP[0] + Eingang[1,0]*HP[1] + Eingang[2,0]*HP[2];

	 Ausgang[0,1] = Eingang[0,1]*TP[2] + Eingang[1,1]*(TP[1] + TP[3]) + Eingang[2,1]*(TP[0] + TP[4]);
	 Ausgang[pos,1] = Eingang[0,1]*HP[0] + Eingang[1,1]*HP[1] + Eingang[2,1]*HP[2];


	 // i steps 0, 2, ..., ArrLaeng-6, giving j 1..pos-2. Low-pass row j is centred on sample i+2,
	 // and high-pass row j+pos on sample i+3. For ArrLaeng 8, i 0 and 2 fill j 1 and 2, and the
	 // edge lines fill j 0 and 3.
	 for(int i=0; i<(ArrLaeng - 4); i+=2)
	  {
	   j = ((i + 2)/2);

       Ausgang[j,0] = Eingang[i,0]*TP[0] + Eingang[i+1,0]*TP[1] + Eingang[i+2,0]*TP[2] + Eingang[i+3,0]*TP[3] + Eingang[i+4,0]*TP[4];
	   Ausgang[j+pos,0] = Eingang[i+2,0]*HP[0] + Eingang[i+3,0]*HP[1] + Eingang[i+4,0]*HP[2];

	   Ausgang[j,1] = Eingang[i,1]*TP[0] + Eingang[i+1,1]*TP[1] + Eingang[i+2,1]*TP[2] + Eingang[i+3,1]*TP[3] + Eingang[i+4,1]*TP[4];
	   Ausgang[j+pos,1] = Eingang[i+2,1]*HP[0] + Eingang[i+3,1]*HP[1] + Eingang[i+4,1]*HP[2];
	  }//for


	 // The last low-pass value is centred on sample ArrLaeng-2. The missing x[ArrLaeng] is
	 // mirrored to x[ArrLaeng-2], so TP[4] folds into TP[2]. The last high-pass value, at row
	 // pos+(pos-1), uses the same mirror.
	 Ausgang[(pos-1),0] = Eingang[(ArrLaeng-4),0]*TP[0] + Eingang[(ArrLaeng-3),0]*TP[1] +
	                      Eingang[(ArrLaeng-2),0]*(TP[2] + TP[4]) + Eingang[(ArrLaeng-1),0]*TP[3];
     Ausgang[(ArrLaeng-1),0] = Eingang[(ArrLaeng-2),0]*(HP[0] + HP[2]) +
			       Eingang[(ArrLaeng-1),0]*HP[1];

     Ausgang[(pos-1),1] = Eingang[(ArrLaeng-4),1]*TP[0] + Eingang[(ArrLaeng-3),1]*TP[1] +
	                      Eingang[(ArrLaeng-2),1]*(TP[2] + TP[4]) + Eingang[(ArrLaeng-1),1]*TP[3];
     Ausgang[(ArrLaeng-1),1] = Eingang[(ArrLaeng-2),1]*(HP[0] + HP[2]) +
			       Eingang[(ArrLaeng-1),1]*HP[1];


	 return Ausgang;
    }//Transformieren

   public double[,] TransformierenInvers(double[,] Eingang, int Stufe)
    {
     int AnzElem = Eingang.Length/2;
     int ArrLaeng = (AnzElem/(int)(Math.Pow(2,Stufe)));
     double[,] Ausgang = new double[AnzElem,2];
     int pos = 0;
     int j = 0;

	 if(Stufe < 0)
	  throw new System.Exception("Transformationen.Wavelet.Daubechies53.dll" +
	                             "    " +
			             "Die ganze Zahl für die Stufe muß größer " +
				     "oder gleich 0 sein!");

	 // Reads low-pass coefficients from rows 0..pos-1 and high-pass from pos..ArrLaeng-1, as the
	 // forward pass left them.
	 pos = ArrLaeng/2;

	 if(Stufe != 0)
      Array.Copy(Eingang,0,Ausgang,0,AnzElem*2);

     // Even sample 0 mirrors the high-pass value before row pos onto row pos itself, so HP_I[1]
     // and HP_I[3] both hit Eingang[pos].
     Ausgang[0,0] = Eingang[0,0]*TP_I[1] + Eingang[pos,0]*(HP_I[1] + HP_I[3]);
     Ausgang[0,1] = Eingang[0,1]*TP_I[1] + Eingang[pos,1]*(HP_I[1] + HP_I[3]);

     Ausgang[1,0] = Eingang[0,0]*TP_I[0] + Eingang[1,0]*TP_I[2] +
                    Eingang[pos,0]*(HP_I[0] + HP_I[2]) + Eingang[pos+1,0]*HP_I[4];
     Ausgang[1,1] = Eingang[0,1]*TP_I[0] + Eingang[1,1]*TP_I[2] +
                    Eingang[pos,1]*(HP_I[0] + HP_I[2]) + Eingang[pos+1,1]*HP_I[4];

     // Each i rebuilds samples 2(i+1) and 2(i+1)+1 from low-pass rows i+1 and i+2 and high-pass
     // rows i+pos..i+pos+2. For pos 4 this runs i 0 and 1, filling samples 2-5.
     for(int i=0; i<(pos-2); i++)
	  {
	   j = 2*(i+1);

       Ausgang[j,0] = Eingang[i+1,0]*TP_I[1] + Eingang[i+pos,0]*HP_I[1] + Eingang[i+pos+1,0]*HP_I[3];
       Ausgang[j,1] = Eingang[i+1,1]*TP_I[1] + Eingang[i+pos,1]*HP_I[1] + Eingang[i+pos+1,1]*HP_I[3];

       Ausgang[j+1,0] = Eingang[i+1,0]*TP_I[0] + Eingang[i+2,0]*TP_I[2] +
                        Eingang[i+pos,0]*HP_I[0] + Eingang[i+pos+1,0]*HP_I[2] + Eingang[i+pos+2,0]*HP_I[4];

       Ausgang[j+1,1] = Eingang[i+1,1]*TP_I[0] + Eingang[i+2,1]*TP_I[2] +
		        Eingang[i+pos,1]*HP_I[0] + Eingang[i+pos+1,1]*HP_I[2] + Eingang[i+pos+2,1]*HP_I[4];
	  }//for

     // Rows pos-1, ArrLaeng-2 and ArrLaeng-1 hold the last low-pass value and the last two
     // high-pass values.
     Ausgang[(ArrLaeng-2),0] = Eingang[(pos-1),0]*TP_I[1] + Eingang[(ArrLaeng-2),0]*HP_I[1] + Eingang[(ArrLaeng-1),0]*HP_I[3];
     Ausgang[(ArrLaeng-2),1] = Eingang[(pos-1),1]*TP_I[1] + Eingang[(ArrLaeng-2),1]*HP_I[1] + Eingang[(ArrLaeng-1),1]*HP_I[3];

     // Mirroring s[pos] to s[pos-1] and d[pos] to d[pos-2] gives the summed TP_I and HP_I taps for
     // the final odd sample.
     Ausgang[(ArrLaeng-1),0] = Eingang[(pos-1),0]*(TP_I[0] + TP_I[2]) + Eingang[(ArrLaeng-2),0]*(HP_I[0] + HP_I[4]) +
                               Eingang[(ArrLaeng-1),0]*HP_I[2];
     Ausgang[(ArrLaeng-1),1] = Eingang[(pos-1),1]*(TP_I[0] + TP_I[2]) + Eingang[(ArrLaeng-2),1]*(HP_I[0] + HP_I[4]) +
                               Eingang[(ArrLaeng-1),1]*HP_I[2];

     return Ausgang;
    }//TransformierenInvers

   #endregion
  }//Klasse WaveletDaubechies53_Einfach
}
