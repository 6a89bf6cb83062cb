/*
 * Draws an equalizer control: a logarithmic frequency ruler along the bottom, a dB grid from +20
 * to −20 dB, and a curve through one point per handle. Skale_erzeugen is the hub, and changes of
 * size, parent, colours, frequency range or data length call it. It recomputes the axis scales,
 * rebuilds the handle table with two handles per octave of the bin range, and redraws the grid
 * into a background bitmap. It then keeps or resets the handle gains. griffWerte holds a bin index
 * and a gain per handle; EQ_Berechnen interpolates those gains linearly into eq_werte, one value
 * per bin, and Paint draws the curve and handles over the background.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Panel
{
	public partial class Equalizer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Breite and Höhe copy the control size in Skale_erzeugen, raised to at least 1;
		/// FrequenzSkaleHöhe is the pixel strip at the bottom kept for the frequency ruler and left
		/// out of the dB range.
		/// </summary>
		private int Breite = 0, Höhe = 0, Mitte, FrequenzSkaleHöhe = 25; // abgeleitete Grafikwerte
		private int AnzahlKurvenAbschnitte;
		/// <summary>
		/// f_U and f_Max are the axis limits in Hz; an f_U of 0 makes the axis begin at 1 Hz, since
		/// log10 of 0 has no position.
		/// </summary>
		private int f_U=0, f_Max = 22050, anfassergröße = 6;
		/// <summary>
		/// Index into Anfasser of the handle that Paint fills solid; -1 fills none.
		/// </summary>
		private int GriffFüllung = -1;
		/// <summary>
		/// Number of equalizer bins, a power of two; the default 2048 yields 22 curve segments and
		/// 23 handles.
		/// </summary>
		private int längeReglerdaten = 2048;
		public int LängeReglerdaten { set
									{
										int quotient = value;
										// Halves until the value is odd; only a power of two
										// leaves 1. 2048 passes, while 1536 leaves 3 and throws.
										// 0 stays 0 and is refused below.
										while (quotient != 0 && quotient % 2 == 0)
											quotient /= 2;
										if (quotient > 1 || value < 2)
											throw new Exception("Panel.Equalizer.dll     Die Länge der Reglerdaten ist keine Potenz von 2 0der kleiner als 2!");
										// Stored only after the check; Skale_erzeugen then resizes
										// the handle table and EQ_Werte to the new length.
										längeReglerdaten = value;
										Skale_erzeugen();
									}
								  }

		private int[] eckFrequenzen = {0, 22050};
		/// <summary>
		/// The getter writes f_U and f_Max back into the stored array before returning it, so
		/// writing into the returned array does not move the limits; only assigning an array
		/// through the setter does.
		/// </summary>
		[CategoryAttribute("Equalizer"),
		DescriptionAttribute("Zu verarbeitender Frequenzbereich")]
		public int[] Eckfrequenzen{ get { eckFrequenzen[0] = f_U; eckFrequenzen[1] = f_Max; return eckFrequenzen; }
									set
									{
										// Rules: 0 < upper limit <= 96000 and 0 <= lower limit <
										// upper limit. The array needs at least two elements.
										// Refused limits are not stored.
										if (value[1] <= 0 || value[1] > 96000)
											throw new Exception("Display.Spektrograph.dll    Die Endfrequenz des Spektrums liegt nicht im zulässigen Bereich! (bis maximal 96000Hz)");
										if (value[0] < 0 || value[0] >= value[1])
											throw new Exception("Panel.Equalizer.dll    Die kleinste darzustellenden Frequenz des Spektrums von "+value[0].ToString()
												+" liegt nicht zwischen 0 und der maximalen Frequenz!");
										// The caller's array is kept by reference, and the scale
										// is rebuilt from the new limits.
										eckFrequenzen = value;
										f_U = eckFrequenzen[0];
										f_Max = eckFrequenzen[1];
										Skale_erzeugen();
									}
								  }

		/// <summary>
		/// MaßstabY is dB per pixel, MaßstabX pixels per decade of frequency, Offset the pixel
		/// shift that puts the lower limit at x = 0, and Herz_p_Wert the Hz covered by one bin.
		/// </summary>
		private	double MaßstabY, Herz_p_Wert, MaßstabX, Offset;


		/// <summary>
		/// eq_werte holds one gain factor per bin; griffWerte holds one row per handle with the bin
		/// index in column 0 and the factor in column 1.
		/// </summary>
		private double[] eq_werte = null;
		private double[,] griffWerte = null;

		/// <summary>
		/// Returns the live array, which each rebuild replaces with a zeroed one of length
		/// längeReglerdaten until EQ_Berechnen fills it.
		/// </summary>
		public double[] EQ_Werte { get { return eq_werte; } }

		/// <summary>
		/// The getter hands out the live table, so edits through it skip PunkteSetzen; the setter
		/// stores the given array and then calls PunkteSetzen.
		/// </summary>
		public double[,] GriffWerte { get { return griffWerte; }
									  set {	griffWerte = value;
											PunkteSetzen();
											}
									}


		private Color Color_Zahlen = Color.DarkKhaki;
		[CategoryAttribute("Equalizer"),
		DescriptionAttribute("Farbe der SkalenbeZeichnenung")]
		public Color Farbe_Zahlen { get { return Color_Zahlen; }
									set {	Color_Zahlen = value;
											Skale_erzeugen();
											}
									}
		private Color Color_Scale = Color.Gray;
		[CategoryAttribute("Equalizer"),
		DescriptionAttribute("Farbe für die Hauptlinien der Scale")]
		public Color Farbe_Scale { get { return Color_Scale; }
			set {	Color_Scale = value;
					Skale_erzeugen(); }			}


		private Color Color_Frequenzlineal = Color.Indigo;
		[CategoryAttribute("Equalizer"),
		DescriptionAttribute("Farbe des Frequenzlineales")]
		public Color Farbe_Frequenzlineal{ get { return Color_Frequenzlineal; }
			set {	Color_Frequenzlineal = value;
					Skale_erzeugen();	}			}

		private Color Color_Nullinie = Color.DarkViolet;
		[CategoryAttribute("Equalizer"),
		DescriptionAttribute("Farbe der Amplitudennullinie")]
		public Color Farbe_Nullinie { get { return Color_Nullinie; }
			set {	Color_Nullinie = value;
					Skale_erzeugen(); }
			}

		private Color ColorKurve = Color.Gold;
		[CategoryAttribute("Equalizer"),
		DescriptionAttribute("Farbe der Kurve")]
		public Color FarbeKurve { get { return ColorKurve; }
			set {	ColorKurve = value;
					Skale_erzeugen();	}			}
		private Color ColorAnfasser = Color.Gold;
		[CategoryAttribute("Equalizer"),
		DescriptionAttribute("Farbe der Anfasser")]
		public Color FarbeAnfasser { get { return ColorAnfasser; }
									set {	ColorAnfasser = value;
											Skale_erzeugen();	}			}
			
		/// <summary>
		/// Grid bitmap owned by the control, disposed and recreated on each rebuild and shown as
		/// BackgroundImage.
		/// </summary>
		private Bitmap Hintergrund = null;
		/// <summary>
		/// GriffPositionen has one point per handle, in handle order, and is drawn as the curve;
		/// Anfasser has one rectangle per handle.
		/// </summary>
		private Point[] GriffPositionen = null;
		private System.Drawing.Rectangle[] Anfasser = null;

		private ToolTip tooltip = new ToolTip();
		private System.ComponentModel.Container components = null;

		public Equalizer()
		{
			InitializeComponent();
			// ResizeRedraw repaints the whole control on a size change rather than only the
			// uncovered part.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			// The tooltip stays off until the mouse moves over the plot area above the ruler.
			tooltip.AutoPopDelay = 0;
			tooltip.Active = false;
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>

		private void InitializeComponent()
		{
			// 
			// Equalizer
			//
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.Name = "Equalizer";
			this.Size = new System.Drawing.Size(512, 200);
			this.Resize += new System.EventHandler(this.Equalizer_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Equalizer_Paint);
			this.BackColorChanged += new System.EventHandler(this.Equalizer_BackColorChanged);
			this.DoubleClick += new System.EventHandler(this.Equalizer_DoubleClick);
			this.ParentChanged += new System.EventHandler(this.Equalizer_ParentChanged);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Equalizer_MouseMove);
			this.MouseWheel += new MouseEventHandler(this.Equalizer_MouseWheel);
			this.MouseDown +=new MouseEventHandler(this.Equalizer_MouseDown);
		}
		#endregion

		#region Event_Handling
		private void Equalizer_ParentChanged(object sender, System.EventArgs e)
		{
			Skale_erzeugen();
		}

		private void Equalizer_Resize(object sender, System.EventArgs e)
		{
			Skale_erzeugen();

		}
		private void Equalizer_BackColorChanged(object sender, EventArgs e)
		{
			Skale_erzeugen();
		}


		/// <summary>
		/// Rebuilds all derived state in this order: scales, handle table, background bitmap, then
		/// the handle gains, which need the new table.
		/// </summary>
		private void Skale_erzeugen()
		{
			double d;
			Breite = this.Width;
			Höhe = this.Height;
			// new Bitmap refuses a zero width or height, so both are raised to 1.
			if (Breite == 0)
				Breite = 1;
			if (Höhe == 0)
				Höhe = 1;

			Mitte = (Höhe-FrequenzSkaleHöhe)/2; // halbierte Fensterhöhe (ohne Frequenzskale)
			// The plot height spans 40 dB; with Höhe 200 the plot is 175 px, so one pixel is about
			// 0.23 dB and Mitte 87 is the 0 dB row.
			MaßstabY = 40.0 / (Höhe-FrequenzSkaleHöhe);

			// x = MaßstabX·log10(f) − Offset maps f_Max to Breite and either 1 Hz or f_U to 0.
			// With f_U 0, f_Max 22050 and Breite 512, MaßstabX is 512/4.343 ≈ 117.9 px per decade
			// and 1000 Hz lands near x 354.
			if (f_U == 0)
			{
				MaßstabX = Breite/Math.Log10(f_Max); // Umrechnungsfaktor für die x-Richung
				Offset = 0;
			}
			else
			{
				MaßstabX = Breite/Math.Log10((double)f_Max/f_U); // Umrechnungsfaktor für die x-Richung
				Offset = MaßstabX * Math.Log10(f_U); // Verschiebungsfaktor für die untere spektrale Grenze 
			}
			// Counts the halvings down to 2, plus one, which is log2 of the length, then doubles
			// it for two handles per octave: 2048 gives 11, then 22 segments.
			AnzahlKurvenAbschnitte = 1;
			d = längeReglerdaten;
			while (d > 2)
			{
				d /= 2;
				AnzahlKurvenAbschnitte++;
			}
			AnzahlKurvenAbschnitte *= 2;
			// Only the X coordinates of these points are set in this method.
			GriffPositionen = new System.Drawing.Point[AnzahlKurvenAbschnitte+1];
			// The handle table is replaced on every rebuild; the values set on the handles are
			// kept below as long as their number stays the same.
			double[,] alteGriffWerte = griffWerte;
			griffWerte = new double[AnzahlKurvenAbschnitte+1, 2];

			Anfasser = new System.Drawing.Rectangle[AnzahlKurvenAbschnitte+1];

			eq_werte = new double[längeReglerdaten];
			// With 22050 Hz and 2048 bins one bin spans about 10.77 Hz.
			Herz_p_Wert = (double)f_Max/längeReglerdaten; // Frequenz je Fensterabtastwert

			// Bin 0 has no logarithmic position, so handle 0 goes to x = −Offset, the place of 1
			// Hz; handle 1 is bin 1, about 10.77 Hz by default. Every handle starts at factor 1.
			griffWerte[0,0] = 0;
			griffWerte[0,1] = 1;
			GriffPositionen[0].X = (int)-Offset; // Position des Startpunktes der Kurve
			griffWerte[1,0] = 1;
			griffWerte[1,1] = 1;
			GriffPositionen[1].X = (int)(MaßstabX*Math.Log10(Herz_p_Wert) - Offset);
			// Handles 2i and 2i+1 sit at bins 2^i and 1.5·2^i; for 2048 that gives 2, 3, 4, 6, 8,
			// 12 … 1024, 1536.
			for (int i=1; i<=AnzahlKurvenAbschnitte/2-1; i++)
			{
				int n = 2*i;
				griffWerte[n,0] = Math.Pow(2,i);
				griffWerte[n+1,0] = Math.Pow(2,i) + Math.Pow(2,i-1);
				griffWerte[n,1] = 1;
				griffWerte[n+1,1] = 1;
				GriffPositionen[n].X = (int)(MaßstabX*Math.Log10(griffWerte[n,0] * Herz_p_Wert) - Offset);
				GriffPositionen[n+1].X = (int)(MaßstabX*Math.Log10(griffWerte[n+1,0] * Herz_p_Wert) - Offset);
			}
			// The last handle is bin längeReglerdaten, which is f_Max and so lands at x = Breite.
			griffWerte[AnzahlKurvenAbschnitte,0] = längeReglerdaten;
			griffWerte[AnzahlKurvenAbschnitte,1] = 1;
			GriffPositionen[AnzahlKurvenAbschnitte].X = (int)(MaßstabX*Math.Log10(griffWerte[AnzahlKurvenAbschnitte,0]* Herz_p_Wert) - Offset);
			


			if (Hintergrund != null)
				Hintergrund.Dispose();
			Hintergrund = new Bitmap(Breite, Höhe); // neu erzeugen
			Graphics BackGraph = Graphics.FromImage(Hintergrund); //DC Hintergrund holen
			Pen Pen_Nullinie = new Pen(Color_Nullinie,2f);
			Pen Pen_Scale = new Pen(this.Color_Scale);
			Pen Pen_Scale2 = new Pen(this.Color_Scale,2f);
			Brush Brushschwarz = new SolidBrush(Color_Zahlen);
			Font Font_Schrift = new Font("Arial", 7);
		
		// ---------------	den Equalizer beschriften		
		//Grafik löschen:
			using (Brush Brush_Hintergrund = new SolidBrush(this.BackColor))
				BackGraph.FillRectangle(Brush_Hintergrund, this.ClientRectangle);
		// Hintergrund des Frequenzlineales:
			using (Brush Brush_Frequenzlineal = new SolidBrush(Color_Frequenzlineal))
				BackGraph.FillRectangle(Brush_Frequenzlineal,0, Höhe-FrequenzSkaleHöhe, Breite, Höhe);
			// Walks tick values upward from f_U: each pass draws one mark at x and steps gr. A
			// full-height line with a label marks 1, 10, 100, 1000 and 10000 Hz, and other values
			// get a 10 px tick in the ruler strip.
			float x=0;
			int gr = f_U;	// Beschriftungszähler
			while (x < Breite)
			{
			    // The blocks run from high to low ranges, so a step that crosses into the next
			    // decade is not handled again in the same pass; 9 becomes 10, and 10 is drawn in
			    // the next pass.
			    if (gr >= 10000 && gr < 100000)
				{ // 20000 (40000...)...90000
					if (gr == 10000)
					{
						BackGraph.DrawLine(Pen_Scale2, x, 0, x, Höhe);
						BackGraph.DrawString(gr.ToString() +" Hz", Font_Schrift, Brushschwarz, x+1, Höhe-23);
					}
					else
						for (int b=0; b<Höhe; b++)
						{
							BackGraph.DrawLine(Pen_Scale, x, Höhe-10, x, Höhe);
							if (b > 10)
								break;
						}
					gr += 10000;
				}
				if (gr >= 1000 && gr < 10000 )
				{ // 2000 (3000...)...9000
					if (gr == 1000)
					{
						BackGraph.DrawLine(Pen_Scale2, x, 0, x, Höhe);
						BackGraph.DrawString(gr.ToString() +" Hz", Font_Schrift, Brushschwarz, x+1, Höhe-23);
					}
					else
						BackGraph.DrawLine(Pen_Scale, x, Höhe-10, x, Höhe);
					gr += 1000;
				}
				if (gr >= 100 && gr < 1000)
				{ // 200 (300...)...900
					if (gr == 100)
					{
						BackGraph.DrawLine(Pen_Scale2, x, 0, x, Höhe);
						BackGraph.DrawString(gr.ToString() +" Hz", Font_Schrift, Brushschwarz, x+1, Höhe-23);
					}
					else
						BackGraph.DrawLine(Pen_Scale, x, Höhe-10, x, Höhe);
					gr += 100;
				}
				if (gr >= 10 && gr < 100)
				{ // 20 30 40...70 80 90
					if (gr == 10)
					{
						BackGraph.DrawLine(Pen_Scale2, x, 0, x, Höhe);
						BackGraph.DrawString(gr.ToString() +" Hz", Font_Schrift, Brushschwarz, x+1, Höhe-23);
					}
					else
						BackGraph.DrawLine(Pen_Scale, x, Höhe-10, x, Höhe);
					gr += 10;
				}
				if (gr >= 0 && gr < 10)
				{ // 1 2 3...8 9
					if (gr == 1)
					{
						BackGraph.DrawLine(Pen_Scale2, x, 0, x, Höhe);
						BackGraph.DrawString(gr.ToString() +" Hz", Font_Schrift, Brushschwarz, x+1, Höhe-23);
					}
					else
						BackGraph.DrawLine(Pen_Scale, x, Höhe-10, x, Höhe);
					gr++;
				}												
				// gr stops growing once it reaches 100000, and since f_Max is at most 96000 that x
				// already lies beyond Breite, which ends the loop.
				x = (float)(MaßstabX*Math.Log10(gr)-Offset);
			}
			
			// Grid lines every 5 dB from +15 down to −20 dB. dBZaehler 20 puts 0 dB at half the
			// plot height, and 40 puts −20 dB at the plot bottom; both use the thicker null-line
			// pen. Labels sit 11 px above each line.
			double dB = 0;
			float Yposition = Höhe-FrequenzSkaleHöhe;
			float MassstabY = 0;
			for (int dBZaehler = 5; dBZaehler <= 40; dBZaehler +=5)
			{
				dB = 20-dBZaehler;
				MassstabY = Yposition / 40 * dBZaehler;
				if (dBZaehler == 20)
				{
					BackGraph.DrawLine(Pen_Nullinie, 0, MassstabY, Breite, MassstabY);
					BackGraph.DrawString(dB +" dB", Font_Schrift, Brushschwarz, 1, MassstabY-11);
				}
				else if (dBZaehler == 40)
				{
					BackGraph.DrawLine(Pen_Nullinie, 0, MassstabY, Breite, MassstabY);
					BackGraph.DrawString(dB +" dB", Font_Schrift, Brushschwarz, 1, MassstabY-11);
				}
				else
				{
					BackGraph.DrawLine(Pen_Scale, 0, MassstabY, Breite, MassstabY);
					BackGraph.DrawString(dB +" dB", Font_Schrift, Brushschwarz, 1, MassstabY-11);
				}
					
			}
			

			BackGraph.Dispose();
			Pen_Nullinie.Dispose();
			Pen_Scale.Dispose();
			Pen_Scale2.Dispose();
			Brushschwarz.Dispose();
			Font_Schrift.Dispose();

			// Gains survive a rebuild only when the handle count is unchanged; otherwise, and on
			// the first call when no old table exists, Reset runs.
			if (alteGriffWerte != null && alteGriffWerte.Length == griffWerte.Length)
			{
				for (int i = 0; i <= AnzahlKurvenAbschnitte; i++)
					griffWerte[i, 1] = alteGriffWerte[i, 1];
				PunkteSetzen();
			}
			else
				Reset();
			this.BackgroundImage=Hintergrund;
		}

		private void Equalizer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				PunktBewegen();
			// Ctrl with the left button runs PunktRücksetzen after PunktBewegen on the same event.
			if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
				PunktRücksetzen();
			if (PointToClient(Control.MousePosition).Y < Höhe-FrequenzSkaleHöhe)
			{
				tooltip.Active = true;
				// Reverses the axis mapping: dB = MaßstabY·(Mitte − Y) and f = 10^((X +
				// Offset)/MaßstabX). At the default 512 px width and 0–22050 Hz, X 256 reads about
				// 148.5 Hz, the geometric middle of 1 and 22050 Hz.
				double db = MaßstabY*(Mitte - PointToClient(Control.MousePosition).Y);
				double Herz = Math.Pow(10, (PointToClient(Control.MousePosition).X+Offset)/MaßstabX);
				tooltip.SetToolTip(this, Herz.ToString("#,##0.00")+" Hz / "+db.ToString("#0.0")+" dB");
			}
			else
				tooltip.Active = false;
		}
		/// <summary>
		/// Same button logic as MouseMove, so a click acts without moving the mouse.
		/// </summary>
		private void Equalizer_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				PunktBewegen();
			if (e.Button == MouseButtons.Left && Control.ModifierKeys == Keys.Control)
				PunktRücksetzen();
		}
		#region calc/paint
		
		/// <summary>
		/// Fills eq_werte by linear interpolation between neighbouring handles over the bins
		/// between them, then invalidates to repaint.
		/// </summary>
		private void EQ_Berechnen()
		{
			double n;
			//genaue Anzahl der Abtastwerte ermitteln:
			for (int i=0; i<AnzahlKurvenAbschnitte; i++)
			{
				// Slope per bin; handles at bins 1024 with factor 1 and 1536 with factor 2 give
				// 1/512, so bin 1280 gets 1.5.
				n = (griffWerte[i+1, 1]-griffWerte[i, 1])/(griffWerte[i+1,0]-griffWerte[i,0]); // zu überbrückende EQ-Differenz/Anzahl der zu überbrückenden Werte
				// Covers bins from the left handle up to one short of the right one, so each bin
				// is written once; the last handle's bin equals the array length and is never
				// written.
				for (int hi=0; hi < griffWerte[i+1, 0]-griffWerte[i, 0]; hi++)
					eq_werte[(int)griffWerte[i, 0] + hi]=griffWerte[i, 1] + n*hi;
			}
			Invalidate();
		}
		private void Equalizer_DoubleClick(object sender, System.EventArgs e)
		{
			Reset();
		}
		/// <summary>
		/// Draws on a Graphics from CreateGraphics over the background image. It draws the curve
		/// through GriffPositionen and then the handle outlines. It fills their insides with
		/// BackColor so the handles look hollow, and fills the GriffFüllung handle with the handle
		/// colour.
		/// </summary>
		private void Equalizer_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics dc = this.CreateGraphics();
			dc.SmoothingMode = SmoothingMode.AntiAlias;
			Pen p = new Pen(ColorKurve, 2f);
			dc.DrawLines(p, GriffPositionen);

			if (Anfasser != null)
			{
				using (Pen Pen_Anfasser = new Pen(ColorAnfasser, 2f))
					dc.DrawRectangles(Pen_Anfasser, Anfasser);
				using (Brush Brush_Hintergrund = new SolidBrush(this.BackColor))
					dc.FillRectangles(Brush_Hintergrund, Anfasser);
				if (GriffFüllung != -1)
					using (Brush Brush_Anfasser = new SolidBrush(ColorAnfasser))
						dc.FillRectangle(Brush_Anfasser, Anfasser[GriffFüllung]);
			}
			p.Dispose();
			dc.Dispose();
		}
		#endregion
		#endregion
	}
}
