/*
 * Runs a multi-level 5/3 wavelet transform over an N×2 array, and handles both columns the same
 * way, each on its own. The constructor fixes N and derives the number of levels, creating one
 * single-level transformer per level. The forward pass feeds one buffer through the levels with
 * Stufe 0, 1, 2 and so on; each level rewrites only the leading N/2^Stufe rows. The inverse walks
 * the same levels with Stufe counting down, so both directions need the N given to the
 * constructor.
 */
using System;

namespace Transformationen.Wavelet
{
 public class WaveletDaubechies53
  {
   #region Felder

   private int AnzahlSampels = 0;
   /// <summary>
   /// Number of levels, and the length of WTrans.
   /// </summary>
   private int Teile = 0;
   private WaveletDaubechies53_Einfach[] WTrans = null;

   #endregion

   #region Konstruktoren

   public WaveletDaubechies53(int Sampelzahl)
    {
     int Rest = Sampelzahl;
     AnzahlSampels = Sampelzahl;
     Teile = 0;

     if( (Sampelzahl%2) != 0 )
      throw new System.Exception("Transformationen.Wavelet.Mehrfach.dll" +
                                 "    " +
                                 "Die Anzahl der Sampels muß eine gerade Zahl sein!");

     //* Ausrechnen, wie oft man die Wavelettransformation anwenden muß */
     while( Math.IEEERemainder(Rest,2) == 0 )
      {
       // Halving goes on while Rest is even and stops once Rest is at most 4. For example, 64
       // gives 32, 16, 8, 4 and Teile 4. 12 gives 6, 3 and Teile 2. 10 gives 5, which is odd, so
       // Teile is 1.
       Rest /= 2;
       Teile++;
       if(Rest <= 4)
        break;
      }//while

     WTrans = new WaveletDaubechies53_Einfach[Teile];
     //* Die einzelnen Schichten initialisieren */
     for(int i=0; i<Teile; i++)
      WTrans[i] = new WaveletDaubechies53_Einfach();
    }//Konstruktor bei vorgegebener Anzahl der Datenpunkte

   #endregion

   #region Methoden

   public double[,] Transformieren(double[,] Eingang)
    {
     // Length counts both columns, so halving it gives the row count.
     int AnzElem = Eingang.Length/2;
     int Stufe = 0;
     double[,] Ausgang = null;
     double[,] Puffer = new double[AnzElem,2];

     if(AnzElem != AnzahlSampels)
      throw new System.Exception("Transformationen.Wavelet.Mehrfach.dll" +
                                 "    " +
                                 "Die Länge des zu transformierenden Arrays stimmt " +
                                 "nicht mit dem im Konstruktor vereinbarten Wert überein!");

     //* Orginal in den Puffer kopieren */
     Array.Copy(Eingang,0,Puffer,0,AnzElem*2);
     // Level i gets Stufe i, so it works on the first N/2^i rows. Those rows hold the low-pass
     // half of the previous level, while later rows keep their earlier high-pass values.
     for(int i=0; i<Teile; i++)
      {
       Ausgang = WTrans[i].Transformieren(Puffer,Stufe);
       // Writing back into Puffer makes the result the next level's input; Puffer, not Ausgang, is
       // returned.
       Array.Copy(Ausgang,0,Puffer,0,Ausgang.Length);
       Stufe++;
      }//for

     return Puffer;
    }//Transformieren

   public double[,] TransformierenInvers(double[,] Eingang)
   {
    int AnzElem = Eingang.Length/2;
    // Starts at the coarsest level, Teile-1, and counts down to 0, undoing the forward levels in
    // reverse order.
    int Stufe = Teile - 1;
    double[,] Ausgang = null;
    double[,] Puffer = new double[AnzElem,2];

    if(AnzElem != AnzahlSampels)
     throw new System.Exception("Transformationen.Wavelet.Mehrfach.dll" +
                                "    " +
                                "Die Länge des rückzutransformierenden Arrays stimmt " +
                                "nicht mit dem im Konstruktor vereinbarten Wert überein!");

    //* Orginal in den Puffer kopieren */
    Array.Copy(Eingang,0,Puffer,0,AnzElem*2);
    for(int i=0; i<Teile; i++)
     {
      Ausgang = WTrans[i].TransformierenInvers(Puffer,Stufe);
      Array.Copy(Ausgang,0,Puffer,0,Ausgang.Length);
      Stufe--;
     }//for

    return Puffer;
   }//TransformierenInvers

   #endregion
  }//Klasse WaveletDaubechies53
}
