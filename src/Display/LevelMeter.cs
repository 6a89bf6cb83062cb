namespace Display
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;

	// ************************************************************
	// UserControl LevelMerter
	// ************************************************************
	public partial class LevelMeter : System.Windows.Forms.UserControl
	{

		// *****************************************
		// Felddeklarationen LevelMeter
		private int Breite = 1;								// Breite des Scalenfensters in Pixeln
		private int Höhe = 1;								// Höhe der Scale in Pixeln
		private int BreiteBalken;									// Höhe der Balken
		private double MaßstabX_log;						// Maßstab in X-Richtung Pixel/dB für logarithmische Scale
		private double MaßstabX_lin;						// Maßstab in X-Richtung Pixel/Amplitude für lineare Scale
		private int Mitte;									// Position der 0-dB-Linie in Pixeln
		private int LängeTeilstriche;								// Überstand der Scalenstriche über die 0-dB-Linie nach oben und unten
		private int NullPos_log;							// X-Position der 0-dB-Scale für logarithmische Scale
		private int NullPos_lin;							// X-Position der 0-dB-Scale für lineare Scale
		/// <summary>
		/// X pixel positions of the relative and absolute peak markers, 1 for the top strip and 2
		/// for the bottom strip.
		/// </summary>
		private int SchleppRelMerk1 = 0;
		private int SchleppRelMerk2 = 0;
		private int SchleppAbsMerk1 = 0;
		private int SchleppAbsMerk2 = 0;
		private Rectangle Normal_1;							// kennzeicht den linken Balken unterhalb der Marke für die Normalaussteuerung
		private Rectangle Normal_2;							// kennzeicht den rechten Balken unterhalb der Marke für die Normalaussteuerung
		private Rectangle Über_1;							// kennzeicht den linken Balken unterhalb der Marke für die Überaussteuerung
		private Rectangle Über_2;							// kennzeicht den rechten Balken unterhalb der Marke für die Überaussteuerung

		// PropertieFelder
		private double auflösung = 32768;					// Auflösung der Amplituden
		private bool amplitudeLinLog = true;				// Amplitude als logarithmische (true) oder lineare Skale (false)
		private double schleppZeigerTrägheit =10;			// Abklingzeit des Schleppzeigers in Iterationsschritten
		private Color color_Zahlen = Color.Gray;			// Farbe für die SkalenbeZeichnenung
		private Color color_Scale = Color.Gray;				// Farbe für die Linien der Scale
		private Color color_Nullinie = Color.Red;			// Farbe für die Markierung der 0dB-Lnie
		private Color color_Balken_Hintergrund = Color.DarkSlateGray;			// Farbe für den Hintergrund der Schleppzeigerbalken
		private Color color_Normal = Color.Lime;			// Farbe für Aussteuerung unterhalb des Schleppzeigers im normalen Bereich
		private Color color_Über = Color.Red;				// Farbe für Aussteuerung unterhalb des Schleppzeigers im übersteuerten Bereich
		private Color color_Peak_Abs = Color.Magenta;						// Farbe der beiden absoluten Schleppzeiger; Übersteuerung
		private Color color_Peak_Rel = Color.LimeGreen;						// Farbe der beiden relativen Schleppzeiger; kein Übersteuerung
		
		// Felder für virtuellen Bildschirm und DoubleBuffering
		private Bitmap Hintergrund = null;					// BackbufferBitmap des Background
		
		private ArrayMath.ArrayAnalyse analyse = new ArrayMath.ArrayAnalyse ();

		/// <summary>
		/// Each array holds the two end points of one vertical marker line, filled in
		/// SchleppzeigerLinienArraysFüllen.
		/// </summary>
		private Point [] SchleppRel1 = new Point [2];
		private Point [] SchleppRel2 = new Point [2];
		private Point [] SchleppAbs1 = new Point [2];
		private Point [] SchleppAbs2 = new Point [2];

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This property is write-only and takes a bit depth: 16 gives 2^15 = 32768 counts. It does
		/// not rebuild the scale, so the change shows only at the next rebuild.
		/// </summary>
		public int Auflösung_Amplitude 
		{
			set 
			{
				auflösung = Math.Pow (2, (value - 1));
			}
		}		// Setzte die Auflösung in countsMax
		[Category ("LevelMeter"),
		Description ("Skalenverlauf")]
		public bool AmplitudeLinLog
		{
			get 
			{ 
				return amplitudeLinLog; 
			}
			set 
			{ 
				amplitudeLinLog = value; 
				// This setter and every colour setter below redraw the whole background bitmap, so
				// changes show at once.
				Skale_erzeugen ();
			}
		}									// Für lin./log. Amplitudenskale
		[Category ("LevelMeter"),
		Description ("Schleppzeigerträgheit")]
		public double SchleppZeigerTrägheit
		{
			get 
			{
				return schleppZeigerTrägheit;
			}
			set 
			{
				// The value must be above 0; zero or a negative value throws and is not stored.
				if (value <= 0)
				{
					throw new System.Exception ("Display.LevelMeter.dll     Die Schleppzeigerträgheit muß größer als 0 sein!");
				}
				schleppZeigerTrägheit = value;
			}
		}							// Regelt die Geschwindigkeit des Schleppzeigers
		[Category ("LevelMeter"),
		Description ("Farbe der SkalenbeZeichnenung")]
		public Color Farbe_Zahlen
		{
			get 
			{
				return color_Zahlen;
			}
			set 
			{
				color_Zahlen = value;
				Skale_erzeugen ();
			}
		}					// Farbe für die Zahlen unterhalb der Scale
		[Category ("LevelMeter"),
		Description ("Farbe für die Linien der Scale")]
		public Color Farbe_Scale
		{
			get 
			{
				return color_Scale;
			}
			set 
			{
				color_Scale = value;
				Skale_erzeugen ();
			}
		}						// Farbe der Scalenstriche
		[Category ("LevelMeter"),
		Description ("Farbe der Amplitudennullinie")]
		public Color Farbe_Nullinie
		{
			get 
			{
				return color_Nullinie;
			}
			set 
			{
				color_Nullinie = value;
				Skale_erzeugen ();
			}
		}					// Farbe der Nullmarkierung
		[Category ("LevelMeter"),
		Description ("Farbe für den Hintergrund der Aussteuerungsbalken")]
		public Color Farbe_Balken_Hintergrund
		{
			get 
			{
				return color_Balken_Hintergrund;
			}
			set 
			{
				color_Balken_Hintergrund = value;
				Skale_erzeugen ();
			}
		}		// Farbe für den Hintergrund
		[Category ("LevelMeter"),
		Description ("Farbe für den rechten Kanal")]
		public Color Color_Normal
		{
			get 
			{
				return color_Normal;
			}
			set 
			{
				color_Normal = value;
				Skale_erzeugen ();
			}
		}		// Color Level bis auf 0 dB
		[Category ("LevelMeter"),
		Description ("Farbe für den linken Kanal")]
		public Color Color_Übersteuert
		{
			get 
			{
				return color_Über;
			}
			set 
			{
				color_Über = value;
				Skale_erzeugen ();
			}
		}	// Color Bereich Übersteuerung
		[Category ("LevelMeter"),
		Description ("Farbe für den rechten gefrohrenen Kanal")]
		public Color Color_Peak_Abs
		{
			get 
			{
				return color_Peak_Abs;
			}
			set 
			{
				color_Peak_Abs = value;
				Skale_erzeugen ();
			}
		}// Color für den Schleppzeiger absolut
		[Category ("LevelMeter"),
		Description ("Farbe für den linken gefrohrenen Kanal")]
		public Color Color_Peak_Rel
		{
			get 
			{
				return color_Peak_Rel;
			}
			set 
			{
				color_Peak_Rel = value;
				Skale_erzeugen ();
			}
		}// Color für den Schleppzeiger relativ







		// *****************************************
		// Konstruktoren und Destruktoren
		public LevelMeter()
			:base()
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

			// Repaints the whole control on resize, not only the newly exposed area.
			base.SetStyle(ControlStyles.ResizeRedraw, true);	// OnResize rufen
		}









		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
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










		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "LevelMeter";
			this.Size = new System.Drawing.Size (384, 72);
			this.Resize += new System.EventHandler (this.LevelMeter_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler (this.LevelMeter_Paint);
			this.BackColorChanged += new System.EventHandler (this.LevelMeter_BackColorChanged);
			this.DoubleClick += new System.EventHandler (this.LevelMeter_DoubleClick);
			this.ParentChanged += new System.EventHandler (this.LevelMeter_ParentChanged);

		}
		#endregion
		/// <summary>
		/// Parent, size and back colour changes all rebuild the background bitmap.
		/// </summary>
		private void LevelMeter_ParentChanged(object sender, System.EventArgs e)
		{
			Skale_erzeugen ();
		}

		private void LevelMeter_Resize(object sender, System.EventArgs e)
		{
			Skale_erzeugen ();
		}

		private void LevelMeter_BackColorChanged(object sender, System.EventArgs e)
		{
			Skale_erzeugen ();
		}

		private void Skale_erzeugen ()
		{
			// Bestimmen der Fenstergröße _____________________________________________________________________________

			Breite = this.Width;
			Höhe = this.Height;
			// A zero width or height would make new Bitmap throw, so both are clamped to at least
			// 1.
			if (Höhe == 0)
			{
				Höhe =1;
			}
			if (Breite == 0)
			{
				Breite = 1;
			}

			// Maßstab, Breite, Höhe festlegen ________________________________________________________________________
			
			BreiteBalken = Höhe / 5;
			// At the default height of 72 the bars are 14 high, the midline sits at 36 and ticks
			// are 9 long.
			Mitte = Höhe / 2;
			LängeTeilstriche = Höhe / 8;
			// max is the headroom in dB above 0 dB on the linear scale; min is the room in dB to
			// the right of 0 dB on the logarithmic one.
			int max = 3;
			int min = 10;
			// The full width spans auflösung·10^(3/20), about 1.41·auflösung. With 384 px and
			// 32768 counts this gives 0.0083 px per count and 0 dB at x = 271.
			MaßstabX_lin = Breite / (auflösung * Math.Pow (10, max / 20.0));
			// The full width spans 20·log10(auflösung) + 10 dB. With 32768 counts that is 90.3 +
			// 10 = 100.3 dB, so 3.83 px per dB and 0 dB at x = 345.
			MaßstabX_log = Breite / (20 * Math.Log10 (auflösung) + min);
			NullPos_lin = (int) (MaßstabX_lin * auflösung);
			NullPos_log = (int) (MaßstabX_log * 20 * Math.Log10 (auflösung));



			// Hintergaundelemente erzeugen (Hintergrund, Schleppzeigerlinien, Normalbalken, Übersteuerbalken) ________

			if (Hintergrund != null)
			{
				Hintergrund.Dispose ();
			}
			Hintergrund = new Bitmap (Breite, Höhe);
			Graphics zeichenfläche = Graphics.FromImage (Hintergrund);
			Pen stift_Dünn = new Pen (color_Scale, 1);						// für Scale
			Pen stift_Dick = new Pen (color_Scale, 2);						// für Scale
			Pen stift_Null = new Pen (color_Nullinie, 2);					// für Nulllinie
			SolidBrush brush_Dimmed = new SolidBrush (color_Normal);
			SolidBrush brush_Über = new SolidBrush (color_Über);
			SolidBrush brush_Zahlen = new SolidBrush (color_Zahlen);
			Font schrift = new Font ("Arial", 7);


			// Hintergrund erzeugen
			using (SolidBrush brush_Hintergrund = new SolidBrush (this.BackColor))
				zeichenfläche.FillRectangle (brush_Hintergrund, 0, 0, Breite, Höhe);	// Hintergrundscale
			zeichenfläche.DrawLine (stift_Dick, 0, Mitte, Breite, Mitte);						// Mittellinie

			// Scale
			float x = Breite;
			// When true, this branch draws the linear scale; when false, the logarithmic one.
			if (amplitudeLinLog)
			{
			// lineare Balkenskale

				for (int i = -40; i <= max; ++i) 
				{
					// Converts dB to pixels relative to the 0 dB position: with 0 dB at 271, −6 dB
					// lands at about 136.
					x = (float) (NullPos_lin * Math.Pow (10, i / 20.0));					// Umrechnung von dB in lineare Counts (0..counts(262144); 0..32768)
					
					// Below −20 dB the marks crowd at the left edge (−30 dB is about 9 px at the
					// example size), so only −30 is ticked there.
					if (i >= -20 || i == -30)
					{
						// Multiples of 10 dB get a full tick, the others a half tick.
						if (Math.IEEERemainder (i, 10) == 0)
						{
							zeichenfläche.DrawLine (stift_Dünn, x,  Mitte, x, Mitte - LängeTeilstriche);	// vertikale Teilstriche
						}
						else
						{
							zeichenfläche.DrawLine (stift_Dünn, x,  Mitte, x, Mitte - LängeTeilstriche / 2);	// vertikale Teilstriche
						}
					}

					// Labels appear only from −5 to +2 dB plus −10, −20 and −30; 0 dB is labelled
					// separately below.
					if (i < max && i >= -5 && i != 0)
					{
						zeichenfläche.DrawString (i.ToString ("0.#"), schrift, brush_Zahlen,  x - 4, Mitte + 4);	// Zahlen unter waagerechten Skale
					}
					if (i == -10 || i == -20 || i == -30)
					{
						zeichenfläche.DrawString (i.ToString ("0.#"), schrift, brush_Zahlen,  x - 4, Mitte + 4);	// Zahlen unter waagerechten Skale
					}
					if (i == 0)
					{
						// The 0 dB mark reaches twice the tick length above and below the midline
						// and is labelled to its right.
						zeichenfläche.DrawLine (stift_Null, x,  Mitte + 2 * LängeTeilstriche, x, Mitte - 2 * LängeTeilstriche);	// Markierung der 0dB Pegel
						zeichenfläche.DrawString ( (i.ToString ("0.#") + " dB"), schrift, brush_Zahlen,  x + 3, Mitte + 4);	// Zahlen unter waagerechten Skale
					}
				}
			}
			else
			{
				// logarithmische Balkenskale
				
				double i = min;
				x = Breite;
				// Starts at +10 dB on the right edge and steps 5 dB left. Two steps land on
				// NullPos_log, since Breite − 10·MaßstabX_log equals
				// 20·log10(auflösung)·MaßstabX_log. Because the step comes before drawing, the
				// right edge itself gets no mark.
				while (x >= 0  )
				{
					x -= (float) (5 * MaßstabX_log);
					i = i - 5;
					
					// The exact comparison holds because i only takes multiples of 5, which a
					// double stores exactly.
					if (i == 0)
					{ 
						zeichenfläche.DrawLine(stift_Null, x,  Mitte + 2 * LängeTeilstriche, x, Mitte - 2 * LängeTeilstriche);	// Markierung der 0dB Pegel
						zeichenfläche.DrawString ( (i.ToString ("0.#") + " dB"), schrift, brush_Zahlen,  x + 3, Mitte + 4);	// Zahlen unter waagerechten Skale
					}
					else if (Math.IEEERemainder (i, 10) == 0 && x > 5)
					{ 
						// Reached only for multiples of 10 dB more than 5 px from the left edge;
						// nearer ones fall through to the short tick.
						zeichenfläche.DrawLine(stift_Dünn, x,  Mitte, x,  Mitte - LängeTeilstriche);// vertikale Teilstriche
						
						zeichenfläche.DrawString (  (i.ToString ("0.#") + " dB"), schrift, brush_Zahlen,  x - 8, Mitte + 4);// Zahlen unter waagerechten Skale
					}
					else zeichenfläche.DrawLine(stift_Dünn, x,  Mitte, x,  Mitte - LängeTeilstriche / 2);	// Kleine Striche
				}
			} 

			// These strips are painted after the scale, so any scale drawing inside them is
			// covered and they stay uniform behind the bars and peak markers.
			SolidBrush brush_Balken = new SolidBrush (color_Balken_Hintergrund);
			zeichenfläche.FillRectangle (brush_Balken, 0, 0, Breite, BreiteBalken);	// Hintergrund Schleppzeigeranzeige Balken
			zeichenfläche.FillRectangle (brush_Balken, 0, Höhe - BreiteBalken, Breite, BreiteBalken);	// Hintergrund Schleppzeigeranzeige Balken
			brush_Balken.Dispose ();
			zeichenfläche.Dispose ();
			stift_Dünn.Dispose ();
			stift_Dick.Dispose ();
			stift_Null.Dispose ();
			brush_Dimmed.Dispose ();
			brush_Über.Dispose ();
			brush_Zahlen.Dispose ();
			schrift.Dispose ();
			// The scale lives in BackgroundImage; Paint only adds the bars and markers on top of
			// it.
			this.BackgroundImage = Hintergrund;
			Reset ();
			return;
		}
				
		private void LevelMeter_DoubleClick(object sender, System.EventArgs e)
		{

			Reset ();
		}

		private void SchleppzeigerLinienArraysFüllen ()
		{
			// The top strip runs from 0 to BreiteBalken and the bottom strip from Höhe −
			// BreiteBalken to Höhe; each marker is a vertical line across its strip.
			SchleppRel1 [0].X = SchleppRelMerk1;
			SchleppRel1 [0].Y = 0;
			SchleppRel1 [1].X = SchleppRelMerk1;
			SchleppRel1 [1].Y = BreiteBalken;

			SchleppRel2 [0].X = SchleppRelMerk2;
			SchleppRel2 [0].Y = Höhe - BreiteBalken;
			SchleppRel2 [1].X = SchleppRelMerk2;
			SchleppRel2 [1].Y = Höhe;

			SchleppAbs1 [0].X = SchleppAbsMerk1;
			SchleppAbs1 [0].Y = 0;
			SchleppAbs1 [1].X = SchleppAbsMerk1;
			SchleppAbs1 [1].Y = BreiteBalken;

			SchleppAbs2 [0].X = SchleppAbsMerk2;
			SchleppAbs2 [0].Y = Höhe - BreiteBalken;
			SchleppAbs2 [1].X = SchleppAbsMerk2;
			SchleppAbs2 [1].Y = Höhe ;
			base.Invalidate ();						// OnPaint auslösen
		}

		private void LevelMeter_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics zeichenfläche;
			// This Graphics comes from CreateGraphics, so the handler must dispose it at the end.
			zeichenfläche = base.CreateGraphics();
			zeichenfläche.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			

			SolidBrush brush_Normal = new SolidBrush (color_Normal);
			SolidBrush brush_Über = new SolidBrush (color_Über);
			Pen stift_Rel = new Pen (color_Peak_Rel, 2);
			Pen stift_Abs = new Pen (color_Peak_Abs, 2);

			// Balken zeichnen
			zeichenfläche.FillRectangle (brush_Normal, Normal_1);			// links
			zeichenfläche.FillRectangle (brush_Normal, Normal_2);			// rechts
			zeichenfläche.FillRectangle (brush_Über, Über_1);				// links
			zeichenfläche.FillRectangle (brush_Über, Über_2);				// rechts

			//Linien für Schleppzeiger zeichnen
			zeichenfläche.DrawLine (stift_Rel, SchleppRel1 [0], SchleppRel1 [1]);
			zeichenfläche.DrawLine (stift_Rel, SchleppRel2 [0], SchleppRel2 [1]);
			zeichenfläche.DrawLine (stift_Abs, SchleppAbs1 [0], SchleppAbs1 [1]);
			zeichenfläche.DrawLine (stift_Abs, SchleppAbs2 [0], SchleppAbs2 [1]);

			brush_Normal.Dispose ();
			brush_Über.Dispose ();
			stift_Rel.Dispose ();
			stift_Abs.Dispose ();
			zeichenfläche.Dispose();		// Zeichenfläche wird aus Speicher entfernt
		}


	}

}
