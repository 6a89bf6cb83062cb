/*
 * Draws a two-channel spectrum as a Windows Forms control, with a linear or logarithmic frequency
 * axis and a linear or logarithmic amplitude axis. Skale_erzeugen derives the pixel scales from
 * the control size, the frequency limits and the sample resolution. It renders the grid and labels
 * into a bitmap shown as BackgroundImage and reallocates the four curve arrays; the scale setters
 * and the resize, parent and back-colour events call it. SpektrumAnzeigen picks one of four
 * mappers by the two mode flags; each turns a [bin, channel] array into points spaced at least one
 * pixel apart for both channels, then invalidates. The Paint handler draws the curves copied by
 * Freeze and then the live ones, and mouse movement over the plot shows the frequency and level
 * under the cursor. Skale_erzeugen must have run before any curve is shown, because the arrays are
 * created there.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Display
{
	public class Spektrograph : System.Windows.Forms.UserControl
	{
		// Parameter für maximale darzustellende und minimale darzustellende Frequenz
		private int f_U = 0;     // untere Grenzfrequenz des darzustellenden Spektrums
		private int f_O = 22050; // obere Grenzfrequenz des darzustellenden Spektrums
		private int f_Max = 22050;   // maximale Datenfrequenz .. kann maximal die Hälfte der Samplingfrequenz sein

		/// <summary>
		/// Pixel row of the zero line: Höhe minus the 25 px ruler strip. Curves and amplitude grid
		/// lie above it, the frequency ruler below it.
		/// </summary>
		private int Nullposition = 0;
		/// <summary>
		/// Copies of the control size taken by Skale_erzeugen, raised to 1 when zero so the bitmap
		/// and the point arrays never get a size of 0.
		/// </summary>
		private int Breite = 1;
		private int Höhe = 1;
		private int FrequenzSkaleHöhe = 25;
		/// <summary>
		/// Span f_O minus f_U in Hz, used by the linear ruler loop and by the linear-frequency
		/// tooltip.
		/// </summary>
		private int Frequenzbereich = 0;

		/// <summary>
		/// Pixels per decade of frequency; together with Offset it maps f_U to x 0 and f_O to x
		/// Breite. Example: f_U 20, f_O 20000 and width 600 give 200 px per decade and Offset
		/// 260.2, so 200 Hz lands at 200*2.301-260.2 = 200 px.
		/// </summary>
		private double Maßstab_X_log;
		/// <summary>
		/// Pixels per decade below full scale. At 16 bits and Nullposition 175 this is 175/4.515,
		/// about 38.8 px.
		/// </summary>
		private double Maßstab_Y_log;
		/// <summary>
		/// Pixels per raw amplitude unit, so a value equal to auflösung_Y reaches the top edge.
		/// </summary>
		private double Maßstab_Y_lin = 0;
		private double Offset;

		private bool frequenzLinLog = true;
		private bool amplitudeLinLog = true;
		/// <summary>
		/// Starts equal to the three limit fields; the Eckfrequenzen setter replaces it with the
		/// caller's array.
		/// </summary>
		private int[] eckFrequenzen = {0, 22050, 22050};
		/// <summary>
		/// Full-scale amplitude, 2^(bits-1); both amplitude mappings measure against it.
		/// </summary>
		private double auflösung_Y = 32768;

		private Color Color_Zahlen = Color.DarkKhaki;
    	private Color Color_Scale = Color.Gray;
		private Color Color_Frequenzlineal = Color.Indigo;
		private Color Color_Nullinie = Color.DarkViolet;
		private Color Color_1 = Color.Green;
		private Color Color_2 = Color.Magenta;
		private Color Color_1_fr = Color.DarkGreen;
		private Color Color_2_fr = Color.DarkMagenta;

		/// <summary>
		/// Grid bitmap shown as BackgroundImage; each rescale disposes it and builds a new one.
		/// </summary>
		private Bitmap Hintergrund = null;
		/// <summary>
		/// Live curves, one PointF per pixel column (length Breite), filled by the Spektrum_
		/// methods: channel 0 of the data goes to Kurve_1, channel 1 to Kurve_2.
		/// </summary>
		private PointF[] Kurve_1 = null;
		private PointF[] Kurve_2 = null;
		/// <summary>
		/// Frozen copies drawn under the live curves. Every rescale allocates them anew and empty,
		/// so a frozen curve is lost when the size, limits, scale modes or scale colours change.
		/// </summary>
		private PointF[] Kurve_1_fr = null;
		private PointF[] Kurve_2_fr = null;
		private System.Windows.Forms.ToolTip tooltip = new System.Windows.Forms.ToolTip();

		private System.ComponentModel.Container components = null;

		#region Properties

		[Category("Spektrograph")]
		[Description("Frequenzskalenverlauf")]
		public bool FrequenzLinLog
		{
			// true selects the linear frequency axis, false the logarithmic one; the setter
			// redraws the background at once.
			get { return frequenzLinLog; }
			set
			{
				frequenzLinLog = value;
				Skale_erzeugen();
			}
		}

		[Category("Spektrograph")]
		[Description("Amplitudeskalenverlauf")]
		public bool AmplitudeLinLog
		{
			// true selects the linear amplitude axis, false the logarithmic one.
			get { return amplitudeLinLog; }
			set
			{
				amplitudeLinLog = value;
				Skale_erzeugen();
			}
		}

		[Category("Spektrograph")]
		[Description("Darzustellende Frequenzen")]
		public int[] Eckfrequenzen
		{
			get
			{
				eckFrequenzen[0] = f_U;
				eckFrequenzen[1] = f_O;
				eckFrequenzen[2] = f_Max;
				return eckFrequenzen;
			}
			set
			{
				// The array passed in is kept, not copied, and the getter writes the current
				// limits back into it. It needs at least three entries: lower, upper and maximum
				// frequency. Rules: 0 < f_Max <= 96000, f_U >= 0, f_U < f_O <= f_Max. Refused
				// limits are not stored.
				if (value[2] <= 0 || value[2] > 96000)
					throw new Exception("Display.Spektrograph.dll    Die Endfrequenz des Spektrums liegt nicht im zulässigen Bereich! (bis maximal 96000Hz)");
				if (value[0] < 0)
					throw new Exception("Display.Spektrograph.dll    Die kleinste darzustellenden Frequenz des Spektrums muß größer oder gleich 0 sein!");
				if (value[1] <= value[0] || value[1] > value[2])
					throw new Exception("Display.Spektrograph.dll    Die höchste darzustellenden Frequenz des Spektrums liegt nicht im zulässigen Bereich zwischen unterer und maximaler Frequenz!");
				eckFrequenzen = value;
				f_U = eckFrequenzen[0];
				f_O = eckFrequenzen[1];
				f_Max = eckFrequenzen[2];
				Skale_erzeugen();
			}
		}

		public int Auflösung_Amplitude
		{
			set
			{
				// Full scale for signed samples. 16 bits give 32768, the default; 8 bits give 128,
				// the smallest value accepted, 32 bits 2^31, the largest. A refused value is not
				// stored.
				if (value < 8 || value > 32)
					throw new Exception("Display.Spektrograph.dll    Die Auflösung der Daten in Bit pro Sample und Kanal muß zwischen 8 und 32 liegen!");
				auflösung_Y = Math.Pow(2, value-1);
				Skale_erzeugen();
			}
		}

		[Category("Spektrograph")]
		[Description("Farbe der SkalenbeZeichnenung")]
		public Color Farbe_Zahlen
		{
			get { return Color_Zahlen; }
			set
			{
				// Changing any of the four scale colours rebuilds the background bitmap, which
				// also resets the live and frozen curves.
				Color_Zahlen = value;
				Skale_erzeugen();
			}
		}

		[Category("Spektrograph")]
		[Description("Farbe für die Hauptlinien der Scale")]
		public Color Farbe_Scale
		{
			get { return Color_Scale; }
			set
			{
				Color_Scale = value;
				Skale_erzeugen();
			}
		}

		[Category("Spektrograph")]
		[Description("Farbe des Frequenzlineales")]
		public Color Farbe_Frequenzlineal
		{
			get { return Color_Frequenzlineal; }
			set
			{
				Color_Frequenzlineal = value;
				Skale_erzeugen();
			}
		}

		[Category("Spektrograph")]
		[Description("Farbe der Amplitudennullinie")]
		public Color Farbe_Nullinie
		{
			get { return Color_Nullinie; }
			set
			{
				Color_Nullinie = value;
				Skale_erzeugen();
			}
		}

		[Category("Spektrograph")]
		[Description("Farbe für den rechten Kanal")]
		public Color Farbe_1
		{
			// The curve colours are read only by the Paint handler, so unlike the scale colours
			// they rebuild nothing and show at the next repaint.
			get { return Color_1; }
			set { Color_1 = value; }
		}

		[Category("Spektrograph")]
		[Description("Farbe für den linken Kanal")]
		public Color Farbe_2
		{
			get { return Color_2; }
			set { Color_2 = value; }
		}

		[Category("Spektrograph")]
		[Description("Farbe für den rechten gefrohrenen Kanal")]
		public Color Farbe_1_gefrohren
		{
			get { return Color_1_fr; }
			set { Color_1_fr = value; }
		}

		[Category("Spektrograph")]
		[Description("Farbe für den linken gefrohrenen Kanal")]
		public Color Farbe_2_gefrohren
		{
			get { return Color_2_fr; }
			set { Color_2_fr = value; }
		}

		#endregion

		#region Initialising

		public Spektrograph()
		{
			// InitializeComponent attaches every event handler. ResizeRedraw makes each resize
			// repaint the whole control, and the tooltip stays inactive until the mouse is over
			// the plot area.
			InitializeComponent();

			// bei Größenänderung neu zeichnen
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		
			// Tooltipps aktivieren
			tooltip.AutoPopDelay = 0;
			tooltip.Active = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.Name = "Spektrograph";
			this.Size = new System.Drawing.Size(512, 200);
			this.Resize += new System.EventHandler(this.Spektrograph_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Spektrograph_Paint);
			this.BackColorChanged += new System.EventHandler(this.Spektrograph_BackColorChanged);
			this.ParentChanged += new System.EventHandler(this.Spektrograph_ParentChanged);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Spektrograph_MouseMove);

		}
		#endregion

		// wird aufgerufen, wenn der Container erstellt ist
		private void Spektrograph_ParentChanged(object sender, System.EventArgs e)
		{
			// Until Skale_erzeugen has run the curve arrays are null, so SpektrumAnzeigen and the
			// Paint handler depend on this call or a resize.
			Skale_erzeugen();
		}

		// wird aufgerufen wenn der Component seine Größe ändert
		private void Spektrograph_Resize(object sender, System.EventArgs e)
		{
			Skale_erzeugen();
		}

		// wird aufgerufen, wenn die backcolor-Property geändert wird
		private void Spektrograph_BackColorChanged(object sender, System.EventArgs e)
		{
			// The back colour is baked into the bitmap, so the bitmap must be rendered again.
			Skale_erzeugen();
		}

		// Skalierung des Components abhängig von Min-/Max-Wert der Samplingfrequenz, ob lin- log- skaliert ist
		// durchführen und Hintergrund neu rendern
		private void Skale_erzeugen()
		{
			// erlaubte Werte der Componentgröße
			Breite = this.Width;
			// Every call redoes the whole layout, so any frequency, mode, resolution or
			// scale-colour change costs a full grid render.
			Höhe = this.Height;

			// Bitmap throws on a zero dimension, and a zero width would also leave the point
			// arrays empty.
			if (Höhe == 0) Höhe = 1;
			if (Breite == 0) Breite = 1;

			Nullposition = Höhe-FrequenzSkaleHöhe;   // Nullachse
	
			// Bereich der anzuzeigenden Frequenzen
			Frequenzbereich = f_O-f_U;

			//Punktarrays anpassen
			Kurve_1 = new System.Drawing.PointF[Breite];
			// All four arrays, the frozen pair included, are replaced by arrays of PointF at
			// (0,0). The curves stay blank until the next SpektrumAnzeigen or Freeze.
			Kurve_2 = new System.Drawing.PointF[Breite];
			Kurve_1_fr = new System.Drawing.PointF[Breite];
			Kurve_2_fr = new System.Drawing.PointF[Breite];

			// Hintegrund umzeichnen
			// ___________________________________________________________________________________________________________
			// erzeuge graphisches Object
		
			if (Hintergrund != null)
				Hintergrund.Dispose();
			
			int frequenzwert = 0;
			
			// The grid is drawn once into this bitmap, so the Paint handler only has to draw the
			// curves.
			Hintergrund = new Bitmap(Breite, Höhe);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(Hintergrund);

			Pen penMainLine = new Pen(Color_Nullinie, 2);
			Pen penSkale = new Pen(Color_Scale, 1);
			Pen penMainSkale = new Pen(Color_Scale, 2);
			Brush brushZahlen = new SolidBrush(Color_Zahlen);
			Font fontZahlen = new Font("Arial", 7);

			// Hintergrund
			using (Brush brushHintergrund = new SolidBrush(this.BackColor))
				g.FillRectangle(brushHintergrund, this.ClientRectangle);

			// Frequenzskale
			using (Brush brushFrequenzlineal = new SolidBrush(Color_Frequenzlineal))
				g.FillRectangle(brushFrequenzlineal, 0, Nullposition, Breite, Höhe);
		
			// Skalenparameter für amplitudenlineare Darstellung
			Maßstab_Y_lin = Nullposition/auflösung_Y;
			//Skalenparameter für amplitudenlogarithmische Darstellung
			if (f_U == 0)
			{
				// log10(0) is undefined, so with f_U 0 the log axis starts at 1 Hz (log10 1 = 0)
				// and needs no offset. Example: f_O 22050 and width 512 give 512/4.343, about
				// 117.9 px per decade.
				Maßstab_X_log = Breite/Math.Log10(f_O);
				Offset = 0;
			} else 
			{
				// The ratio gives the number of decades shown; Offset is where f_U would sit on an
				// axis starting at 1 Hz.
				Maßstab_X_log = Breite/Math.Log10((double)f_O/f_U);
				Offset = Maßstab_X_log*Math.Log10(f_U);
			}
			Maßstab_Y_log = Nullposition/Math.Log10(auflösung_Y);
			

			// Skalenanpassung auf aktuelle Frequenzauflösung
			// lineare Frequenzdarstellung
			if (frequenzLinLog)
			{
				double y;
				int zähler;
				
				// Pixels per Hz. The loop visits every whole Hz in the range, so a 22050 Hz span
				// takes 22050 passes per rescale.
				y = ((double)Breite)/Frequenzbereich;
				zähler = 0;
				for (int i = 0; i < Frequenzbereich; i++)
				{
					zähler = (int)(y*i);
					frequenzwert = i+f_U;
					// The divisors are tested from largest to smallest, so each Hz gets at most
					// one mark. Multiples of 5000 get a full-height line and a label at Höhe-23,
					// inside the ruler strip. Multiples of 1000, 500 and 100 get ticks of 10, 7
					// and 4 px.
					if (Math.IEEERemainder(frequenzwert, 5000) == 0)
					{
						g.DrawLine(penMainSkale, zähler, 0, zähler, Höhe);
						g.DrawString(frequenzwert.ToString() + " Hz", fontZahlen, brushZahlen, zähler+1, Höhe-23);
					} else if (Math.IEEERemainder(frequenzwert, 1000) == 0)
					{
						g.DrawLine(penSkale, zähler, Höhe-10, zähler, Höhe);
					} else if (Math.IEEERemainder(frequenzwert, 500) == 0)
					{
						g.DrawLine(penSkale, zähler, Höhe-7, zähler, Höhe);
					} else if (Math.IEEERemainder(frequenzwert, 100) == 0)
					{
						g.DrawLine(penSkale, zähler, Höhe-4, zähler, Höhe);
					}
				}

			} 
			// logarithmische Frequenzdarstellung
			else 
			{
				// Walks upward from f_U in steps of the current value's decade: 1 Hz below 10, 10
				// Hz below 100, and so on. With f_U 20 this gives ticks at 20, 30 … 90, 100, 200
				// …. A full line and a label appear only where the walk lands exactly on 1, 10,
				// 100, 1000 or 10000.
				frequenzwert = f_U;
				float zähler = 0;
				// zähler is the pixel position of the current frequenzwert; the loop ends once it
				// reaches the right edge, where f_O lies.
				while (zähler < Breite)
				{

					// The blocks are tested from the highest decade down and each increment only
					// moves the value up, so at most one block acts per pass.
					if (frequenzwert >= 10000 && frequenzwert < 100000)
					{
						if (frequenzwert == 10000)
						{
							g.DrawLine(penMainSkale, zähler, 0, zähler, Höhe);
							g.DrawString(frequenzwert.ToString() + " Hz", fontZahlen, brushZahlen, zähler+1, Höhe-23);
						} 
						else
						{
							for (int i = 0; i < Höhe; i++)
							{
								g.DrawLine(penSkale, zähler, Höhe-10, zähler, Höhe);
								if (i > 10) break;
							}
						}
						frequenzwert += 10000;
					}

					if (frequenzwert >= 1000 && frequenzwert < 10000)
					{
						if (frequenzwert == 1000)
						{
							g.DrawLine(penMainSkale, zähler, 0, zähler, Höhe);
							g.DrawString(frequenzwert.ToString() + " Hz", fontZahlen, brushZahlen, zähler+1, Höhe-23);
						} 
						else
						{
							g.DrawLine(penSkale, zähler, Höhe-10, zähler, Höhe);
						}
						frequenzwert += 1000;
					}

					if (frequenzwert >= 100 && frequenzwert < 1000)
					{
						if (frequenzwert == 100)
						{
							g.DrawLine(penMainSkale, zähler, 0, zähler, Höhe);
							g.DrawString(frequenzwert.ToString() + " Hz", fontZahlen, brushZahlen, zähler+1, Höhe-23);
						} 
						else
						{
							g.DrawLine(penSkale, zähler, Höhe-10, zähler, Höhe);
						}
						frequenzwert += 100;
					}

					if (frequenzwert >= 10 && frequenzwert < 100)
					{
						if (frequenzwert == 10)
						{
							g.DrawLine(penMainSkale, zähler, 0, zähler, Höhe);
							g.DrawString(frequenzwert.ToString() + " Hz", fontZahlen, brushZahlen, zähler+1, Höhe-23);
						} 
						else
						{
							g.DrawLine(penSkale, zähler, Höhe-10, zähler, Höhe);
						}

						frequenzwert += 10;
					}

					// With f_U 0 the first tick is at 0 Hz; 1 Hz maps to x 0 as well and carries
					// the label there.
					if (frequenzwert >= 0 && frequenzwert < 10)
					{
						if (frequenzwert == 1)
						{
							g.DrawLine(penMainSkale, zähler, 0, zähler, Höhe);
							g.DrawString(frequenzwert.ToString() + " Hz", fontZahlen, brushZahlen, zähler+1, Höhe-23);
						} 
						else
						{
							g.DrawLine(penSkale, zähler, Höhe-10, zähler, Höhe);
						}
						frequenzwert++;
					}
					// Computed after the increment, so the next pass draws the new value at its
					// own position.
					zähler = (float)(Maßstab_X_log*Math.Log10(frequenzwert)-Offset);
				}
			}

			// Nullkurve zeichnen
			// ist in also allen Fällen an der gleichen Stelle
			g.DrawLine(penMainLine, 0, Nullposition, Breite, Nullposition);
		
			// lineare Amplitudenskale zeichnen
			float y_skale = 0;
			double amplitude;
			if (amplitudeLinLog)
			{
				// Lines at 1/i of full scale for i 1 to 10, at y = Nullposition*(1-1/i). i 1 is
				// the top edge at 0 dB, i 2 half height at -6 dB, i 10 a tenth above the zero line
				// at -20 dB. The condition labels only 0, -6, -9.5 and -20 dB.
				for (int i = 1; i <= 10; i++)
				{
                    amplitude = 20 * Math.Log10(1.0 / i);
                    y_skale = (float)(Nullposition - (auflösung_Y/i)*(Nullposition/auflösung_Y));
					if (amplitude <= 0 && amplitude > -10 || amplitude < -19.9 && amplitude > -20.1)
					{
						g.DrawString(amplitude.ToString("0.#") +  " dB", fontZahlen, brushZahlen, 1, y_skale);
					}
					g.DrawLine(penSkale, 0, y_skale, Breite, y_skale);
				}
			} else 
			//logarithmische Amplitudenskale zeichnen
			{
				// Lines one decade apart, measured down from the top at Maßstab_Y_log px per
				// decade and labelled 0, -20, -40, -60 and -80 dB. At 16 bits and Nullposition 175
				// the -80 dB line lies about 155 px down.
				for (int i = 1; i <= 10000; i *= 10)
				{
					amplitude = -20*Math.Log10(i);
					y_skale = (float)(Math.Log10(i)*(Nullposition/Math.Log10(auflösung_Y)));

					g.DrawLine(penSkale, 0, y_skale, Breite, y_skale);
					g.DrawString(amplitude.ToString() + " dB", fontZahlen, brushZahlen, 1, y_skale);
				}
			}
			// Pens, brush, font and Graphics are released here; the bitmap is kept because the
			// control shows it.
			g.Dispose();
			penMainLine.Dispose();
			penSkale.Dispose();
			penMainSkale.Dispose();
			brushZahlen.Dispose();
			fontZahlen.Dispose();
			
			this.BackgroundImage = Hintergrund;
		}

		#endregion

		// zeichne Spektrum
		public void SpektrumAnzeigen(double[,] Daten)
		{
			// Daten is indexed [bin, channel] and needs two channel columns. Each mode writes both
			// live curves and invalidates, leaving the drawing to the Paint handler.
			if (frequenzLinLog && amplitudeLinLog)
            {
                Spektrum_Alin_Flin(Daten);
            }
			else if (frequenzLinLog && !amplitudeLinLog)
            {
                Spektrum_Alog_Flin(Daten);
            }
			else if (!frequenzLinLog && amplitudeLinLog)
            {
                Spektrum_Alin_Flog(Daten);
            }
			else if (!frequenzLinLog && !amplitudeLinLog)
            {
                Spektrum_Alog_Flog(Daten);
            }
		}

		// Eingabedaten sind in Rohform
		private void Spektrum_Alin_Flin(double[,] Daten)
		{
			// Length counts every element, so with two channels this is the number of bins.
			// Example: 1024 bins and f_Max 22050 give 21.53 Hz per bin; f_U 0 and f_O 22050 select
			// bins 0 to 1023, and width 512 gives delta_i 0.5 px per bin.
			double max_frequenz = Daten.Length/2;
			double delta_f = f_Max/max_frequenz;
			int frequenzbeginn = (int)(f_U/delta_f);
			int frequenzende = (int)(f_O/delta_f);
			double delta_i = ((double)Breite)/(frequenzende-frequenzbeginn);

			// zählt Bildpunkte des Displays
			int j = 0;

			//speichert, ob mehr als ein Wert gefunden wurde der auf gleicher x-Koordinate liegt
			bool speicherung = false;

			double letztesX = 0;
			double max_wert1 = 0;
			double max_wert2 = 0;

			double x = 0;
		
			// Anfangswerte
			Kurve_1[0].X = 0;
			Kurve_2[0].X = 0;

            // Raw value times pixels per unit, measured up from the zero line. At 16 bits and
            // Nullposition 175, a value of 16384 lands at y 87.5.
            Kurve_1[0].Y = (float)(Nullposition - Daten[frequenzbeginn, 0] * Maßstab_Y_lin);
            Kurve_2[0].Y = (float)(Nullposition - Daten[frequenzbeginn, 1] * Maßstab_Y_lin);

			// alle folgenden Punkte
			for (int n = frequenzbeginn+1; n < frequenzende; n++)
			{
				// Bins less than a pixel past the last written point are folded into a running
				// peak. With 0.5 px per bin, bin 1 (x 0.5) is only collected, and bin 2 (x 1.0) is
				// written with the larger of bins 1 and 2. Each written x is at least 1 px past
				// the last and all x stay below Breite, so j stays below Breite.
				x = delta_i*(n-frequenzbeginn);
				//schreibe aktuellen Wert, wenn Abstand passt
				//sonst suche Spitzenwert
				if (x-letztesX >= 1)
				{
					j++;
					Kurve_1[j].X = (float)x;
					Kurve_2[j].X = (float)x;

                    if (speicherung == true)
                    {
                        //dann wird Spitzenwert geschrieben
                        Kurve_1[j].Y = (float)(Nullposition - System.Math.Max(Daten[n, 0], max_wert1) * Maßstab_Y_lin);
                        Kurve_2[j].Y = (float)(Nullposition - System.Math.Max(Daten[n, 1], max_wert2) * Maßstab_Y_lin);
                        speicherung = false;
                        // Reset to 0 so the next group starts a new peak.
                        max_wert1 = 0;
                        max_wert2 = 0;
                    }
                    else
                    {
                        Kurve_1[j].Y = (float)(Nullposition - Daten[n, 0] * Maßstab_Y_lin);
                        Kurve_2[j].Y = (float)(Nullposition - Daten[n, 1] * Maßstab_Y_lin);
                    }

					letztesX = x;
				} 
				//suche Maximalwert in der Gruppe von Werten, die die gleiche Bildkoordinate betreffen würden
				else
				{
					speicherung = true;
					max_wert1 = System.Math.Max(Daten[n, 0], max_wert1);
					max_wert2 = System.Math.Max(Daten[n, 1], max_wert2);
				}
            }

			// restlicher Kurve_1 ist gerade
			for (j++; j < Breite; j++)
			{
				// The unused points all sit at the last x on the zero line, so DrawLines ends the
				// curve with a drop to the baseline and then stays on one spot.
				Kurve_1[j].X = (float)x;
				Kurve_1[j].Y = Nullposition;
				Kurve_2[j].X = (float)x;
				Kurve_2[j].Y = Nullposition;
			}

			// Display aktualisieren
			this.Invalidate(false);
		}

		// Eingabedaten sind logarithmisiert
		private void Spektrum_Alog_Flin(double[,] Daten)
		{
			double max_frequenz = Daten.Length/2;
			double delta_f = f_Max/max_frequenz;
			int frequenzbeginn = (int)(f_U/delta_f);
			int frequenzende = (int)(f_O/delta_f);
			double delta_i = ((double)Breite)/(frequenzende-frequenzbeginn);

			// zählt Bildpunkte des Displays
			int j = 0;

			//speichert, ob mehr als ein Wert gefunden wurde der auf gleicher x-Koordinate liegt
			bool speicherung = false;

			double letztesX = 0;
			// auflösung_Y is larger than any log10 ratio computed here, so it stands for no peak
			// yet. A smaller y means a louder bin, which is why the peak is taken with Min.
			double min_wert1 = auflösung_Y;
			double min_wert2 = auflösung_Y;

			double x = 0;
		
			// Anfangswerte
			Kurve_1[0].X = 0;
			Kurve_2[0].X = 0;

			// Distance from the top in decades below full scale. The +1 keeps log10 finite for a
			// bin of 0, which lands exactly on the zero line, while a value of full scale minus 1
			// gives y 0.
			Kurve_1[0].Y = (float)(Math.Log10(auflösung_Y/(Daten[frequenzbeginn, 0]+1))*Maßstab_Y_log);
			Kurve_2[0].Y = (float)(Math.Log10(auflösung_Y/(Daten[frequenzbeginn, 1]+1))*Maßstab_Y_log);

			// alle folgenden Punkte
			for (int n = frequenzbeginn+1; n < frequenzende; n++)
			{
				x = delta_i*(n-frequenzbeginn);
				//schreibe aktuellen Wert, wenn Abstand passt
				//sonst suche Spitzenwert
				if (x-letztesX >= 1)
				{
					j++;
					Kurve_1[j].X = (float)x;
					Kurve_2[j].X = (float)x;

					if (speicherung == true)
					{
						//dann wird Spitzenwert geschrieben
						Kurve_1[j].Y = (float)(System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 0]+1)), min_wert1)*Maßstab_Y_log);
						Kurve_2[j].Y = (float)(System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 1]+1)), min_wert2)*Maßstab_Y_log);
						speicherung = false;
						min_wert1 = auflösung_Y;
						min_wert2 = auflösung_Y;
					}
					else
					{
						Kurve_1[j].Y = (float)(System.Math.Log10(auflösung_Y/(Daten[n, 0]+1))*Maßstab_Y_log);
						Kurve_2[j].Y = (float)(System.Math.Log10(auflösung_Y/(Daten[n, 1]+1))*Maßstab_Y_log);
					}
				
					letztesX = x;
				} 
				//suche Maximalwert in der Gruppe von Werten, die die gleiche Bildkoordinate betreffen würden
				else
				{
					speicherung = true;
					min_wert1 = System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 0]+1)), min_wert1);
					min_wert2 = System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 1]+1)), min_wert2);
				}
			}

			// restlicher Kurve_1 ist gerade
			for (j++; j < Breite; j++)
			{
				Kurve_1[j].X = (float)x;
				Kurve_1[j].Y = Nullposition;
				Kurve_2[j].X = (float)x;
				Kurve_2[j].Y = Nullposition;
			}

			// Display aktualisieren
			this.Invalidate(false);
		}

		// Daten sind in Rohform
		private void Spektrum_Alin_Flog(double[,] Daten)
		{
			double max_frequenz = Daten.Length/2;
			double delta_f = f_Max/max_frequenz;
			int frequenzbeginn = (int)(f_U/delta_f);
			int frequenzende = (int)(f_O/delta_f);

			// zählt Bildpunkte des Displays
			int j = 0;

			//speichert, ob mehr als ein Wert gefunden wurde der auf gleicher x-Koordinate liegt
			bool speicherung = false;

			double letztesX = 0;
			double max_wert1 = 0;
			double max_wert2 = 0;

			double x = 0;
		
			// Anfangswerte
			Kurve_1[0].X = 0;
			Kurve_2[0].X = 0;

			Kurve_1[0].Y = (float)(Nullposition - Daten[frequenzbeginn, 0]*Maßstab_Y_lin);
			Kurve_2[0].Y = (float)(Nullposition - Daten[frequenzbeginn, 1]*Maßstab_Y_lin);

			// alle folgenden Punkte
			for (int n = frequenzbeginn+1; n < frequenzende; n++)
			{
				// Bin n has the frequency n*delta_f and goes on the same log axis as the ruler;
				// starting at frequenzbeginn+1 keeps n above 0. Low bins lie several pixels apart
				// and are joined by straight segments, while high bins crowd together and are
				// peak-held.
				x = Maßstab_X_log*Math.Log10(n*delta_f)-Offset;
				//schreibe aktuellen Wert, wenn Abstand passt
				//sonst suche Spitzenwert
				if (x-letztesX >= 1)
				{
					j++;
					Kurve_1[j].X = (float)x;
					Kurve_2[j].X = (float)x;

					if (speicherung == true)
					{
						//dann wird Spitzenwert geschrieben
						Kurve_1[j].Y = (float)(Nullposition - System.Math.Max(Daten[n, 0], max_wert1)*Maßstab_Y_lin);
						Kurve_2[j].Y = (float)(Nullposition - System.Math.Max(Daten[n, 1], max_wert2)*Maßstab_Y_lin);
						speicherung = false;
						max_wert1 = 0;
						max_wert2 = 0;
					}
					else
					{
						Kurve_1[j].Y = (float)(Nullposition - Daten[n, 0]*Maßstab_Y_lin);
						Kurve_2[j].Y = (float)(Nullposition - Daten[n, 1]*Maßstab_Y_lin);
					}
				
					letztesX = x;
				} 
				//suche Maximalwert in der Gruppe von Werten, die die gleiche Bildkoordinate betreffen würden
				else
				{
					speicherung = true;
					max_wert1 = System.Math.Max(Daten[n, 0], max_wert1);
					max_wert2 = System.Math.Max(Daten[n, 1], max_wert2);
				}		
			}

			// restlicher Kurve_1 ist gerade
			for (j++; j < Breite; j++)
			{
				Kurve_1[j].X = (float)x;
				Kurve_1[j].Y = Nullposition;
				Kurve_2[j].X = (float)x;
				Kurve_2[j].Y = Nullposition;
			}

			// Display aktualisieren
			this.Invalidate(false);
		}

		// Daten sind logarithmisiert
		private void Spektrum_Alog_Flog(double[,] Daten)
		{
			double max_frequenz = Daten.Length/2;
			double delta_f = f_Max/max_frequenz;
			int frequenzbeginn = (int)(f_U/delta_f);
			int frequenzende = (int)(f_O/delta_f);

			// zählt Bildpunkte des Displays
			int j = 0;

			//speichert, ob mehr als ein Wert gefunden wurde der auf gleicher x-Koordinate liegt
			bool speicherung = false;

			double letztesX = 0;
			double min_wert1 = auflösung_Y;
			double min_wert2 = auflösung_Y;

			double x = 0;
		
			// Anfangswerte
			Kurve_1[0].X = 0;
			Kurve_2[0].X = 0;

			Kurve_1[0].Y = (float)(Math.Log10(auflösung_Y/(Daten[frequenzbeginn, 0]+1))*Maßstab_Y_log);
			Kurve_2[0].Y = (float)(Math.Log10(auflösung_Y/(Daten[frequenzbeginn, 1]+1))*Maßstab_Y_log);

			// alle folgenden Punkte
			for (int n = frequenzbeginn+1; n < frequenzende; n++)
			{
				// Log placement as in Spektrum_Alin_Flog combined with the level-in-decades
				// mapping of Spektrum_Alog_Flin.
				x = Maßstab_X_log*Math.Log10(n*delta_f)-Offset;
				//schreibe aktuellen Wert, wenn Abstand passt
				//sonst suche Spitzenwert
				if (x-letztesX >= 1)
				{
					j++;
					Kurve_1[j].X = (float)x;
					Kurve_2[j].X = (float)x;

					if (speicherung == true)
					{
						//dann wird Spitzenwert geschrieben
						Kurve_1[j].Y = (float)(System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 0]+1)), min_wert1)*Maßstab_Y_log);
						Kurve_2[j].Y = (float)(System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 1]+1)), min_wert2)*Maßstab_Y_log);
						speicherung = false;
						min_wert1 = auflösung_Y;
						min_wert2 = auflösung_Y;
					}
					else
					{
						Kurve_1[j].Y = (float)(System.Math.Log10(auflösung_Y/(Daten[n, 0]+1))*Maßstab_Y_log);
						Kurve_2[j].Y = (float)(System.Math.Log10(auflösung_Y/(Daten[n, 1]+1))*Maßstab_Y_log);
					}
				
					letztesX = x;
				} 
				//suche Maximalwert in der Gruppe von Werten, die die gleiche Bildkoordinate betreffen würden
				else
				{
					speicherung = true;
					min_wert1 = System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 0]+1)), min_wert1);
					min_wert2 = System.Math.Min(System.Math.Log10(auflösung_Y/(Daten[n, 1]+1)), min_wert2);
				}		
			}

			// restlicher Kurve_1 ist gerade
			for (j++; j < Breite; j++)
			{
				Kurve_1[j].X = (float)x;
				Kurve_1[j].Y = Nullposition;
				Kurve_2[j].X = (float)x;
				Kurve_2[j].Y = Nullposition;
			}
			this.Invalidate(false);
		}
		
		// Diagramm löschen  
		public void Delete()
		{
			// Every point becomes (0,0), collapsing both live curves onto the top-left corner; the
			// frozen curves and the grid stay.
			System.Array.Clear(Kurve_1, 0, Kurve_1.Length);
			System.Array.Clear(Kurve_2, 0, Kurve_2.Length);
			this.Invalidate(false);
		}
		
		// Kurve einfrieren
		public void Freeze()
		{
			// Live and frozen arrays are allocated together with length Breite, so the copy fits.
			// PointF is a struct, so the frozen curve holds values and later updates leave it
			// unchanged.
			Kurve_1.CopyTo(Kurve_1_fr, 0);
			Kurve_2.CopyTo(Kurve_2_fr, 0);
			this.Invalidate(false);
		}
		
		// eingefrorene Kurve löschen
		public void Delete_Freeze()
		{
			System.Array.Clear(Kurve_1_fr, 0, Kurve_1_fr.Length);
			System.Array.Clear(Kurve_2_fr, 0, Kurve_2_fr.Length);
			// Display aktualisieren
			this.Invalidate(false);
		}

		// PAINT EVENT
		// Diagramm entsprechend Punktliste neuzeichnen
		private void Spektrograph_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Frozen curves are drawn first so the live ones lie on top; the grid comes from
			// BackgroundImage, which WinForms paints before this handler.
			System.Drawing.Graphics g = this.CreateGraphics();
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			using (Pen pen = new Pen(Color_1_fr, 1)) g.DrawLines(pen, Kurve_1_fr);
			using (Pen pen = new Pen(Color_2_fr, 1)) g.DrawLines(pen, Kurve_2_fr);
			using (Pen pen = new Pen(Color_1, 1)) g.DrawLines(pen, Kurve_1);
			using (Pen pen = new Pen(Color_2, 1)) g.DrawLines(pen, Kurve_2);
			g.Dispose();
		}

		private void Spektrograph_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			double frequenz, amplitude;
			// Only the plot area above the zero line gets a tooltip; the position is read from
			// Control.MousePosition rather than from e.
			if (this.PointToClient(Control.MousePosition).Y < Nullposition)
			{
				frequenz = 0;
				amplitude = 0;
				tooltip.Active = true;
				if (frequenzLinLog && amplitudeLinLog)
				{
					// Integer arithmetic: the product is divided by Breite as int, so the readout
					// is in whole Hz. Example: span 22050, width 512 and x 100 give 2205000/512 =
					// 4306 Hz.
					frequenz = f_U+Frequenzbereich*this.PointToClient(Control.MousePosition).X/Breite;
					// Kept positive like the distance on the log scale, since the tooltip puts the
					// minus in front: the top edge gives 0 dB, half height about 6 dB below.
					amplitude = -20*Math.Log10((Nullposition - this.PointToClient(Control.MousePosition).Y)/(double)Nullposition);
				} 
				else if (frequenzLinLog && !amplitudeLinLog)
				{
					frequenz = f_U+Frequenzbereich*this.PointToClient(Control.MousePosition).X/Breite;
					// Inverse of Maßstab_Y_log: the plot height spans 20*log10(auflösung_Y) dB,
					// about 90.3 dB at 16 bits, so the middle of the plot reads about 45.2 dB.
					amplitude = (20*this.PointToClient(Control.MousePosition).Y*Math.Log10(auflösung_Y))/Nullposition;
				}
				else if (!frequenzLinLog && amplitudeLinLog)
				{
					if (f_U == 0) 
					{
						// Inverse of the log x mapping; with f_U 0 the axis starts at 1 Hz.
						frequenz = System.Math.Pow(10, this.PointToClient(Control.MousePosition).X/(double)Breite*Math.Log10(f_O)); 
					}
					else 
					{
						// Example: f_U 20, f_O 20000 and the cursor at half width give
						// 10^(1.5+1.301), about 632 Hz.
						frequenz = System.Math.Pow(10, this.PointToClient(Control.MousePosition).X/(double)Breite*Math.Log10(f_O/(double)f_U)+Math.Log10(f_U));
					}
					amplitude = -20*Math.Log10((Nullposition - this.PointToClient(Control.MousePosition).Y)/(double)Nullposition);
				}
				else if (!frequenzLinLog && !amplitudeLinLog)
				{
					if (f_U == 0) 
					{
						frequenz = System.Math.Pow(10, this.PointToClient(Control.MousePosition).X/(double)Breite*Math.Log10(f_O)); 
					}
					else 
					{
						frequenz = System.Math.Pow(10, this.PointToClient(Control.MousePosition).X/(double)Breite*Math.Log10(f_O/(double)f_U)+Math.Log10(f_U));
					}
					amplitude = (20 * this.PointToClient(Control.MousePosition).Y * Math.Log10(auflösung_Y)) / Nullposition;
				}
				// The minus sign is part of the text, so each amplitude formula above yields a
				// positive distance below full scale.
				tooltip.SetToolTip(this, frequenz.ToString("#,##0.00")+" Hz / -"+amplitude.ToString("#0.0")+" dB");
		
			}
			else
			{
				tooltip.Active = false;
			}
		}
	}
}
