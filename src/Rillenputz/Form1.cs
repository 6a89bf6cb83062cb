/*
 * Cleans a 16-bit mono or stereo WAV file. It reads the file in 4096-frame blocks that overlap by
 * half, declicks each block in the wavelet domain, denoises and equalises it in the FFT domain,
 * and overlap-adds the results. One timer drives both preview, which refills alternate halves of a
 * looping DirectSound buffer, and a filter run, which appends the 16-bit output to a new file.
 * Each control change is copied into ZustandAnwendung and into the filter objects, and named
 * copies of that record in Zustände are saved to Vorgaben.data. Opening a file must come first,
 * because it allocates every buffer and filter object.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using System.IO;

using Microsoft.DirectX.DirectSound;

namespace Rillenputz
{	
	/// <summary>
	/// Filterdarstellung und -einstellung
	/// </summary>
	/// 
	public class Form1 : System.Windows.Forms.Form
	{	
		/// <summary>
		/// Byte count returned by the last Datei.Read; anything below Eingang.Length marks the end
		/// of the audio data.
		/// </summary>
		private    int                   Lesezustand;
		private    ComboBox              ComboBox_Geräte;
		private    Button                button_Vorschau;
		/// <summary>
		/// DirectSound device chosen in ComboBox_Geräte; the preview buffer is created on it when a
		/// file is opened, so a new device choice takes effect with the next open.
		/// </summary>
		private    Device                Abspieler                  = null;
		/// <summary>
		/// Looping preview buffer of V_PufferBytes, split into two halves that the timer refills
		/// alternately.
		/// </summary>
		private    SecondaryBuffer       VorschauPuffer             = null;
		/// <summary>
		/// Source WAV stream, opened read-only; every block read seeks to Wave_Position first.
		/// </summary>
		private    FileStream            Datei                      = null;
		/// <summary>
		/// Target stream of a filter run; Schreiber writes the 16-bit samples into it.
		/// </summary>
		private    FileStream            DateiGefiltert             = null;
		private    BinaryWriter          Schreiber                  = null;
		/// <summary>
		/// Stream for Vorgaben.data, used by both saving and loading of the settings list.
		/// </summary>
		private    FileStream            Vorgaben                   = null;
		private    MainMenu              mainMenu1;
		private    OpenFileDialog        openFileDialog_Wave;
		private    MenuItem              menuItem_Datei;
		private    MenuItem              menuItem_Datei_öffnen;
		/// <summary>
		/// Format data of the loaded file; its WAV_Format_schreiben is called with the target name
		/// and byte count when a run ends.
		/// </summary>
		private    FileFormat.Wave.WavFileFormat
			                             FMT                        = null;
		/// <summary>
		/// When true, Filtern overlap-adds and converts a block of output; the timer sets it only
		/// for the first of its two Sampels_holen calls.
		/// </summary>
		private	   bool                  Entfenstern                = false;
		/// <summary>
		/// True while the next preview write goes to the first half of the buffer, false while it
		/// goes to the second.
		/// </summary>
		private    bool                  Vorn                       = true;
		/// <summary>
		/// True while preview plays; the timer's run branches need it false.
		/// </summary>
		private    bool                  Vorschau                   = false;
		/// <summary>
		/// True while a filter run is in progress, analysis pass included; Sampels_holen clears it
		/// at the end of the file.
		/// </summary>
		private    bool                  Ausführen                  = false;
		/// <summary>
		/// True during the analysis pass of a normalised run, when nothing is written and only
		/// Maximum is collected.
		/// </summary>
		private    bool                  Normalisieren              = false;
		private    Transformationen.FFT.FFT
			                             Transform                  = null;
		private    Transformationen.Wavelet.WaveletDaubechies53
			                             WaveTrans                  = null;
		private    Filter.Declicker      declick                    = null;
		private    Filter.Denoiser denoiser     = null;
		private    ArrayMath.ArrayAnalyse
			                             Analyse                    = null;
		/// <summary>
		/// Block length in sample frames, which is also the FFT and wavelet length and the size of
		/// every block array; all buffer sizes derive from it when a file is opened.
		/// </summary>
		private    int                   LängeSampels               = 4096;
		/// <summary>
		/// Preview buffer size in bytes, two blocks long: 4096 × 4 × 2 = 32768 bytes for 16-bit
		/// stereo.
		/// </summary>
		private    int                   V_PufferBytes              = 0; 
		private	   int                   BlockAlign                 = 0;
		/// <summary>
		/// Byte offset of the audio data in the file; positions, progress and the preview slider
		/// all count from it.
		/// </summary>
		private    int                   Wave_Beginn                = 0;
		/// <summary>
		/// Byte offset of the next block to read; it moves by half a block per read, which gives
		/// the 50 % overlap.
		/// </summary>
		private    int                   Wave_Position              = 0;
		private    int                   Channels                   = 0;
		private		int	                 SamplesPerSecond           = 0;
		private		int	                 BitsPerSample              = 0;
		/// <summary>
		/// Length of the audio data in bytes.
		/// </summary>
		private    int                   Wave_Länge                 = 0;
		/// <summary>
		/// Bytes written to the target file so far, two per 16-bit sample.
		/// </summary>
		private    int                   ByteZähler                 = 0;
		private    double                Mono_Merk                  = 0.0;		
		/// <summary>
		/// Largest absolute output value seen during the analysis pass; reset to 0 when a run ends
		/// or is cancelled.
		/// </summary>
		private    double                Maximum                    = 0.0;	
		/// <summary>
		/// Output gain applied before 16-bit conversion: 0.5 × 10^(Pegel/20) normally, or 32768 /
		/// Maximum after an analysis pass.
		/// </summary>
		private    double                Faktor                     = 0.5;
		private    System.Windows.Forms.MenuItem menuItem_Datei_schließen;
		private    System.Windows.Forms.Timer    timer1;
		private    Label                 label_Geräte;
		private    Label                 label_Schwelle;
		private    CheckBox              checkBox_einfrieren;
		private    GroupBox              groupBox_Breite;
		private    RadioButton           radioButton_1;
		private    RadioButton           radioButton_2;
		private    RadioButton           radioButton_3;
		private    RadioButton           radioButton_4;
		private    RadioButton           radioButton_5;
		private    Label                 label_Empfindlichkeit;
		private    StatusBar             statusBar;
		private    StatusBarPanel        statusBarPanel_Abtastrate;
		private    StatusBarPanel        statusBarPanel_Auflösung;
		private    StatusBarPanel        statusBarPanel_MS;	
		private    Button                button_Ausführen;
		private    String                FileNameQuelle             = "";
		private    String                FileNameZiel               = "";
		private    CheckBox              checkBox_Deklicker_Ein;
		private    CheckBox              checkBox_Denoiser_Ein;
		/// <summary>
		/// Raw bytes of one block, LängeSampels × BlockAlign long, which is exactly half the
		/// preview buffer.
		/// </summary>
		private    byte[]                Eingang                    = null;
		/// <summary>
		/// One block as doubles: column 0 left or mono, column 1 right or zero.
		/// </summary>
		private    double[,]             Sampels                    = null;
		private    double[,]             FFT_Komplex                = null;
		private    double[,]             FFT_Rück                   = null;
		private    double[]              FFT_Betrag                 = null;
		private    double[]              FFT_Betrag_Halb            = null;
		private    CheckBox              checkBox_Rauschen;
		/// <summary>
		/// Filtered result of the previous block, while Hilfsarray_2 holds the one before; with
		/// FFT_Rück they feed the overlap-add in Filtern.
		/// </summary>
		private    double[,]             Hilfsarray_1               = null;
		private    double[,]             Hilfsarray_2               = null;
		/// <summary>
		/// Spectrum for the display: column 0 the folded magnitude, column 1 the denoiser's display
		/// values, LängeSampels/2 rows.
		/// </summary>
		private    double[,]             AnzeigeSpektrum                 = null;
		private    CheckBox              checkBox_Mono;
		private    ProgressBar           progressBar;
		private    SaveFileDialog        saveFileDialog_Wave;
		private    Label                 label_Anstieg;
		private    TrackBar              trackBar_Anstieg;
		private    TrackBar              trackBar_Abfall;
		private    Label                 label_Abfall;
		private    TabPage               tabPage_DeClicker;
		private    TabPage               tabPage_DeNoiser;
		private    CheckBox              checkBox_Klicks;
		/// <summary>
		/// Interleaved 16-bit output of one overlap-add, LängeSampels × Channels samples, written
		/// either into half the preview buffer or to the target file.
		/// </summary>
		private    short[]               Ausgang_V                  = null; 
		private    RadioButton           radioButton_6;
		/// <summary>
		/// Overlap-added output before channel mix, gain and clipping.
		/// </summary>
		private    double[,]             Ausgang                    = null;
		private    StatusBarPanel        statusBarPanel_File;
		private    StatusBarPanel        statusBarPanel_Status;
		private    TrackBar              trackBar_Steilheit;
		private    Label                 label1_Steilheit;
		private    RadioButton           radioButton_7;
		private    CheckBox              checkBox_78;
		private    Button                button_einstellung_speichern;
		private    Button                button_einstellung_löschen;
		private    TextBox               textBox_Einstellung;
		private    ListBox               listBox_Einstellung;
		private    TabPage               tabPage_Einstellungen;
		private    Button                button_Anwenden;
		private    TrackBar              trackBar_Deklicker_Empfindlichkeit;
		private    TrackBar              trackBar_Schwelle;
		private    ContextMenu           contextMenu_Einstellungen;
		private    MenuItem              menuItem_anwenden;
		private    MenuItem              menuItem_löschen;
		private    Label                 label_Einstellung;
		/// <summary>
		/// Current settings, kept in step with the controls by their change handlers and copied
		/// into the filter objects by RechenKlassenAbleiten.
		/// </summary>
		private    Einstellung           ZustandAnwendung           = null;
		/// <summary>
		/// Named Einstellung snapshots in the order saved; listBox_Einstellung shows their names
		/// sorted, so an index in one does not match the other.
		/// </summary>
		private    ArrayList             Zustände                   = null;
		private    MenuItem              menuItem_Datei_speichern;
		private    MenuItem              menuItem_Beenden;
		private    MenuItem              menuItem_Datei_Trenner_1;
		private    MenuItem              menuItem_Hilfe;
		private    MenuItem              menuItem_Hilfe_Info;
		private    Dialog.Info           info = new Dialog.Info();
		private    TrackBar              trackBar_Vorschau;
		private    Label                 label_Dämpfung;
		private    TrackBar              trackBar_Dämpfung;
		private    CheckBox              checkBox_R;
		private    CheckBox              checkBox_L;
		private    CheckBox              checkBox_Rauschprobe;
		private    MenuItem              menuItem_Hilfe_Hilfe;
		private    Label                 label_Germany;
		private    String                PfadVorgaben               = "";
		private    String                PfadHilfe                  = "";
		private    Label                 textBox_Empfindlichkeit;
		private    Label                 textBox_Dämpfung;
		private    Label                 textBox_Schwelle;
		private    Label                 textBox_Steilheit;
		private    Label                 textBox_Anstieg;
		private    Label                 textBox_Abfall;
		private    Display.Spektrograph         Spektrograph;
		private    TabControl                   tabControl_Einstellung;
		private    TabControl                   tabControl_Display;
		private    TabPage                      tabPage_Schwelle;
		private    TabPage                      tabPage_EQ;
		private    CheckBox                     checkBox_EQ_Ein;
		private    Panel.Equalizer                     equalizer;
		private    TabPage                      tabPage_Pegel;
		private    CheckBox checkBox_Normalisieren;
		private    Display.LevelMeter                   levelMeter;
		private    CheckBox                     checkBox_PegelLinLog;
		private    TrackBar                     trackBar_Pegel;
		private    Label textBox_Pegel;

		/// <summary>
		/// Wraps a DirectSound device entry so the combo box shows its description while the item
		/// keeps the driver GUID.
		/// </summary>
		private struct GeräteEigenschaften 
		{			
			public	DeviceInformation info;
			public override string ToString ()
			{ // Gerätenamen für Gerätelistanzeige
				return( info.Description );
			}
			public GeräteEigenschaften( DeviceInformation v )
			{ // Initialisiert Geräteinfo
				info = v;
			}
		}

		private	System.ComponentModel.IContainer components;

		// Beendet das Programm, gibt reservierten Speicher wieder frei 
		protected override void Dispose( bool disposing )
		{			
			// Only an explicit dispose releases components, which holds timer1 because the
			// designer created it in that container.
			if( disposing )
			{				
				if( components != null )
				{ 
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// Initialisieren der Form1_Klasse bei jedem Start
		public Form1()
		{
			// Builds all controls and wires their handlers; devices, file paths and saved settings
			// are loaded later in Form1_Load.
			InitializeComponent();
		}

		#region "Form1.cs Designer generierter Code"
		/// <summary>
		/// Designerunterstützung - Die Methode nicht mit dem Code-Editor ändern !
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.ComboBox_Geräte = new System.Windows.Forms.ComboBox();
			this.button_Vorschau = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem_Datei = new System.Windows.Forms.MenuItem();
			this.menuItem_Datei_öffnen = new System.Windows.Forms.MenuItem();
			this.menuItem_Datei_schließen = new System.Windows.Forms.MenuItem();
			this.menuItem_Datei_speichern = new System.Windows.Forms.MenuItem();
			this.menuItem_Datei_Trenner_1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Beenden = new System.Windows.Forms.MenuItem();
			this.menuItem_Hilfe = new System.Windows.Forms.MenuItem();
			this.menuItem_Hilfe_Hilfe = new System.Windows.Forms.MenuItem();
			this.menuItem_Hilfe_Info = new System.Windows.Forms.MenuItem();
			this.openFileDialog_Wave = new System.Windows.Forms.OpenFileDialog();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.label_Geräte = new System.Windows.Forms.Label();
			this.label_Schwelle = new System.Windows.Forms.Label();
			this.trackBar_Schwelle = new System.Windows.Forms.TrackBar();
			this.label_Anstieg = new System.Windows.Forms.Label();
			this.trackBar_Anstieg = new System.Windows.Forms.TrackBar();
			this.label_Dämpfung = new System.Windows.Forms.Label();
			this.trackBar_Dämpfung = new System.Windows.Forms.TrackBar();
			this.checkBox_einfrieren = new System.Windows.Forms.CheckBox();
			this.checkBox_Rauschen = new System.Windows.Forms.CheckBox();
			this.checkBox_Denoiser_Ein = new System.Windows.Forms.CheckBox();
			this.checkBox_Deklicker_Ein = new System.Windows.Forms.CheckBox();
			this.label_Empfindlichkeit = new System.Windows.Forms.Label();
			this.groupBox_Breite = new System.Windows.Forms.GroupBox();
			this.radioButton_7 = new System.Windows.Forms.RadioButton();
			this.radioButton_5 = new System.Windows.Forms.RadioButton();
			this.radioButton_4 = new System.Windows.Forms.RadioButton();
			this.radioButton_3 = new System.Windows.Forms.RadioButton();
			this.radioButton_2 = new System.Windows.Forms.RadioButton();
			this.radioButton_1 = new System.Windows.Forms.RadioButton();
			this.radioButton_6 = new System.Windows.Forms.RadioButton();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel_Abtastrate = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_Auflösung = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_MS = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_File = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_Status = new System.Windows.Forms.StatusBarPanel();
			this.button_Ausführen = new System.Windows.Forms.Button();
			this.checkBox_Mono = new System.Windows.Forms.CheckBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.saveFileDialog_Wave = new System.Windows.Forms.SaveFileDialog();
			this.trackBar_Abfall = new System.Windows.Forms.TrackBar();
			this.label_Abfall = new System.Windows.Forms.Label();
			this.tabControl_Einstellung = new System.Windows.Forms.TabControl();
			this.tabPage_DeClicker = new System.Windows.Forms.TabPage();
			this.textBox_Empfindlichkeit = new System.Windows.Forms.Label();
			this.trackBar_Deklicker_Empfindlichkeit = new System.Windows.Forms.TrackBar();
			this.checkBox_Klicks = new System.Windows.Forms.CheckBox();
			this.tabPage_DeNoiser = new System.Windows.Forms.TabPage();
			this.textBox_Abfall = new System.Windows.Forms.Label();
			this.textBox_Anstieg = new System.Windows.Forms.Label();
			this.textBox_Steilheit = new System.Windows.Forms.Label();
			this.textBox_Schwelle = new System.Windows.Forms.Label();
			this.textBox_Dämpfung = new System.Windows.Forms.Label();
			this.label1_Steilheit = new System.Windows.Forms.Label();
			this.trackBar_Steilheit = new System.Windows.Forms.TrackBar();
			this.checkBox_78 = new System.Windows.Forms.CheckBox();
			this.checkBox_EQ_Ein = new System.Windows.Forms.CheckBox();
			this.tabPage_Einstellungen = new System.Windows.Forms.TabPage();
			this.button_einstellung_löschen = new System.Windows.Forms.Button();
			this.button_einstellung_speichern = new System.Windows.Forms.Button();
			this.textBox_Einstellung = new System.Windows.Forms.TextBox();
			this.listBox_Einstellung = new System.Windows.Forms.ListBox();
			this.button_Anwenden = new System.Windows.Forms.Button();
			this.label_Einstellung = new System.Windows.Forms.Label();
			this.contextMenu_Einstellungen = new System.Windows.Forms.ContextMenu();
			this.menuItem_anwenden = new System.Windows.Forms.MenuItem();
			this.menuItem_löschen = new System.Windows.Forms.MenuItem();
			this.trackBar_Vorschau = new System.Windows.Forms.TrackBar();
			this.checkBox_R = new System.Windows.Forms.CheckBox();
			this.checkBox_L = new System.Windows.Forms.CheckBox();
			this.checkBox_Rauschprobe = new System.Windows.Forms.CheckBox();
			this.Spektrograph = new Display.Spektrograph();
			this.label_Germany = new System.Windows.Forms.Label();
			this.tabControl_Display = new System.Windows.Forms.TabControl();
			this.tabPage_Schwelle = new System.Windows.Forms.TabPage();
			this.tabPage_EQ = new System.Windows.Forms.TabPage();
			this.equalizer = new Panel.Equalizer();
			this.tabPage_Pegel = new System.Windows.Forms.TabPage();
			this.textBox_Pegel = new System.Windows.Forms.Label();
			this.trackBar_Pegel = new System.Windows.Forms.TrackBar();
			this.checkBox_PegelLinLog = new System.Windows.Forms.CheckBox();
			this.levelMeter = new Display.LevelMeter();
			this.checkBox_Normalisieren = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Schwelle)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Anstieg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Dämpfung)).BeginInit();
			this.groupBox_Breite.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Abtastrate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Auflösung)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_MS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_File)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Status)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Abfall)).BeginInit();
			this.tabControl_Einstellung.SuspendLayout();
			this.tabPage_DeClicker.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Deklicker_Empfindlichkeit)).BeginInit();
			this.tabPage_DeNoiser.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Steilheit)).BeginInit();
			this.tabPage_Einstellungen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Vorschau)).BeginInit();
			this.tabControl_Display.SuspendLayout();
			this.tabPage_Schwelle.SuspendLayout();
			this.tabPage_EQ.SuspendLayout();
			this.tabPage_Pegel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Pegel)).BeginInit();
			this.SuspendLayout();
			// 
			// ComboBox_Geräte
			// 
			this.ComboBox_Geräte.Cursor = System.Windows.Forms.Cursors.Default;
			this.ComboBox_Geräte.Location = new System.Drawing.Point(648, 4);
			this.ComboBox_Geräte.Name = "ComboBox_Geräte";
			this.ComboBox_Geräte.Size = new System.Drawing.Size(112, 21);
			this.ComboBox_Geräte.TabIndex = 37;
			this.ComboBox_Geräte.SelectedIndexChanged += new System.EventHandler(this.ComboBox_Geräte_SelectedIndexChanged);
			// 
			// button_Vorschau
			// 
			this.button_Vorschau.Enabled = false;
			this.button_Vorschau.Location = new System.Drawing.Point(440, 272);
			this.button_Vorschau.Name = "button_Vorschau";
			this.button_Vorschau.Size = new System.Drawing.Size(88, 24);
			this.button_Vorschau.TabIndex = 1;
			this.button_Vorschau.Text = "Vorschau";
			this.button_Vorschau.Click += new System.EventHandler(this.button_Vorschau_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem_Datei,
																					  this.menuItem_Hilfe});
			// 
			// menuItem_Datei
			// 
			this.menuItem_Datei.Index = 0;
			this.menuItem_Datei.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItem_Datei_öffnen,
																						   this.menuItem_Datei_schließen,
																						   this.menuItem_Datei_speichern,
																						   this.menuItem_Datei_Trenner_1,
																						   this.menuItem_Beenden});
			this.menuItem_Datei.Text = "Datei";
			// 
			// menuItem_Datei_öffnen
			// 
			this.menuItem_Datei_öffnen.Index = 0;
			this.menuItem_Datei_öffnen.Text = "öffnen";
			this.menuItem_Datei_öffnen.Click += new System.EventHandler(this.menuItem_Datei_öffnen_Click);
			// 
			// menuItem_Datei_schließen
			// 
			this.menuItem_Datei_schließen.Index = 1;
			this.menuItem_Datei_schließen.Text = "schließen";
			this.menuItem_Datei_schließen.Click += new System.EventHandler(this.menuItem_Datei_schließen_Click);
			// 
			// menuItem_Datei_speichern
			// 
			this.menuItem_Datei_speichern.Enabled = false;
			this.menuItem_Datei_speichern.Index = 2;
			this.menuItem_Datei_speichern.Text = "speichern";
			this.menuItem_Datei_speichern.Click += new System.EventHandler(this.menuItem_Ausführen_Click);
			// 
			// menuItem_Datei_Trenner_1
			// 
			this.menuItem_Datei_Trenner_1.Index = 3;
			this.menuItem_Datei_Trenner_1.Text = "-";
			// 
			// menuItem_Beenden
			// 
			this.menuItem_Beenden.Index = 4;
			this.menuItem_Beenden.Text = "beenden";
			this.menuItem_Beenden.Click += new System.EventHandler(this.menuItem_Beenden_Click);
			// 
			// menuItem_Hilfe
			// 
			this.menuItem_Hilfe.Index = 1;
			this.menuItem_Hilfe.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.menuItem_Hilfe_Hilfe,
																						   this.menuItem_Hilfe_Info});
			this.menuItem_Hilfe.Text = "?";
			// 
			// menuItem_Hilfe_Hilfe
			// 
			this.menuItem_Hilfe_Hilfe.Index = 0;
			this.menuItem_Hilfe_Hilfe.Text = "Hilfe";
			this.menuItem_Hilfe_Hilfe.Click += new System.EventHandler(this.menuItem_Hilfe_Hilfe_Click);
			// 
			// menuItem_Hilfe_Info
			// 
			this.menuItem_Hilfe_Info.Index = 1;
			this.menuItem_Hilfe_Info.Text = "Info";
			this.menuItem_Hilfe_Info.Click += new System.EventHandler(this.menuItem_Hilfe_Info_Click);
			// 
			// openFileDialog_Wave
			// 
			this.openFileDialog_Wave.Filter = "Wave-Dateien|*.wav";
			this.openFileDialog_Wave.Title = "Wave Datei öffnen";
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label_Geräte
			// 
			this.label_Geräte.AutoSize = true;
			this.label_Geräte.Location = new System.Drawing.Point(690, 28);
			this.label_Geräte.Name = "label_Geräte";
			this.label_Geräte.Size = new System.Drawing.Size(69, 16);
			this.label_Geräte.TabIndex = 0;
			this.label_Geräte.Text = "Soundgeräte";
			// 
			// label_Schwelle
			// 
			this.label_Schwelle.AutoSize = true;
			this.label_Schwelle.Location = new System.Drawing.Point(65, 184);
			this.label_Schwelle.Name = "label_Schwelle";
			this.label_Schwelle.Size = new System.Drawing.Size(50, 16);
			this.label_Schwelle.TabIndex = 0;
			this.label_Schwelle.Text = "Schwelle";
			// 
			// trackBar_Schwelle
			// 
			this.trackBar_Schwelle.LargeChange = 1;
			this.trackBar_Schwelle.Location = new System.Drawing.Point(80, 64);
			this.trackBar_Schwelle.Maximum = 100;
			this.trackBar_Schwelle.Name = "trackBar_Schwelle";
			this.trackBar_Schwelle.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Schwelle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.trackBar_Schwelle.Size = new System.Drawing.Size(42, 120);
			this.trackBar_Schwelle.TabIndex = 18;
			this.trackBar_Schwelle.TickFrequency = 10;
			this.trackBar_Schwelle.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Schwelle.Value = 40;
			this.trackBar_Schwelle.ValueChanged += new System.EventHandler(this.trackBar_Schwelle_ValueChanged);
			// 
			// label_Anstieg
			// 
			this.label_Anstieg.AutoSize = true;
			this.label_Anstieg.Location = new System.Drawing.Point(136, 184);
			this.label_Anstieg.Name = "label_Anstieg";
			this.label_Anstieg.Size = new System.Drawing.Size(42, 16);
			this.label_Anstieg.TabIndex = 0;
			this.label_Anstieg.Text = "Anstieg";
			// 
			// trackBar_Anstieg
			// 
			this.trackBar_Anstieg.LargeChange = 1;
			this.trackBar_Anstieg.Location = new System.Drawing.Point(144, 64);
			this.trackBar_Anstieg.Maximum = 100;
			this.trackBar_Anstieg.Minimum = 1;
			this.trackBar_Anstieg.Name = "trackBar_Anstieg";
			this.trackBar_Anstieg.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Anstieg.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.trackBar_Anstieg.Size = new System.Drawing.Size(42, 120);
			this.trackBar_Anstieg.TabIndex = 20;
			this.trackBar_Anstieg.TickFrequency = 10;
			this.trackBar_Anstieg.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Anstieg.Value = 50;
			this.trackBar_Anstieg.ValueChanged += new System.EventHandler(this.trackBar_Anstieg_ValueChanged);
			// 
			// label_Dämpfung
			// 
			this.label_Dämpfung.AutoSize = true;
			this.label_Dämpfung.Location = new System.Drawing.Point(8, 198);
			this.label_Dämpfung.Name = "label_Dämpfung";
			this.label_Dämpfung.Size = new System.Drawing.Size(56, 16);
			this.label_Dämpfung.TabIndex = 0;
			this.label_Dämpfung.Text = "Dämpfung";
			// 
			// trackBar_Dämpfung
			// 
			this.trackBar_Dämpfung.LargeChange = 1;
			this.trackBar_Dämpfung.Location = new System.Drawing.Point(24, 64);
			this.trackBar_Dämpfung.Maximum = 40;
			this.trackBar_Dämpfung.Name = "trackBar_Dämpfung";
			this.trackBar_Dämpfung.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Dämpfung.Size = new System.Drawing.Size(42, 120);
			this.trackBar_Dämpfung.TabIndex = 17;
			this.trackBar_Dämpfung.TickFrequency = 10;
			this.trackBar_Dämpfung.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Dämpfung.Value = 20;
			this.trackBar_Dämpfung.ValueChanged += new System.EventHandler(this.trackBar_Dämpfung_ValueChanged);
			// 
			// checkBox_einfrieren
			// 
			this.checkBox_einfrieren.Location = new System.Drawing.Point(16, 8);
			this.checkBox_einfrieren.Name = "checkBox_einfrieren";
			this.checkBox_einfrieren.Size = new System.Drawing.Size(72, 24);
			this.checkBox_einfrieren.TabIndex = 23;
			this.checkBox_einfrieren.Text = "einfrieren";
			this.checkBox_einfrieren.CheckedChanged += new System.EventHandler(this.checkBox_einfrieren_CheckedChanged);
			// 
			// checkBox_Rauschen
			// 
			this.checkBox_Rauschen.Location = new System.Drawing.Point(96, 216);
			this.checkBox_Rauschen.Name = "checkBox_Rauschen";
			this.checkBox_Rauschen.Size = new System.Drawing.Size(96, 24);
			this.checkBox_Rauschen.TabIndex = 22;
			this.checkBox_Rauschen.Text = "nur Rauschen";
			this.checkBox_Rauschen.CheckedChanged += new System.EventHandler(this.checkBox_Rauschen_CheckedChanged);
			// 
			// checkBox_Denoiser_Ein
			// 
			this.checkBox_Denoiser_Ein.Location = new System.Drawing.Point(160, 8);
			this.checkBox_Denoiser_Ein.Name = "checkBox_Denoiser_Ein";
			this.checkBox_Denoiser_Ein.Size = new System.Drawing.Size(40, 24);
			this.checkBox_Denoiser_Ein.TabIndex = 25;
			this.checkBox_Denoiser_Ein.Text = "Ein";
			this.checkBox_Denoiser_Ein.CheckedChanged += new System.EventHandler(this.checkBox_Denoiser_Ein_CheckedChanged);
			// 
			// checkBox_Deklicker_Ein
			// 
			this.checkBox_Deklicker_Ein.Location = new System.Drawing.Point(160, 8);
			this.checkBox_Deklicker_Ein.Name = "checkBox_Deklicker_Ein";
			this.checkBox_Deklicker_Ein.Size = new System.Drawing.Size(40, 24);
			this.checkBox_Deklicker_Ein.TabIndex = 15;
			this.checkBox_Deklicker_Ein.Text = "Ein";
			this.checkBox_Deklicker_Ein.CheckedChanged += new System.EventHandler(this.checkBox_Deklicker_Ein_CheckedChanged);
			// 
			// label_Empfindlichkeit
			// 
			this.label_Empfindlichkeit.AutoSize = true;
			this.label_Empfindlichkeit.Location = new System.Drawing.Point(14, 15);
			this.label_Empfindlichkeit.Name = "label_Empfindlichkeit";
			this.label_Empfindlichkeit.Size = new System.Drawing.Size(81, 16);
			this.label_Empfindlichkeit.TabIndex = 0;
			this.label_Empfindlichkeit.Text = "Empfindlichkeit";
			// 
			// groupBox_Breite
			// 
			this.groupBox_Breite.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.radioButton_7,
																						  this.radioButton_5,
																						  this.radioButton_4,
																						  this.radioButton_3,
																						  this.radioButton_2,
																						  this.radioButton_1,
																						  this.radioButton_6});
			this.groupBox_Breite.Location = new System.Drawing.Point(80, 35);
			this.groupBox_Breite.Name = "groupBox_Breite";
			this.groupBox_Breite.Size = new System.Drawing.Size(112, 176);
			this.groupBox_Breite.TabIndex = 7;
			this.groupBox_Breite.TabStop = false;
			this.groupBox_Breite.Text = "Breite";
			// 
			// radioButton_7
			// 
			this.radioButton_7.Location = new System.Drawing.Point(16, 146);
			this.radioButton_7.Name = "radioButton_7";
			this.radioButton_7.Size = new System.Drawing.Size(72, 24);
			this.radioButton_7.TabIndex = 0;
			this.radioButton_7.Text = "4.80 ms";
			this.radioButton_7.CheckedChanged += new System.EventHandler(this.radioButton_LängeKnacks_CheckedChanged);
			// 
			// radioButton_5
			// 
			this.radioButton_5.Checked = true;
			this.radioButton_5.Location = new System.Drawing.Point(16, 108);
			this.radioButton_5.Name = "radioButton_5";
			this.radioButton_5.Size = new System.Drawing.Size(72, 16);
			this.radioButton_5.TabIndex = 0;
			this.radioButton_5.TabStop = true;
			this.radioButton_5.Text = "1.20 ms";
			this.radioButton_5.CheckedChanged += new System.EventHandler(this.radioButton_LängeKnacks_CheckedChanged);
			// 
			// radioButton_4
			// 
			this.radioButton_4.Location = new System.Drawing.Point(16, 88);
			this.radioButton_4.Name = "radioButton_4";
			this.radioButton_4.Size = new System.Drawing.Size(72, 16);
			this.radioButton_4.TabIndex = 0;
			this.radioButton_4.Text = "0.80 ms";
			this.radioButton_4.CheckedChanged += new System.EventHandler(this.radioButton_LängeKnacks_CheckedChanged);
			// 
			// radioButton_3
			// 
			this.radioButton_3.Location = new System.Drawing.Point(16, 66);
			this.radioButton_3.Name = "radioButton_3";
			this.radioButton_3.Size = new System.Drawing.Size(72, 16);
			this.radioButton_3.TabIndex = 0;
			this.radioButton_3.Text = "0.40 ms";
			this.radioButton_3.CheckedChanged += new System.EventHandler(this.radioButton_LängeKnacks_CheckedChanged);
			// 
			// radioButton_2
			// 
			this.radioButton_2.Location = new System.Drawing.Point(16, 44);
			this.radioButton_2.Name = "radioButton_2";
			this.radioButton_2.Size = new System.Drawing.Size(72, 16);
			this.radioButton_2.TabIndex = 0;
			this.radioButton_2.Text = "0.20 ms";
			this.radioButton_2.CheckedChanged += new System.EventHandler(this.radioButton_LängeKnacks_CheckedChanged);
			// 
			// radioButton_1
			// 
			this.radioButton_1.Location = new System.Drawing.Point(16, 23);
			this.radioButton_1.Name = "radioButton_1";
			this.radioButton_1.Size = new System.Drawing.Size(72, 16);
			this.radioButton_1.TabIndex = 0;
			this.radioButton_1.Text = "0.10 ms";
			this.radioButton_1.CheckedChanged += new System.EventHandler(this.radioButton_LängeKnacks_CheckedChanged);
			// 
			// radioButton_6
			// 
			this.radioButton_6.Location = new System.Drawing.Point(16, 128);
			this.radioButton_6.Name = "radioButton_6";
			this.radioButton_6.Size = new System.Drawing.Size(72, 16);
			this.radioButton_6.TabIndex = 0;
			this.radioButton_6.Text = "2.40 ms";
			this.radioButton_6.CheckedChanged += new System.EventHandler(this.radioButton_LängeKnacks_CheckedChanged);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 317);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.statusBarPanel_Abtastrate,
																						 this.statusBarPanel_Auflösung,
																						 this.statusBarPanel_MS,
																						 this.statusBarPanel_File,
																						 this.statusBarPanel_Status});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(762, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 27;
			// 
			// statusBarPanel_Abtastrate
			// 
			this.statusBarPanel_Abtastrate.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel_Abtastrate.MinWidth = 80;
			this.statusBarPanel_Abtastrate.ToolTipText = "Abtastrate in Hz";
			this.statusBarPanel_Abtastrate.Width = 80;
			// 
			// statusBarPanel_Auflösung
			// 
			this.statusBarPanel_Auflösung.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel_Auflösung.MinWidth = 50;
			this.statusBarPanel_Auflösung.ToolTipText = "Auflösung in Bit pro Sample";
			this.statusBarPanel_Auflösung.Width = 50;
			// 
			// statusBarPanel_MS
			// 
			this.statusBarPanel_MS.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel_MS.MinWidth = 60;
			this.statusBarPanel_MS.ToolTipText = "Mono / Stereo";
			this.statusBarPanel_MS.Width = 60;
			// 
			// statusBarPanel_File
			// 
			this.statusBarPanel_File.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel_File.MinWidth = 248;
			this.statusBarPanel_File.Width = 248;
			// 
			// statusBarPanel_Status
			// 
			this.statusBarPanel_Status.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel_Status.MinWidth = 95;
			this.statusBarPanel_Status.Width = 95;
			// 
			// button_Ausführen
			// 
			this.button_Ausführen.Enabled = false;
			this.button_Ausführen.Location = new System.Drawing.Point(8, 272);
			this.button_Ausführen.Name = "button_Ausführen";
			this.button_Ausführen.Size = new System.Drawing.Size(88, 24);
			this.button_Ausführen.TabIndex = 36;
			this.button_Ausführen.Text = "Ausführen";
			this.button_Ausführen.Click += new System.EventHandler(this.button_Ausführen_Click);
			// 
			// checkBox_Mono
			// 
			this.checkBox_Mono.Enabled = false;
			this.checkBox_Mono.Location = new System.Drawing.Point(544, 4);
			this.checkBox_Mono.Name = "checkBox_Mono";
			this.checkBox_Mono.Size = new System.Drawing.Size(56, 16);
			this.checkBox_Mono.TabIndex = 2;
			this.checkBox_Mono.Text = "Mono";
			this.checkBox_Mono.CheckedChanged += new System.EventHandler(this.checkBox_Mono_CheckedChanged);
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(536, 321);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(224, 16);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 0;
			// 
			// saveFileDialog_Wave
			// 
			this.saveFileDialog_Wave.Filter = "Wave-Dateien|*.wav";
			this.saveFileDialog_Wave.InitialDirectory = "K:\\";
			this.saveFileDialog_Wave.Title = "Wave Datei speichern unter ...";
			// 
			// trackBar_Abfall
			// 
			this.trackBar_Abfall.LargeChange = 1;
			this.trackBar_Abfall.Location = new System.Drawing.Point(176, 64);
			this.trackBar_Abfall.Maximum = 100;
			this.trackBar_Abfall.Minimum = 10;
			this.trackBar_Abfall.Name = "trackBar_Abfall";
			this.trackBar_Abfall.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Abfall.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.trackBar_Abfall.Size = new System.Drawing.Size(42, 120);
			this.trackBar_Abfall.TabIndex = 21;
			this.trackBar_Abfall.TickFrequency = 10;
			this.trackBar_Abfall.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Abfall.Value = 10;
			this.trackBar_Abfall.ValueChanged += new System.EventHandler(this.trackBar_Abfall_ValueChanged);
			// 
			// label_Abfall
			// 
			this.label_Abfall.AutoSize = true;
			this.label_Abfall.Location = new System.Drawing.Point(170, 198);
			this.label_Abfall.Name = "label_Abfall";
			this.label_Abfall.Size = new System.Drawing.Size(33, 16);
			this.label_Abfall.TabIndex = 0;
			this.label_Abfall.Text = "Abfall";
			// 
			// tabControl_Einstellung
			// 
			this.tabControl_Einstellung.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.tabPage_DeClicker,
																								 this.tabPage_DeNoiser,
																								 this.tabPage_Einstellungen});
			this.tabControl_Einstellung.Location = new System.Drawing.Point(536, 45);
			this.tabControl_Einstellung.Name = "tabControl_Einstellung";
			this.tabControl_Einstellung.SelectedIndex = 0;
			this.tabControl_Einstellung.ShowToolTips = true;
			this.tabControl_Einstellung.Size = new System.Drawing.Size(224, 272);
			this.tabControl_Einstellung.TabIndex = 26;
			this.tabControl_Einstellung.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPage_DeClicker
			// 
			this.tabPage_DeClicker.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.textBox_Empfindlichkeit,
																							this.trackBar_Deklicker_Empfindlichkeit,
																							this.checkBox_Deklicker_Ein,
																							this.groupBox_Breite,
																							this.label_Empfindlichkeit,
																							this.checkBox_Klicks});
			this.tabPage_DeClicker.Location = new System.Drawing.Point(4, 22);
			this.tabPage_DeClicker.Name = "tabPage_DeClicker";
			this.tabPage_DeClicker.Size = new System.Drawing.Size(216, 246);
			this.tabPage_DeClicker.TabIndex = 0;
			this.tabPage_DeClicker.Text = "DeClicker";
			this.tabPage_DeClicker.ToolTipText = "Beseitigt Klick- und Knackgeräusche aus einer Aufnahme.";
			// 
			// textBox_Empfindlichkeit
			// 
			this.textBox_Empfindlichkeit.BackColor = System.Drawing.Color.White;
			this.textBox_Empfindlichkeit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBox_Empfindlichkeit.Location = new System.Drawing.Point(16, 40);
			this.textBox_Empfindlichkeit.Name = "textBox_Empfindlichkeit";
			this.textBox_Empfindlichkeit.Size = new System.Drawing.Size(37, 16);
			this.textBox_Empfindlichkeit.TabIndex = 16;
			this.textBox_Empfindlichkeit.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// trackBar_Deklicker_Empfindlichkeit
			// 
			this.trackBar_Deklicker_Empfindlichkeit.LargeChange = 1;
			this.trackBar_Deklicker_Empfindlichkeit.Location = new System.Drawing.Point(24, 64);
			this.trackBar_Deklicker_Empfindlichkeit.Maximum = 400;
			this.trackBar_Deklicker_Empfindlichkeit.Name = "trackBar_Deklicker_Empfindlichkeit";
			this.trackBar_Deklicker_Empfindlichkeit.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Deklicker_Empfindlichkeit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.trackBar_Deklicker_Empfindlichkeit.Size = new System.Drawing.Size(42, 152);
			this.trackBar_Deklicker_Empfindlichkeit.TabIndex = 6;
			this.trackBar_Deklicker_Empfindlichkeit.TickFrequency = 10;
			this.trackBar_Deklicker_Empfindlichkeit.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Deklicker_Empfindlichkeit.Value = 170;
			this.trackBar_Deklicker_Empfindlichkeit.ValueChanged += new System.EventHandler(this.trackBar_Deklicker_Empfindlichkeit_ValueChanged);
			// 
			// checkBox_Klicks
			// 
			this.checkBox_Klicks.Location = new System.Drawing.Point(96, 216);
			this.checkBox_Klicks.Name = "checkBox_Klicks";
			this.checkBox_Klicks.Size = new System.Drawing.Size(72, 24);
			this.checkBox_Klicks.TabIndex = 14;
			this.checkBox_Klicks.Text = "nur Klicks";
			this.checkBox_Klicks.CheckedChanged += new System.EventHandler(this.checkBox_Klicks_CheckedChanged);
			// 
			// tabPage_DeNoiser
			// 
			this.tabPage_DeNoiser.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.textBox_Abfall,
																						   this.textBox_Anstieg,
																						   this.textBox_Steilheit,
																						   this.textBox_Schwelle,
																						   this.textBox_Dämpfung,
																						   this.label1_Steilheit,
																						   this.label_Schwelle,
																						   this.label_Dämpfung,
																						   this.label_Anstieg,
																						   this.label_Abfall,
																						   this.trackBar_Abfall,
																						   this.trackBar_Anstieg,
																						   this.checkBox_Denoiser_Ein,
																						   this.checkBox_einfrieren,
																						   this.trackBar_Dämpfung,
																						   this.checkBox_Rauschen,
																						   this.trackBar_Steilheit,
																						   this.trackBar_Schwelle,
																						   this.checkBox_78,
																						   this.checkBox_EQ_Ein});
			this.tabPage_DeNoiser.Location = new System.Drawing.Point(4, 22);
			this.tabPage_DeNoiser.Name = "tabPage_DeNoiser";
			this.tabPage_DeNoiser.Size = new System.Drawing.Size(216, 246);
			this.tabPage_DeNoiser.TabIndex = 1;
			this.tabPage_DeNoiser.Text = "DeNoiser";
			this.tabPage_DeNoiser.ToolTipText = "Beseitigt Rauschen aus einer Aufnahme.";
			// 
			// textBox_Abfall
			// 
			this.textBox_Abfall.BackColor = System.Drawing.Color.White;
			this.textBox_Abfall.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBox_Abfall.Location = new System.Drawing.Point(172, 43);
			this.textBox_Abfall.Name = "textBox_Abfall";
			this.textBox_Abfall.Size = new System.Drawing.Size(32, 16);
			this.textBox_Abfall.TabIndex = 30;
			this.textBox_Abfall.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBox_Anstieg
			// 
			this.textBox_Anstieg.BackColor = System.Drawing.Color.White;
			this.textBox_Anstieg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBox_Anstieg.Location = new System.Drawing.Point(139, 43);
			this.textBox_Anstieg.Name = "textBox_Anstieg";
			this.textBox_Anstieg.Size = new System.Drawing.Size(32, 16);
			this.textBox_Anstieg.TabIndex = 29;
			this.textBox_Anstieg.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBox_Steilheit
			// 
			this.textBox_Steilheit.BackColor = System.Drawing.Color.White;
			this.textBox_Steilheit.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBox_Steilheit.Location = new System.Drawing.Point(106, 43);
			this.textBox_Steilheit.Name = "textBox_Steilheit";
			this.textBox_Steilheit.Size = new System.Drawing.Size(32, 16);
			this.textBox_Steilheit.TabIndex = 28;
			this.textBox_Steilheit.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBox_Schwelle
			// 
			this.textBox_Schwelle.BackColor = System.Drawing.Color.White;
			this.textBox_Schwelle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBox_Schwelle.Location = new System.Drawing.Point(73, 43);
			this.textBox_Schwelle.Name = "textBox_Schwelle";
			this.textBox_Schwelle.Size = new System.Drawing.Size(32, 16);
			this.textBox_Schwelle.TabIndex = 27;
			this.textBox_Schwelle.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBox_Dämpfung
			// 
			this.textBox_Dämpfung.BackColor = System.Drawing.Color.White;
			this.textBox_Dämpfung.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBox_Dämpfung.Location = new System.Drawing.Point(16, 43);
			this.textBox_Dämpfung.Name = "textBox_Dämpfung";
			this.textBox_Dämpfung.Size = new System.Drawing.Size(37, 16);
			this.textBox_Dämpfung.TabIndex = 26;
			this.textBox_Dämpfung.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1_Steilheit
			// 
			this.label1_Steilheit.AutoSize = true;
			this.label1_Steilheit.Location = new System.Drawing.Point(104, 198);
			this.label1_Steilheit.Name = "label1_Steilheit";
			this.label1_Steilheit.Size = new System.Drawing.Size(45, 16);
			this.label1_Steilheit.TabIndex = 0;
			this.label1_Steilheit.Text = "Steilheit";
			// 
			// trackBar_Steilheit
			// 
			this.trackBar_Steilheit.LargeChange = 1;
			this.trackBar_Steilheit.Location = new System.Drawing.Point(112, 64);
			this.trackBar_Steilheit.Maximum = 100;
			this.trackBar_Steilheit.Minimum = 10;
			this.trackBar_Steilheit.Name = "trackBar_Steilheit";
			this.trackBar_Steilheit.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBar_Steilheit.Size = new System.Drawing.Size(42, 120);
			this.trackBar_Steilheit.TabIndex = 19;
			this.trackBar_Steilheit.TickFrequency = 10;
			this.trackBar_Steilheit.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Steilheit.Value = 40;
			this.trackBar_Steilheit.ValueChanged += new System.EventHandler(this.trackBar_Steilheit_ValueChanged);
			// 
			// checkBox_78
			// 
			this.checkBox_78.Location = new System.Drawing.Point(104, 8);
			this.checkBox_78.Name = "checkBox_78";
			this.checkBox_78.Size = new System.Drawing.Size(40, 24);
			this.checkBox_78.TabIndex = 24;
			this.checkBox_78.Text = "78";
			this.checkBox_78.CheckedChanged += new System.EventHandler(this.checkBox_78_CheckedChanged);
			// 
			// checkBox_EQ_Ein
			// 
			this.checkBox_EQ_Ein.Location = new System.Drawing.Point(16, 216);
			this.checkBox_EQ_Ein.Name = "checkBox_EQ_Ein";
			this.checkBox_EQ_Ein.Size = new System.Drawing.Size(64, 24);
			this.checkBox_EQ_Ein.TabIndex = 39;
			this.checkBox_EQ_Ein.Text = "EQ Ein";
			this.checkBox_EQ_Ein.CheckedChanged += new System.EventHandler(this.checkBox_EQ_CheckedChanged);
			// 
			// tabPage_Einstellungen
			// 
			this.tabPage_Einstellungen.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this.button_einstellung_löschen,
																								 this.button_einstellung_speichern,
																								 this.textBox_Einstellung,
																								 this.listBox_Einstellung,
																								 this.button_Anwenden,
																								 this.label_Einstellung});
			this.tabPage_Einstellungen.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Einstellungen.Name = "tabPage_Einstellungen";
			this.tabPage_Einstellungen.Size = new System.Drawing.Size(216, 246);
			this.tabPage_Einstellungen.TabIndex = 2;
			this.tabPage_Einstellungen.Text = "Einstellungen";
			this.tabPage_Einstellungen.ToolTipText = "Alle Einstellungen können unter einem Namen gespeichert werden.";
			// 
			// button_einstellung_löschen
			// 
			this.button_einstellung_löschen.Location = new System.Drawing.Point(75, 216);
			this.button_einstellung_löschen.Name = "button_einstellung_löschen";
			this.button_einstellung_löschen.Size = new System.Drawing.Size(64, 24);
			this.button_einstellung_löschen.TabIndex = 30;
			this.button_einstellung_löschen.Text = "löschen";
			this.button_einstellung_löschen.Click += new System.EventHandler(this.button_einstellung_löschen_Click);
			// 
			// button_einstellung_speichern
			// 
			this.button_einstellung_speichern.Location = new System.Drawing.Point(11, 216);
			this.button_einstellung_speichern.Name = "button_einstellung_speichern";
			this.button_einstellung_speichern.Size = new System.Drawing.Size(64, 24);
			this.button_einstellung_speichern.TabIndex = 29;
			this.button_einstellung_speichern.Text = "speichern";
			this.button_einstellung_speichern.Click += new System.EventHandler(this.button_einstellung_speichern_Click);
			// 
			// textBox_Einstellung
			// 
			this.textBox_Einstellung.Location = new System.Drawing.Point(8, 184);
			this.textBox_Einstellung.Name = "textBox_Einstellung";
			this.textBox_Einstellung.Size = new System.Drawing.Size(200, 20);
			this.textBox_Einstellung.TabIndex = 27;
			this.textBox_Einstellung.Text = "";
			// 
			// listBox_Einstellung
			// 
			this.listBox_Einstellung.Location = new System.Drawing.Point(8, 35);
			this.listBox_Einstellung.Name = "listBox_Einstellung";
			this.listBox_Einstellung.Size = new System.Drawing.Size(200, 147);
			this.listBox_Einstellung.Sorted = true;
			this.listBox_Einstellung.TabIndex = 28;
			this.listBox_Einstellung.DoubleClick += new System.EventHandler(this.listBox_Einstellung_DoubleClick);
			this.listBox_Einstellung.SelectedValueChanged += new System.EventHandler(this.listBox_Einstellung_SelectedValueChanged);
			this.listBox_Einstellung.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBox_Einstellung_MouseUp);
			// 
			// button_Anwenden
			// 
			this.button_Anwenden.Location = new System.Drawing.Point(139, 216);
			this.button_Anwenden.Name = "button_Anwenden";
			this.button_Anwenden.Size = new System.Drawing.Size(64, 24);
			this.button_Anwenden.TabIndex = 31;
			this.button_Anwenden.Text = "anwenden";
			this.button_Anwenden.Click += new System.EventHandler(this.button_Anwenden_Click);
			// 
			// label_Einstellung
			// 
			this.label_Einstellung.Location = new System.Drawing.Point(8, 3);
			this.label_Einstellung.Name = "label_Einstellung";
			this.label_Einstellung.Size = new System.Drawing.Size(184, 30);
			this.label_Einstellung.TabIndex = 0;
			this.label_Einstellung.Text = "In Anwendung: kein";
			// 
			// contextMenu_Einstellungen
			// 
			this.contextMenu_Einstellungen.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																									  this.menuItem_anwenden,
																									  this.menuItem_löschen});
			// 
			// menuItem_anwenden
			// 
			this.menuItem_anwenden.Index = 0;
			this.menuItem_anwenden.Text = "anwenden";
			this.menuItem_anwenden.Click += new System.EventHandler(this.menuItem_anwenden_Click);
			// 
			// menuItem_löschen
			// 
			this.menuItem_löschen.Index = 1;
			this.menuItem_löschen.Text = "löschen";
			this.menuItem_löschen.Click += new System.EventHandler(this.menuItem_löschen_Click);
			// 
			// trackBar_Vorschau
			// 
			this.trackBar_Vorschau.Enabled = false;
			this.trackBar_Vorschau.LargeChange = 1;
			this.trackBar_Vorschau.Location = new System.Drawing.Point(99, 272);
			this.trackBar_Vorschau.Maximum = 100;
			this.trackBar_Vorschau.Minimum = 1;
			this.trackBar_Vorschau.Name = "trackBar_Vorschau";
			this.trackBar_Vorschau.Size = new System.Drawing.Size(333, 42);
			this.trackBar_Vorschau.TabIndex = 33;
			this.trackBar_Vorschau.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar_Vorschau.Value = 1;
			this.trackBar_Vorschau.Scroll += new System.EventHandler(this.trackBar_Vorschau_Scroll);
			// 
			// checkBox_R
			// 
			this.checkBox_R.Enabled = false;
			this.checkBox_R.Location = new System.Drawing.Point(608, 4);
			this.checkBox_R.Name = "checkBox_R";
			this.checkBox_R.Size = new System.Drawing.Size(32, 16);
			this.checkBox_R.TabIndex = 3;
			this.checkBox_R.Text = "R";
			this.checkBox_R.CheckedChanged += new System.EventHandler(this.checkBox_R_CheckedChanged);
			// 
			// checkBox_L
			// 
			this.checkBox_L.Enabled = false;
			this.checkBox_L.Location = new System.Drawing.Point(608, 20);
			this.checkBox_L.Name = "checkBox_L";
			this.checkBox_L.Size = new System.Drawing.Size(32, 16);
			this.checkBox_L.TabIndex = 4;
			this.checkBox_L.Text = "L";
			this.checkBox_L.CheckedChanged += new System.EventHandler(this.checkBox_L_CheckedChanged);
			// 
			// checkBox_Rauschprobe
			// 
			this.checkBox_Rauschprobe.Location = new System.Drawing.Point(440, 296);
			this.checkBox_Rauschprobe.Name = "checkBox_Rauschprobe";
			this.checkBox_Rauschprobe.Size = new System.Drawing.Size(96, 24);
			this.checkBox_Rauschprobe.TabIndex = 32;
			this.checkBox_Rauschprobe.Text = "Rauschprobe";
			this.checkBox_Rauschprobe.CheckedChanged += new System.EventHandler(this.checkBox_Rauschprobe_CheckedChanged);
			// 
			// Spektrograph
			// 
			this.Spektrograph.AmplitudeLinLog = false;
			this.Spektrograph.BackColor = System.Drawing.Color.MidnightBlue;
			this.Spektrograph.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Spektrograph.BackgroundImage")));
			this.Spektrograph.Eckfrequenzen = new int[] {
															10,
															22050,
															22050};
			this.Spektrograph.Farbe_1 = System.Drawing.Color.Lime;
			this.Spektrograph.Farbe_1_gefrohren = System.Drawing.Color.White;
			this.Spektrograph.Farbe_2 = System.Drawing.Color.Magenta;
			this.Spektrograph.Farbe_2_gefrohren = System.Drawing.Color.White;
			this.Spektrograph.Farbe_Frequenzlineal = System.Drawing.Color.Indigo;
			this.Spektrograph.Farbe_Nullinie = System.Drawing.Color.DarkViolet;
			this.Spektrograph.Farbe_Scale = System.Drawing.Color.Gray;
			this.Spektrograph.Farbe_Zahlen = System.Drawing.Color.DarkKhaki;
			this.Spektrograph.FrequenzLinLog = false;
			this.Spektrograph.Location = new System.Drawing.Point(4, 8);
			this.Spektrograph.Name = "Spektrograph";
			this.Spektrograph.Size = new System.Drawing.Size(512, 225);
			this.Spektrograph.TabIndex = 39;
			// 
			// label_Germany
			// 
			this.label_Germany.AutoSize = true;
			this.label_Germany.ForeColor = System.Drawing.Color.White;
			this.label_Germany.Location = new System.Drawing.Point(8, 299);
			this.label_Germany.Name = "label_Germany";
			this.label_Germany.Size = new System.Drawing.Size(94, 16);
			this.label_Germany.TabIndex = 38;
			this.label_Germany.Text = "Made in Germany";
			// 
			// tabControl_Display
			// 
			this.tabControl_Display.Controls.AddRange(new System.Windows.Forms.Control[] {
																							 this.tabPage_Schwelle,
																							 this.tabPage_EQ,
																							 this.tabPage_Pegel});
			this.tabControl_Display.Location = new System.Drawing.Point(3, 2);
			this.tabControl_Display.Name = "tabControl_Display";
			this.tabControl_Display.SelectedIndex = 0;
			this.tabControl_Display.ShowToolTips = true;
			this.tabControl_Display.Size = new System.Drawing.Size(528, 264);
			this.tabControl_Display.TabIndex = 38;
			// 
			// tabPage_Schwelle
			// 
			this.tabPage_Schwelle.Controls.AddRange(new System.Windows.Forms.Control[] {
																						   this.Spektrograph});
			this.tabPage_Schwelle.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Schwelle.Name = "tabPage_Schwelle";
			this.tabPage_Schwelle.Size = new System.Drawing.Size(520, 238);
			this.tabPage_Schwelle.TabIndex = 0;
			this.tabPage_Schwelle.Text = "Spektrograph";
			this.tabPage_Schwelle.ToolTipText = "Zeigt das Spektrum der Musik und die DeNoiserschwelle an";
			// 
			// tabPage_EQ
			// 
			this.tabPage_EQ.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.equalizer});
			this.tabPage_EQ.Location = new System.Drawing.Point(4, 22);
			this.tabPage_EQ.Name = "tabPage_EQ";
			this.tabPage_EQ.Size = new System.Drawing.Size(520, 238);
			this.tabPage_EQ.TabIndex = 1;
			this.tabPage_EQ.Text = "Equalizer";
			this.tabPage_EQ.ToolTipText = "Dient der Einstellung des Frequenzganges der Musik";
			// 
			// equalizer
			// 
			this.equalizer.BackColor = System.Drawing.Color.MidnightBlue;
			this.equalizer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("equalizer.BackgroundImage")));
			this.equalizer.Eckfrequenzen = new int[] {
														 10,
														 22050};
			this.equalizer.Farbe_Frequenzlineal = System.Drawing.Color.Indigo;
			this.equalizer.Farbe_Nullinie = System.Drawing.Color.DarkViolet;
			this.equalizer.Farbe_Scale = System.Drawing.Color.Gray;
			this.equalizer.Farbe_Zahlen = System.Drawing.Color.DarkKhaki;
			this.equalizer.FarbeAnfasser = System.Drawing.Color.Gold;
			this.equalizer.FarbeKurve = System.Drawing.Color.Gold;
			this.equalizer.Location = new System.Drawing.Point(4, 8);
			this.equalizer.Name = "equalizer";
			this.equalizer.Size = new System.Drawing.Size(512, 225);
			this.equalizer.TabIndex = 41;
			this.equalizer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.equalizer_MouseUp);
			this.equalizer.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.equalizer_MouseWheel);
			// 
			// tabPage_Pegel
			// 
			this.tabPage_Pegel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.textBox_Pegel,
																						this.trackBar_Pegel,
																						this.checkBox_PegelLinLog,
																						this.levelMeter,
																						this.checkBox_Normalisieren});
			this.tabPage_Pegel.Location = new System.Drawing.Point(4, 22);
			this.tabPage_Pegel.Name = "tabPage_Pegel";
			this.tabPage_Pegel.Size = new System.Drawing.Size(520, 238);
			this.tabPage_Pegel.TabIndex = 2;
			this.tabPage_Pegel.Text = "Pegel";
			this.tabPage_Pegel.ToolTipText = "Kontrolle und Einstellung des Ausgangspegels";
			// 
			// textBox_Pegel
			// 
			this.textBox_Pegel.BackColor = System.Drawing.Color.White;
			this.textBox_Pegel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.textBox_Pegel.Location = new System.Drawing.Point(448, 112);
			this.textBox_Pegel.Name = "textBox_Pegel";
			this.textBox_Pegel.Size = new System.Drawing.Size(56, 16);
			this.textBox_Pegel.TabIndex = 43;
			this.textBox_Pegel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// trackBar_Pegel
			// 
			this.trackBar_Pegel.Location = new System.Drawing.Point(8, 144);
			this.trackBar_Pegel.Maximum = 40;
			this.trackBar_Pegel.Minimum = -80;
			this.trackBar_Pegel.Name = "trackBar_Pegel";
			this.trackBar_Pegel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.trackBar_Pegel.Size = new System.Drawing.Size(504, 42);
			this.trackBar_Pegel.TabIndex = 42;
			this.trackBar_Pegel.TickStyle = System.Windows.Forms.TickStyle.BottomRight;
			this.trackBar_Pegel.ValueChanged += new System.EventHandler(this.trackBar_Pegel_ValueChanged);
			// 
			// checkBox_PegelLinLog
			// 
			this.checkBox_PegelLinLog.Location = new System.Drawing.Point(8, 104);
			this.checkBox_PegelLinLog.Name = "checkBox_PegelLinLog";
			this.checkBox_PegelLinLog.Size = new System.Drawing.Size(160, 24);
			this.checkBox_PegelLinLog.TabIndex = 44;
			this.checkBox_PegelLinLog.Text = "Pegel linear / logarithmisch";
			this.checkBox_PegelLinLog.CheckedChanged += new System.EventHandler(this.checkBox_PegelLinLog_CheckedChanged);
			// 
			// levelMeter
			// 
			this.levelMeter.AmplitudeLinLog = false;
			this.levelMeter.BackColor = System.Drawing.Color.MidnightBlue;
			this.levelMeter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("levelMeter.BackgroundImage")));
			this.levelMeter.Color_Normal = System.Drawing.Color.Lime;
			this.levelMeter.Color_Peak_Abs = System.Drawing.Color.Magenta;
			this.levelMeter.Color_Peak_Rel = System.Drawing.Color.LimeGreen;
			this.levelMeter.Color_Übersteuert = System.Drawing.Color.Red;
			this.levelMeter.Farbe_Balken_Hintergrund = System.Drawing.Color.DarkSlateBlue;
			this.levelMeter.Farbe_Nullinie = System.Drawing.Color.Red;
			this.levelMeter.Farbe_Scale = System.Drawing.Color.Gray;
			this.levelMeter.Farbe_Zahlen = System.Drawing.Color.DarkKhaki;
			this.levelMeter.Location = new System.Drawing.Point(4, 8);
			this.levelMeter.Name = "levelMeter";
			this.levelMeter.SchleppZeigerTrägheit = 20;
			this.levelMeter.Size = new System.Drawing.Size(512, 80);
			this.levelMeter.TabIndex = 42;
			// 
			// checkBox_Normalisieren
			// 
			this.checkBox_Normalisieren.Location = new System.Drawing.Point(408, 200);
			this.checkBox_Normalisieren.Name = "checkBox_Normalisieren";
			this.checkBox_Normalisieren.Size = new System.Drawing.Size(96, 24);
			this.checkBox_Normalisieren.TabIndex = 45;
			this.checkBox_Normalisieren.Text = "Normalisieren";
			this.checkBox_Normalisieren.CheckedChanged += new System.EventHandler(this.checkBox_Normalisieren_CheckedChanged);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(762, 339);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tabControl_Display,
																		  this.label_Geräte,
																		  this.checkBox_L,
																		  this.checkBox_R,
																		  this.trackBar_Vorschau,
																		  this.tabControl_Einstellung,
																		  this.progressBar,
																		  this.checkBox_Mono,
																		  this.statusBar,
																		  this.button_Vorschau,
																		  this.button_Ausführen,
																		  this.ComboBox_Geräte,
																		  this.checkBox_Rauschprobe,
																		  this.label_Germany});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Rillenputz";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.Load += new System.EventHandler(this.Form1_Load);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Schwelle)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Anstieg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Dämpfung)).EndInit();
			this.groupBox_Breite.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Abtastrate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Auflösung)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_MS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_File)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Status)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Abfall)).EndInit();
			this.tabControl_Einstellung.ResumeLayout(false);
			this.tabPage_DeClicker.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Deklicker_Empfindlichkeit)).EndInit();
			this.tabPage_DeNoiser.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Steilheit)).EndInit();
			this.tabPage_Einstellungen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Vorschau)).EndInit();
			this.tabControl_Display.ResumeLayout(false);
			this.tabPage_Schwelle.ResumeLayout(false);
			this.tabPage_EQ.ResumeLayout(false);
			this.tabPage_Pegel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBar_Pegel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// Der Haupteinsprung des Programms.
		[STAThread]
		static void Main() 
		{ // Erstellt ein Objekt der Klasse rillenputz...."
			// Runs the message loop until the form closes; STAThread is needed for the WinForms
			// file dialogs.
			Application.Run( new Form1() ); 
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{		
			// Both files are looked up in the current working directory.
			PfadVorgaben = Path.Combine( Environment.CurrentDirectory, "Vorgaben.data" );
			PfadHilfe    = Path.Combine( Environment.CurrentDirectory, "Bedienungsanleitung.pdf" );
			// Every DirectSound output device is listed; setting index 0 fires
			// ComboBox_Geräte_SelectedIndexChanged, which creates Abspieler.
			DevicesCollection gesammlung = new DevicesCollection();			
			foreach( DeviceInformation info in gesammlung )
			{
				GeräteEigenschaften gerät = new GeräteEigenschaften( info );
				ComboBox_Geräte.Items.Add( gerät );
			}			
			if( ComboBox_Geräte.Items.Count > 0 )
			{
				ComboBox_Geräte.SelectedIndex = 0;
			}
			else
			{
				// With no device a message string is listed instead; selecting it makes the cast
				// in the selection handler fail, which shows the "not available" message.
				ComboBox_Geräte.Items.Add("Es ist kein Gerät verfügbar");	
				ComboBox_Geräte.SelectedIndex = 0;
			}
			menuItem_Datei_schließen.Enabled = false;
			// Labels show the designer defaults; Abfall and Pegel appear at a tenth and a half of
			// their slider values, e.g. Abfall 10 → "1.0", Pegel -80 → "-40.0 dB".
			this.textBox_Dämpfung.Text = this.trackBar_Dämpfung.Value + " dB";
			this.textBox_Empfindlichkeit.Text = this.trackBar_Deklicker_Empfindlichkeit.Value.ToString();
			this.textBox_Schwelle.Text    = this.trackBar_Schwelle.Value.ToString();
			this.textBox_Steilheit.Text   = this.trackBar_Steilheit.Value.ToString();
			this.textBox_Anstieg.Text     = this.trackBar_Anstieg.Value.ToString();
			this.textBox_Abfall.Text      = ((double)this.trackBar_Abfall.Value/10).ToString("#0.0");
			this.textBox_Pegel.Text = (((double)this.trackBar_Pegel.Value) / 2).ToString("#0.0") + " dB";
			// Until a file is opened the frequency axes end at 22050 Hz, half of a 44100 Hz rate.
			Spektrograph.Eckfrequenzen = new int[] { 10, 22050, 22050 };
			this.equalizer.Eckfrequenzen = new int[] { 10, 22050};

			ZustandAnwendung = new Einstellung();
			Zustände         = new ArrayList();

			// Loaded before ZustandAnwendung is filled; if loading fails, Zustände stays the empty
			// list created above.
			this.Einstellungen_DeSerialisieren();

			ZustandAnwendung.Mono                 = this.checkBox_Mono.Checked;
			ZustandAnwendung.RechtsAufMono        = this.checkBox_R.Checked;
			ZustandAnwendung.LinksAufMono         = this.checkBox_L.Checked;
			ZustandAnwendung.Deklicker_Ein        = this.checkBox_Deklicker_Ein.Checked;
			ZustandAnwendung.Klicks               = this.checkBox_Klicks.Checked;
			// 5 matches radioButton_5, the one checked in the designer; 32 is the Glätten value
			// used whenever Rauschprobe is off.
			ZustandAnwendung.Knacklänge           = 5;
			ZustandAnwendung.DeklickerEmpfindlichkeit        = this.trackBar_Deklicker_Empfindlichkeit.Value;
			ZustandAnwendung.Glätten              = 32;
			ZustandAnwendung.Denoiser_Ein         = this.checkBox_Denoiser_Ein.Checked;
			ZustandAnwendung.Einfrieren           = this.checkBox_einfrieren.Checked;
			ZustandAnwendung.Rauschen             = this.checkBox_Rauschen.Checked;
			ZustandAnwendung.Schellack            = this.checkBox_78.Checked;
			ZustandAnwendung.Rauschdämpfung       = this.trackBar_Dämpfung.Value;
			ZustandAnwendung.DenoiserSchwelleRegler = this.trackBar_Schwelle.Value;
			ZustandAnwendung.Steilheit            = this.trackBar_Steilheit.Value;
			ZustandAnwendung.Anstieg              = this.trackBar_Anstieg.Value;
			ZustandAnwendung.Abfall               = this.trackBar_Abfall.Value;
			// The equalizer gets one value per bin of the one-sided spectrum, LängeSampels/2 =
			// 2048.
			this.equalizer.LängeReglerdaten       = LängeSampels/2;
			ZustandAnwendung.EQ_Ein               = this.checkBox_EQ_Ein.Checked;
			ZustandAnwendung.EQ_GriffWerte        = this.equalizer.GriffWerte;
			ZustandAnwendung.Normalisieren        = this.checkBox_Normalisieren.Checked;
			// The slider counts half decibels: its range -80..40 gives -40 to +20 dB.
			ZustandAnwendung.Pegel                = ((double)this.trackBar_Pegel.Value)/2;
			// Follows the denoiser switch, as checkBox_Denoiser_Ein_CheckedChanged does later.
			this.checkBox_EQ_Ein.Enabled = this.checkBox_Denoiser_Ein.Checked;
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The settings list is written on every close, changed or not.
			this.Einstellungen_Serialisieren();
		}

		private void ComboBox_Geräte_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Throws for the text entry listed when no device exists, which leads to the
				// message below and leaves Abspieler unchanged.
				GeräteEigenschaften gerät = (GeräteEigenschaften)( ComboBox_Geräte.Items[ ComboBox_Geräte.SelectedIndex ] );
				if( Guid.Empty == gerät.info.DriverGuid )
				{ // Haupttyreiber der Karte
					Abspieler = new Device();
				}
				else
				{ // Ausgewählter Treiber der Karte
					Abspieler = new Device( gerät.info.DriverGuid );
				}
			}
			catch
			{
				Dialog.Meldungen.Meldung("Abspielgerät nicht verfügbar!", 0);
			}
			try
			{
				// Binds the device to this window at priority level; any failure, including
				// Abspieler still being null, is ignored here.
				Abspieler.SetCooperativeLevel(this, CooperativeLevel.Priority);
			}
			catch
			{
			}
		}

		private void menuItem_Datei_öffnen_Click(object sender, System.EventArgs e)
		{
			if( openFileDialog_Wave.ShowDialog() == System.Windows.Forms.DialogResult.OK )
			{
				try
				{	
					// Erst das Format prüfen; eine abgelehnte Datei ändert nichts an der geladenen.
					FileFormat.Wave.WavFileFormat FMT_neu = new FileFormat.Wave.WavFileFormat();
					FMT_neu.WAV_Format_lesen( openFileDialog_Wave.FileName );
					// Accepts 1 or 2 channels, 16 bits and at least 32000 samples per second;
					// anything else returns with the previous file still loaded.
					if( ( ( FMT_neu.Channels != 1 ) && ( FMT_neu.Channels != 2 ) ) || ( FMT_neu.BitsPerSample != 16 ) || ( FMT_neu.SamplesPerSecond < 32000 ) )
					{
						Dialog.Meldungen.Meldung("Es können nur Dateien mit einer Samplerate zwischen 32 kHz und 48 kHz und einer Auglösung von 16 Bit mono oder stereo verarbeitet werden!", 0);
						return;
					}		
					FMT = FMT_neu;
					FileNameQuelle = openFileDialog_Wave.FileName;
					Wave_Beginn         = FMT.WaveBeginn;
					Wave_Position       = Wave_Beginn;
					if( Datei != null )
					{
						Datei.Close();
						Datei = null;
					}
					// 64 KB read buffer; the stream stays open until the next open or close, and
					// FileShare.Read lets other readers open the file meanwhile.
					Datei               = new FileStream( FileNameQuelle, FileMode.Open, FileAccess.Read, FileShare.Read, ( 64 * 1024 ), false );
					Datei.Seek( Wave_Beginn, SeekOrigin.Begin );				
					WaveFormat WavFormat = new WaveFormat();
					// The DirectSound format is copied from the file's header, so preview plays at
					// the file's own rate and layout.
					WavFormat.Channels             = (short)FMT.Channels;
					WavFormat.BlockAlign           = (short)FMT.BlockAlign;
					WavFormat.SamplesPerSecond     = FMT.SamplesPerSecond;
					WavFormat.AverageBytesPerSecond= FMT.BytesPerSecond;
					WavFormat.BitsPerSample        = (short)FMT.BitsPerSample;
					// The rate is stored in the settings so that snapshots can later be matched to
					// files of the same rate.
					ZustandAnwendung.Abtastrate = FMT.SamplesPerSecond;
					Wave_Länge     = FMT.WaveLength;
					Channels       = FMT.Channels;
					BlockAlign     = FMT.BlockAlign;
					SamplesPerSecond = FMT.SamplesPerSecond;
					BitsPerSample    = FMT.BitsPerSample;
					// Two blocks of frames: at 16-bit stereo, 4096 × 4 × 2 = 32768 bytes.
					V_PufferBytes  = LängeSampels * BlockAlign * 2; 
					BufferDescription BufDiscription = new BufferDescription( WavFormat );
					// GlobalFocus keeps preview audible while another window has focus;
					// CanGetCurrentPosition is needed because the timer polls PlayPosition and
					// WritePosition.
					BufDiscription.GlobalFocus       = true;
					BufDiscription.BufferBytes       = V_PufferBytes;
					BufDiscription.ControlPan        = false;
					BufDiscription.ControlVolume     = false;
					BufDiscription.CanGetCurrentPosition = true;
					// The old buffer has the previous file's format and is released before a new
					// one is made.
					if( VorschauPuffer != null )
					{
						VorschauPuffer.Dispose();
						VorschauPuffer = null;
					}
					VorschauPuffer      = new SecondaryBuffer( BufDiscription, Abspieler );
					// Timer period is one eighth of the buffer's play time: 32768 / (44100 × 4) s
					// ≈ 185.8 ms, divided by 8 → 23 ms, so each half is checked several times
					// before it runs out.
					timer1.Interval     = (int)((double)V_PufferBytes/(VorschauPuffer.Format.SamplesPerSecond * BlockAlign) * 1000 /8);
					// Half the buffer, which is exactly one block of LängeSampels frames.
					Eingang             = new byte[ V_PufferBytes / 2 ];
					Sampels             = new double[ LängeSampels, 2 ];
					FFT_Komplex	        = new double[ LängeSampels, 2 ];				
					FFT_Rück            = new double[ LängeSampels, 2 ];				
					Hilfsarray_1        = new double[ LängeSampels, 2 ];				
					Hilfsarray_2        = new double[ LängeSampels, 2 ];
					Ausgang             = new double[ LängeSampels, 2 ];
					// Ausgang_V in bytes equals one buffer half: 4096 × 2 channels × 2 bytes =
					// 16384.
					Ausgang_V           = new short[ LängeSampels * Channels ];
					// Half-length array for the one-sided spectrum shown in the display.
					AnzeigeSpektrum          = new double[ LängeSampels/2, 2 ];
					// Frequency axes end at half the sample rate, e.g. 24000 Hz for a 48 kHz file.
					Spektrograph.Eckfrequenzen = new int[] { 10, SamplesPerSecond/2, SamplesPerSecond/2} ;
					this.equalizer.Eckfrequenzen = new int[] { 10, SamplesPerSecond/2 } ;
					levelMeter.Auflösung_Amplitude   = FMT.BitsPerSample;
					// Duration of one sample in milliseconds; doubling it before each label makes
					// radioButton_n show the length of 2^n samples, e.g. at 44100 Hz radioButton_1
					// shows 0.05 ms and radioButton_7 2.90 ms.
					Double dblZeitLänge = 1000.0/SamplesPerSecond;
					dblZeitLänge *= 2;
					this.radioButton_1.Text = dblZeitLänge.ToString("#0.00") + " ms";
					dblZeitLänge *= 2;
					this.radioButton_2.Text = dblZeitLänge.ToString("#0.00") + " ms";
					dblZeitLänge *= 2;
					this.radioButton_3.Text = dblZeitLänge.ToString("#0.00") + " ms";
					dblZeitLänge *= 2;
					this.radioButton_4.Text = dblZeitLänge.ToString("#0.00") + " ms";
					dblZeitLänge *= 2;
					this.radioButton_5.Text = dblZeitLänge.ToString("#0.00") + " ms";
					dblZeitLänge *= 2;
					this.radioButton_6.Text = dblZeitLänge.ToString("#0.00") + " ms";
					dblZeitLänge *= 2;
					this.radioButton_7.Text = dblZeitLänge.ToString("#0.00") + " ms";

					statusBarPanel_File.Text       = FileNameQuelle;
					statusBarPanel_Abtastrate.Text = SamplesPerSecond.ToString() + " Hz";
					statusBarPanel_Auflösung.Text  = BitsPerSample.ToString() + " Bit";
					statusBarPanel_Status.Text     = "";
					switch( Channels  )
					{
						case 1:
							statusBarPanel_MS.Text        = "Mono";
							break;
						case 2:
							statusBarPanel_MS.Text        = "Stereo";
							break;
					}
					// Display and filter objects are rebuilt for the new file;
					// RechenKlassenAbleiten also copies the current settings into them.
					Spektrograph.Delete();
					RechenKlassenAbleiten();
					menuItem_Datei_schließen.Enabled = true;
					menuItem_Datei_speichern.Enabled = true;
					button_Vorschau.Enabled    = true;
					button_Ausführen.Enabled   = true;
					// Progress is measured in bytes from Wave_Beginn, the preview slider in
					// frames.
					progressBar.Maximum        = Wave_Länge + Wave_Beginn;
					progressBar.Minimum        = Wave_Beginn;
					progressBar.Value          = Wave_Beginn;
					// Mono files get no channel controls; stereo files start with both channels
					// selected and mono mixing off.
					if( Channels == 1 )
					{
						checkBox_Mono.Enabled = false;
						checkBox_L.Enabled    = false;
						checkBox_R.Enabled    = false;
						checkBox_Mono.Checked = false;
						checkBox_L.Checked    = false;
						checkBox_R.Checked    = false;
					}
					else
					{
						checkBox_Mono.Enabled = true;
						checkBox_Mono.Checked = false;
						checkBox_L.Checked    = true;
						checkBox_R.Checked    = true;
					}
					// Every filter is switched off for a new file; the CheckedChanged handlers
					// pass this on to the fresh filter objects.
					checkBox_Rauschprobe.Checked    = false;
					checkBox_Deklicker_Ein.Checked  = false;
					checkBox_einfrieren.Checked     = false;
					checkBox_Denoiser_Ein.Checked   = false;
					checkBox_78.Checked             = false;
					checkBox_Normalisieren.Checked  = false;
					this.trackBar_Pegel.Value       = 0;
					// At 16-bit stereo, SmallChange = 16384 / 4 = 4096 frames, one block;
					// LargeChange moves a two-hundredth of the file.
					this.trackBar_Vorschau.SmallChange = Eingang.Length / BlockAlign;
					this.trackBar_Vorschau.LargeChange = Wave_Länge/200 / BlockAlign;
					this.trackBar_Vorschau.Maximum     = (Wave_Beginn+Wave_Länge)/BlockAlign;
					this.trackBar_Vorschau.Minimum     = Wave_Beginn/BlockAlign;
					this.trackBar_Vorschau.Value       = Wave_Beginn/BlockAlign;
					this.trackBar_Vorschau.Enabled     = true;
				}
				catch (Exception ex)
				{
					// Only preview is disabled on failure; the other controls keep their state.
					this.button_Vorschau.Enabled = false;
					Dialog.Meldungen.Meldung("Die Datei ist defekt oder hat ein falschees Format!   " + ex.Message, 0);
				}
			}
		}

		private void menuItem_Datei_schließen_Click(object sender, System.EventArgs e)
		{
			// Preview is stopped first so the timer no longer touches VorschauPuffer or Datei.
			if( VorschauPuffer != null && VorschauPuffer.Status.Playing )
			{
				Vorschau_Stop(true);
			}
			if( VorschauPuffer != null )
			{
				VorschauPuffer.Dispose();
				VorschauPuffer = null;
			}			

			Datei.Close();
			statusBarPanel_MS.Text         = "";
			statusBarPanel_Abtastrate.Text = "";
			statusBarPanel_Auflösung.Text  = "";
			statusBarPanel_File.Text       = "";
			statusBarPanel_Status.Text     = "" ;

			menuItem_Datei_öffnen.Enabled = true;
			menuItem_Datei_schließen.Enabled = false;
			menuItem_Datei_speichern.Enabled = false;
			button_Vorschau.Enabled    = false;
			button_Ausführen.Enabled   = false;	
			this.trackBar_Vorschau.Value = Wave_Beginn/BlockAlign;
			this.trackBar_Vorschau.Enabled     = false;
			progressBar.Value          = Wave_Beginn;
			checkBox_Rauschprobe.Checked    = false;
			checkBox_Deklicker_Ein.Checked  = false;
			checkBox_Denoiser_Ein.Checked   = false;
			checkBox_einfrieren.Checked     = false;
			// Unchecking Mono fires its handler, which checks R and L again, so these two are
			// cleared afterwards.
			checkBox_Mono.Enabled = false;
			checkBox_L.Enabled    = false;
			checkBox_R.Enabled    = false;
			checkBox_Mono.Checked = false;
			checkBox_L.Checked    = false;
			checkBox_R.Checked    = false;
			checkBox_Normalisieren.Checked  = false;
			this.trackBar_Pegel.Value       = 0;
			// Equalizer, spectrum and level display start empty for the next file.
			equalizer.Reset();
			this.Spektrograph.Delete();
			this.levelMeter.Reset();
		}

		private void menuItem_Beenden_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Drops the previous filter objects, builds new ones sized to LängeSampels and copies the
		/// current settings into them; it runs on every open so no filter state carries over from
		/// an earlier file.
		/// </summary>
		private void RechenKlassenAbleiten()
		{
			if( WaveTrans != null )
			{
				WaveTrans  = null;
			}
			if( declick != null )
			{
				declick    = null;
			}
			if( denoiser != null )
			{
				denoiser   = null;
			}
			if( Transform != null )
			{
				Transform  = null;
			}
			if( Analyse != null )
			{
				Analyse    = null;
			}
			if( LängeSampels != 0 )
			{
				Analyse    = new ArrayMath.ArrayAnalyse();
				WaveTrans  = new Transformationen.Wavelet.WaveletDaubechies53( LängeSampels );
				declick    = new Filter.Declicker();
				denoiser   = new Filter.Denoiser( LängeSampels );
				Transform  = new Transformationen.FFT.FFT( LängeSampels, "Cosinus Wurzel" , "Cosinus Wurzel");
			}	
			// Values come from ZustandAnwendung, which the handlers keep current even while no
			// file is open.
			declick.Empfindlichkeit        = ZustandAnwendung.DeklickerEmpfindlichkeit;
			declick.Knacklänge             = ZustandAnwendung.Knacklänge;
			declick.KnacksHören            = ZustandAnwendung.Klicks;
			declick.Ein                    = ZustandAnwendung.Deklicker_Ein;
			denoiser.Glätten               = 32;
			denoiser.Auflösung             = BitsPerSample;
			denoiser.SchwelleRegler        = ZustandAnwendung.DenoiserSchwelleRegler;
			denoiser.Steilheit             = ZustandAnwendung.Steilheit;
			// Taken from the slider rather than ZustandAnwendung; the Dämpfung handler keeps both
			// equal.
			denoiser.Rauschdämpfung        = this.trackBar_Dämpfung.Value;
			denoiser.Anstieg               = ZustandAnwendung.Anstieg;
			denoiser.Abfall                = ZustandAnwendung.Abfall;
			denoiser.Ein                   = ZustandAnwendung.Denoiser_Ein;
			denoiser.Einfrieren            = ZustandAnwendung.Einfrieren;
			denoiser.Rauschen              = ZustandAnwendung.Rauschen;
			denoiser.Schellack             = ZustandAnwendung.Schellack;
			denoiser.EQ_Ein                = ZustandAnwendung.EQ_Ein;
		
		}

		/// <summary>
		/// Runs on each timer1 tick in both modes. In preview the first two branches write the
		/// prepared Ausgang_V into the half not playing and prepare the next one; in a run the
		/// third branch prepares and writes a block; the last branch finishes the run once
		/// Sampels_holen has cleared Ausführen.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{ 
			// Playing and writing have both moved into the second half, so the first half is free;
			// Vorn flips so the next write waits until the cursors are back in the first half.
			if(    ( Vorschau == true ) 
				&& ( VorschauPuffer.PlayPosition > V_PufferBytes / 2 ) &&  ( VorschauPuffer.WritePosition > V_PufferBytes / 2 ) && ( Vorn == true ))
			{
				// Writes at offset 0; Ausgang_V is exactly half the buffer in bytes.
				VorschauPuffer.Write( 0, Ausgang_V, LockFlag.None );		
				Vorn = false;
				Entfenstern = true;
				// The two reads together advance a whole block: the first yields the overlap-added
				// output, the second only shifts the history in Hilfsarray_1 and Hilfsarray_2.
				Sampels_holen();
				Entfenstern = false;
				Sampels_holen();
			}
			if(    ( Vorschau == true ) 
				&& ( VorschauPuffer.PlayPosition < V_PufferBytes / 2 ) &&  ( VorschauPuffer.WritePosition < V_PufferBytes / 2 ) && ( Vorn == false ))
			{
				// Mirror case: both cursors are back in the first half, so the second half at
				// V_PufferBytes / 2 is refilled.
				VorschauPuffer.Write( V_PufferBytes / 2, Ausgang_V, LockFlag.None );		
				Vorn = true;
				Entfenstern = true;
				Sampels_holen();
				Entfenstern = false;
				Sampels_holen();
			}
			// In a run there is no buffer to wait for, so every tick processes and writes one
			// block as fast as the timer fires.
			if( ( Vorschau == false ) && ( Ausführen == true ))
			{	
				Entfenstern = true;
				Sampels_holen();
				Entfenstern = false;
				Sampels_holen();
				// Nothing is written during the analysis pass; timer1.Enabled is false when a read
				// error in Sampels_holen has already cancelled the run and closed Schreiber.
				if( ( Normalisieren == false ) && ( timer1.Enabled == true ) )
				{
					for( int i=0; i < Ausgang_V.Length; i++ )
					{
						// Each short goes out as two little-endian bytes, following the 64 bytes
						// skipped at the start.
						Schreiber.Write(Ausgang_V[i]);
						ByteZähler += 2;
					}
				}
			}
			if( ( Vorschau == false ) && ( Ausführen == false ) && ( timer1.Enabled == true ) )
			{ // nicht nach einem Fehler, der den Timer schon angehalten hat
				timer1.Stop();				
				Schreiber.Close();
				DateiGefiltert.Close();
				// The data byte count is known only now, so FMT.WAV_Format_schreiben is called
				// after both streams are closed.
				FMT.WAV_Format_schreiben( FileNameZiel, ByteZähler );		
				Spektrograph.Delete();
				levelMeter.Reset();
				System.Windows.Forms.MessageBox.Show("Die Datei wurde erfolgreich gefiltert!", "Fertig" , MessageBoxButtons.OK, MessageBoxIcon.Information);
				statusBarPanel_Status.Text       = "";
				tabControl_Einstellung.Enabled   = true;
				menuItem_Datei_öffnen.Enabled    = true;
				menuItem_Datei_schließen.Enabled = true;
				menuItem_Datei_speichern.Enabled = true;
				checkBox_Rauschprobe.Enabled     = true;
				checkBox_Normalisieren.Enabled   = true;
				this.trackBar_Pegel.Enabled      = true;
				this.equalizer.Enabled           = true;
				this.checkBox_Mono.Enabled       = true;
				this.checkBox_R.Enabled          = true;
				this.checkBox_L.Enabled          = true;
				progressBar.Value                = Wave_Beginn;
				this.trackBar_Vorschau.Enabled   = true;
				this.button_Vorschau.Enabled     = true;
				this.button_Ausführen.Enabled    = true;
				this.button_Ausführen.Text       = "Ausführen";
			}
		}
		
		/// <summary>
		/// Reads one block of LängeSampels frames at Wave_Position, converts it to doubles in
		/// Sampels and hands it to Filtern. The position moves by half a block, so consecutive
		/// blocks overlap by half: at 16-bit stereo 16384 bytes are read and the position moves
		/// 8192.
		/// </summary>
		private void Sampels_holen()
		{
			if( Ausführen == true )
			{
				// Progress is shown in bytes during a run.
				progressBar.Value = Wave_Position;
			}
			else
			{
				// Setting Value does not raise Scroll, so trackBar_Vorschau_Scroll does not feed
				// the position back.
				trackBar_Vorschau.Value = Wave_Position/BlockAlign;
			}
			try
			{
				Datei.Seek( Wave_Position, SeekOrigin.Begin );
				Lesezustand = Datei.Read( Eingang, 0, Eingang.Length );
				// With Rauschprobe checked the position does not move, so the same block is
				// filtered again and again and the end-of-file handling is skipped.
				if( checkBox_Rauschprobe.Checked == false )
				{
					if( Lesezustand == Eingang.Length )
					{
						Wave_Position += Eingang.Length / 2;
					}
					else
					{						
						// A short read marks the end of the data: the unread tail is zeroed so no
						// old bytes are played, and the position wraps to the start. Preview thus
						// loops the file, while a run either ends or starts its second pass.
						Array.Clear( Eingang, Lesezustand, (Eingang.Length - Lesezustand) );
						Wave_Position = Wave_Beginn;
						if( Normalisieren == true )
						{ // Für Normalisation
							Normalisieren = false;
							statusBarPanel_Status.Text="Filtern";
							if( Maximum != 0 )
							{ // Normalisation
								// Gain that brings the analysed peak to full scale, 2^15 / Maximum
								// for 16 bits, e.g. a peak of 8192 gives Faktor 4.
								Faktor = Math.Pow( 2, (FMT.BitsPerSample-1) )/Maximum;
							}
							else
							{ // Maximum war wohl Null!
								// A zero peak, e.g. an all-silent file, falls back to the slider
								// gain.
								Faktor = 0.5 * Math.Pow( 10, ZustandAnwendung.Pegel/20.0);
							}
							Datei.Seek( Wave_Beginn, SeekOrigin.Begin );
							// The overlap history of the analysis pass is cleared so the filtering
							// pass starts from silence, as the first pass did.
							ArraysLöschen();
						}
						else
						{
							// Clearing Ausführen lets the timer's last branch close the target;
							// the gain returns to the slider value.
							Ausführen = false;
							Maximum   = 0;
							Faktor    = 0.5 * Math.Pow( 10, ZustandAnwendung.Pegel/20.0);
						}
					}
				}
				// Mono frames are two bytes, so BlockAlign × i addresses frame i; the right column
				// stays zero.
				if( Channels == 1 )
				{ // Mono
					for ( int i= 0; i < LängeSampels; i++) 
					{
						// Two little-endian bytes form the sample and the cast to short restores
						// the sign, e.g. bytes 0x00, 0x80 give 32768, which wraps to -32768.
						Sampels[i,0] = (short)(Eingang[BlockAlign*i] + 256 * Eingang[BlockAlign * i + 1] );
						Sampels[i,1] = 0;
				    }
				}
				if( Channels == 2 )
				{ // Stereo
					for ( int i= 0; i < LängeSampels; i++) 
					{
						Sampels[i,0] = (short)(Eingang[BlockAlign * i    ] + 256 * Eingang[BlockAlign * i + 1] );
						// The right channel follows two bytes after the left within each 4-byte
						// frame.
						Sampels[i,1] = (short)(Eingang[BlockAlign * i + 2] + 256 * Eingang[BlockAlign * i + 3] );
					}
				}
				Filtern();
			}
			catch (Exception exc)
			{				
				// Any read or filter error ends preview; during a run Filter_Ausführen takes its
				// cancel branch, which closes and deletes the target file.
				Vorschau_Stop(true);
				if( Ausführen == true )
				{ // Filtern abbrechen
					Filter_Ausführen();
				}
				Dialog.Meldungen.Meldung("Abspielfehler!   " + exc.Message, 0);
			}
		}

		/// <summary>
		/// Zeroes every block array so nothing from an earlier run or pass reaches the overlap-add;
		/// FFT_Rück is left out because Filtern overwrites it before reading it.
		/// </summary>
		private void ArraysLöschen()
		{
			Array.Clear( Eingang,       0,  Eingang.Length );				
			Array.Clear( Sampels,       0,  Sampels.Length );				
			Array.Clear( FFT_Komplex,   0,  FFT_Komplex.Length );
			Array.Clear( Hilfsarray_1,  0,  Hilfsarray_1.Length );
			Array.Clear( Hilfsarray_2,  0,  Hilfsarray_2.Length );
			Array.Clear( Ausgang,       0,  Ausgang.Length );
			Array.Clear( Ausgang_V,     0,  Ausgang_V.Length ); 
		}

		private void button_Ausführen_Click(object sender, System.EventArgs e)
		{
			Filter_Ausführen();
		}

		private void menuItem_Ausführen_Click(object sender, System.EventArgs e)
		{
			Filter_Ausführen();
		}

		/// <summary>
		/// Starts a filter run, or cancels the running one. Starting asks for a target name, locks
		/// every control that could change settings mid-run, opens the target and lets timer1 drive
		/// the reads; cancelling closes and deletes the target and restores the controls.
		/// </summary>
		private void Filter_Ausführen()
		{
			try
			{
				if( Ausführen == false )
				{
					// Suggests the source name without its extension plus "_gefiltert", in the
					// source folder.
					saveFileDialog_Wave.FileName=Path.Combine( Path.GetDirectoryName(FileNameQuelle), Path.GetFileNameWithoutExtension(FileNameQuelle))+ "_gefiltert";
					if( saveFileDialog_Wave.ShowDialog() == System.Windows.Forms.DialogResult.OK )
					{
						FileNameZiel = saveFileDialog_Wave.FileName;
						// A plain string comparison; writing onto the file being read is refused.
						if( FileNameQuelle != FileNameZiel )
						{
							tabControl_Einstellung.Enabled   = false;
							menuItem_Datei_öffnen.Enabled    = false;
							menuItem_Datei_schließen.Enabled = false;
							menuItem_Datei_speichern.Enabled = false;
							checkBox_Mono.Enabled            = false;
							checkBox_R.Enabled               = false;
							checkBox_L.Enabled               = false;
							this.trackBar_Vorschau.Enabled   = false;
							this.trackBar_Vorschau.Value     = Wave_Beginn/BlockAlign;
							button_Vorschau.Enabled          = false;
							button_Ausführen.Text            = "Abbrechen";
							checkBox_Rauschprobe.Checked     = false;
							checkBox_Rauschprobe.Enabled     = false;
							checkBox_Normalisieren.Enabled   = false;
							this.trackBar_Pegel.Enabled      = false;
							this.equalizer.Enabled           = false;
							levelMeter.Reset();
							// Preview is stopped without re-enabling the open menu, which stays
							// locked for the run.
							Vorschau_Stop(false);
							ArraysLöschen();
							Spektrograph.Delete();
							// Must be set before the timer starts, since the tick picks its branch
							// by it.
							Ausführen = true;
							if( ZustandAnwendung.Normalisieren == true )
							{
								// With normalising on, the run begins with the analysis pass, and
								// the status bar names the pass in progress.
								Normalisieren = true;
								statusBarPanel_Status.Text="Analysieren";
							}
							else
							{
								statusBarPanel_Status.Text="Filtern";
							}
							DateiGefiltert = new FileStream( FileNameZiel, FileMode.Create, FileAccess.Write, FileShare.None, Ausgang_V.Length);
							Schreiber      = new BinaryWriter( DateiGefiltert );
							Wave_Position  = Wave_Beginn;
							Datei.Seek( Wave_Beginn, SeekOrigin.Begin );							
							// The first 64 bytes are skipped and left for FMT.WAV_Format_schreiben
							// when the run ends.
							Schreiber.Seek( 64, SeekOrigin.Begin );
							ByteZähler = 0;
							timer1.Start();					
						}
						else
						{
							Dialog.Meldungen.Meldung("Verwenden Sie nicht die Quelldatei zum Speichern!", 0);
						}
					}
				}
				else
				{ // Weiterbearbeitung wird abgebrochen
					// Cancelling discards the partial output entirely.
					timer1.Stop();
					Schreiber.Close();
					DateiGefiltert.Close();
					File.Delete( FileNameZiel );
					statusBarPanel_Status.Text  = "";
					progressBar.Value           = Wave_Beginn;
					tabControl_Einstellung.Enabled = true;
					menuItem_Datei_schließen.Enabled = true;
					menuItem_Datei_speichern.Enabled = true;
					menuItem_Datei_öffnen.Enabled    = true;
					checkBox_Rauschprobe.Enabled     = true;
					checkBox_Normalisieren.Enabled   = true;
					this.trackBar_Pegel.Enabled      = true;
					this.equalizer.Enabled           = true;
					this.checkBox_Mono.Enabled       = true;
					this.checkBox_R.Enabled          = true;
					this.checkBox_L.Enabled          = true;
					this.trackBar_Vorschau.Enabled   = true;
					this.button_Vorschau.Enabled     = true;
					this.button_Ausführen.Enabled    = true;
					this.button_Ausführen.Text = "Ausführen";
					this.Spektrograph.Delete();
					this.Ausführen = false;
					Normalisieren = false;
					Maximum       = 0;
					// Gain returns to the Pegel slider value in case an analysis pass had replaced
					// it.
					Faktor        = 0.5 * Math.Pow( 10, ZustandAnwendung.Pegel/20.0);
				}
			}
			catch (Exception exc)
			{// Im Falle eines Ausnahmefehlers, z. B. wenn das Filterbuffer zu ist				
				// Any failure while starting or cancelling restores the idle state and shows the
				// message; File.Delete is not called on this path.
				timer1.Stop();
				if( Schreiber != null )
				{
					Schreiber.Close();
				}
				if( Schreiber != null )
				{
					DateiGefiltert.Close();
				}
				statusBarPanel_Status.Text  = "";
				progressBar.Value           = Wave_Beginn;
				tabControl_Einstellung.Enabled = true;
				menuItem_Datei_schließen.Enabled = true;
				menuItem_Datei_speichern.Enabled = true;
				menuItem_Datei_öffnen.Enabled    = true;
				checkBox_Rauschprobe.Enabled     = true;
				checkBox_Normalisieren.Enabled   = true;
				this.trackBar_Pegel.Enabled      = true;
				this.equalizer.Enabled           = true;
				this.checkBox_Mono.Enabled       = true;
				this.checkBox_R.Enabled          = true;
				this.checkBox_L.Enabled          = true;
				this.trackBar_Vorschau.Enabled   = true;
				this.button_Vorschau.Enabled     = true;
				this.button_Ausführen.Enabled    = true;
				this.button_Ausführen.Text = "Ausführen";
				this.Spektrograph.Delete();
				this.Ausführen = false;
				Normalisieren = false;
				Maximum       = 0;
				Faktor        = 0.5 * Math.Pow( 10, ZustandAnwendung.Pegel/20.0);
				Dialog.Meldungen.Meldung( exc.Message, 0 );
			}
		}

		/// <summary>
		/// Processes the block in Sampels and, if Entfenstern is set, produces Ausgang_V. Order:
		/// wavelet transform, declicking, inverse wavelet, FFT, denoising of the magnitude,
		/// recombination with the phase, inverse FFT into FFT_Rück. The final copies shift the
		/// history so the next call finds this block in Hilfsarray_1.
		/// </summary>
		private void Filtern()
		{
			// The EQ curve is fetched for every block, so equalizer edits take effect on the next
			// one.
			denoiser.EQ_Werte = equalizer.EQ_Werte;
			FFT_Komplex = Transform.Transformieren( WaveTrans.TransformierenInvers(declick.Entknacken( WaveTrans.Transformieren( Sampels ) ) ));
			FFT_Betrag       = Transform.FFT_Betrag( FFT_Komplex );
			// The folded, one-sided magnitude of LängeSampels/2 bins, used by the denoiser and the
			// display.
			FFT_Betrag_Halb  = Transform.FFT_BetragFalten( FFT_Betrag );
			// Only the magnitude goes through the denoiser; the phase of FFT_Komplex is reused
			// unchanged.
			FFT_Rück         = Transform.TransformierenInvers( Transform.BetragPhase_zu_Komplex( denoiser.Entrauschen( FFT_Betrag, FFT_Betrag_Halb), Transform.FFT_Phase( FFT_Komplex )  ) );
			// The spectrum is drawn only outside a run, i.e. during preview.
			if( this.Ausführen == false )
			{
				for( int i=0; i < LängeSampels/2; i++ )
				{ // Schwellwert auch anzeigen
					AnzeigeSpektrum[i,0] = FFT_Betrag_Halb[i];
					AnzeigeSpektrum[i,1] = denoiser.Anzeige[i];
				}
				Spektrograph.SpektrumAnzeigen( AnzeigeSpektrum );
			}
			if( Entfenstern == true )
			{
				// The output spans the frames of the previous block. With blocks starting at s -
				// 2048, s and s + 2048, frame s + i for i < 2048 sums the previous block's frame i
				// and the older block's frame i + 2048; for i ≥ 2048 it sums the previous block's
				// frame i and the current block's frame i - 2048. Ausgang thus covers frames s to
				// s + 4095.
				for( int i=0; i < LängeSampels; i++ )
				{ // Überlappen und addieren
					if( i < LängeSampels/2 )
					{
						Ausgang[i,0] = ( Hilfsarray_1[i,0] + Hilfsarray_2[i + LängeSampels/2 ,0] );
						Ausgang[i,1] = ( Hilfsarray_1[i,1] + Hilfsarray_2[i + LängeSampels/2 ,1] );
					}
					else
					{
						Ausgang[i,0] = ( Hilfsarray_1[i,0] + FFT_Rück[i - LängeSampels/2,0] );
						Ausgang[i,1] = ( Hilfsarray_1[i,1] + FFT_Rück[i - LängeSampels/2,1] );
					}
				}
				double sngÜbersteuert;
				// Normalisieren
				if( ( Normalisieren == true ) && ( Ausführen == true ) )
				{ // Nur analysieren
					// The peak is taken from Ausgang before the mono mix and before gain.
					sngÜbersteuert = Analyse.AbsolutesMaximumBetrag( Ausgang );
					Maximum        = Math.Max( Maximum, sngÜbersteuert );
				}			
				// Ausgang konvertieren in 16 Bit PCM
				double dblSAinL      = 0;
				double dblSAinR      = 0;
				// Unclipped scaled values for the level meter, so it can show levels beyond the
				// 16-bit range.
				double[,] dblSound_D = new double[ LängeSampels, 2 ];
				if( this.Channels == 2 )
				{ // Für Stereo
					for (int i= 0; i < LängeSampels; i++) 
					{ // Umkanalisieren	
						// Mono mix by channel choice: both → average, e.g. L 1000 and R -200 give
						// 400 on both; one → that channel copied to both; none → silence.
						if (this.checkBox_Mono.Checked == true)
						{
							if ( ( checkBox_R.Checked == true ) && ( checkBox_L.Checked == true ) )
							{
								Mono_Merk      = ( Ausgang[i,0] + Ausgang[i,1]) /2;
								Ausgang[i,0]   = Mono_Merk;
								Ausgang[i,1]   = Mono_Merk;
							}
							else if ( checkBox_R.Checked == true )
							{
								Ausgang[i,0]   = Ausgang[i,1];
							}
							else if ( checkBox_L.Checked == true)
							{
								Ausgang[i,1]   = Ausgang[i,0];
							}
							else
							{ // Ungültiges Signal wird stumm geschaltet
								Ausgang[i,0]   = 0;
								Ausgang[i,1]   = 0;
							}
						}
						// Scaled before clipping; with Faktor 0.5 a full-scale input of 32767
						// becomes 16383 after the cast.
						dblSAinL  = Faktor * Ausgang[i,0];
						dblSAinR  = Faktor * Ausgang[i,1];
						dblSound_D[i,0] = dblSAinL;
						dblSound_D[i,1] = dblSAinR;
						// Begrenzen
						if (dblSAinL  > 32767) dblSAinL  = 32767;
						if (dblSAinR  > 32767) dblSAinR  = 32767;
						if (dblSAinL  < -32768) dblSAinL = -32768;
						if (dblSAinR  < -32768) dblSAinR = -32768;
						// Interleaved left then right per frame, the stereo WAV sample layout.
						Ausgang_V[2*i]   = (short)dblSAinL;
						Ausgang_V[2*i+1] = (short)dblSAinR;
					}
				}
				// Mono output has one sample per frame, which fills Ausgang_V exactly.
				if( this.Channels == 1 )
				{ // Für Mono
					for (int i= 0; i < LängeSampels; i++)
					{
						dblSAinL  = Faktor * Ausgang[i,0];
						dblSound_D[i,0] = dblSAinL;
						dblSound_D[i,1] = 0;
						if (dblSAinL  > 32767) dblSAinL  = 32767;
						if (dblSAinL  < -32768) dblSAinL = -32768;
						Ausgang_V[i]   = (short)dblSAinL;
					}
				}
				if( this.Ausführen == false )
				{ // PegelMeter anzeigen
					// The level meter shows the unclipped values, and only during preview.
					levelMeter.PegelAnzeigen( dblSound_D );
				}
			}
			// Sampelanzahl/2 kopieren in den Filterspeicher
			Array.Copy( Hilfsarray_1, 0, Hilfsarray_2, 0, LängeSampels * 2 );	
			// Copied in this order so Hilfsarray_2 receives the old Hilfsarray_1 before FFT_Rück
			// overwrites it; LängeSampels × 2 covers both columns of the 2-D arrays.
			Array.Copy( FFT_Rück,     0, Hilfsarray_1, 0, LängeSampels * 2 );			
		}

		/// <summary>
		/// Toggles preview. Starting sets Vorschau and Vorn before looping playback from byte 0, so
		/// the first refill goes to the first half once the cursor reaches the second.
		/// </summary>
		private void button_Vorschau_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( Vorschau == false )
				{
					statusBarPanel_Status.Text = "Vorschau";
					menuItem_Datei_öffnen.Enabled   = false;
					ComboBox_Geräte.Enabled    = false;
					button_Vorschau.Text       = "Stop";
					Vorschau                   = true;
					timer1.Start();
					Vorn   = true;
					VorschauPuffer.Play( 0, BufferPlayFlags.Looping );
				}
				else
				{
					Vorschau_Stop(true);
					levelMeter.Reset();
				}
			}
			catch (Exception exc)
			{
				Vorschau_Stop(true);
				Dialog.Meldungen.Meldung(exc.Message, 0);
			}
		}

		/// <summary>
		/// Stops playback and the timer and resets the preview flags. DateiMenü decides whether the
		/// open menu is re-enabled; a filter run passes false so it stays locked.
		/// </summary>
		private void Vorschau_Stop(bool DateiMenü)
		{
			try
			{
				// Throws when VorschauPuffer is null, e.g. after a file was closed; the catch then
				// does the same resets but enables the open menu regardless of DateiMenü.
				VorschauPuffer.Stop();
				statusBarPanel_Status.Text = "";
				timer1.Stop();
				menuItem_Datei_öffnen.Enabled = DateiMenü;
				Vorschau                 = false;
				Vorn                     = true;
				ComboBox_Geräte.Enabled  = true;
				button_Vorschau.Text     = "Vorschau";
			}
			catch
			{
				statusBarPanel_Status.Text   = "";
				timer1.Stop();
				menuItem_Datei_öffnen.Enabled     = true;
				Vorschau                 = false;
				Vorn                     = true;
				ComboBox_Geräte.Enabled  = true;
				button_Vorschau.Text     = "Vorschau";
			}
		}

		// Einstellungsseite
		private void listBox_Einstellung_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		    // A right click opens the apply/delete context menu at a fixed point in the list.
		    if( MouseButtons.Right == e.Button )
			{
				contextMenu_Einstellungen.Show( listBox_Einstellung , new Point(20,20));
			}
		}

		private void listBox_Einstellung_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if( listBox_Einstellung.SelectedItems.Count != 0 )
			{
				// Copies the selected name into the text box, ready to overwrite that entry on
				// save.
				textBox_Einstellung.Text = listBox_Einstellung.SelectedItem.ToString ();
			}
		}

		private void menuItem_anwenden_Click(object sender, System.EventArgs e)
		{
			Einstellungen_Anwenden();
		}

		private void listBox_Einstellung_DoubleClick(object sender, System.EventArgs e)
		{
			Einstellungen_Anwenden();
		}

		private void button_Anwenden_Click(object sender, System.EventArgs e)
		{
			Einstellungen_Anwenden();
		}

		/// <summary>
		/// Applies the selected snapshot to ZustandAnwendung and the controls. Entries are found by
		/// name, and one made at another sample rate is refused. Setting the controls fires their
		/// handlers, which pass values on to the filter objects and reset the label to "kein", so
		/// the label is written last.
		/// </summary>
		private void Einstellungen_Anwenden()
		{
			if( listBox_Einstellung.SelectedItems.Count != 0 )
			{
				Einstellung Zustand = new Einstellung();
				String s = listBox_Einstellung.SelectedItem.ToString();
				for( int i=0; i < Zustände.Count; i++ )
				{
					Zustand = (Einstellung)Zustände[i];
					if( s == Zustand.Name )
					{
						// ZustandAnwendung.Abtastrate is set when a file is opened, so only
						// snapshots taken at that rate match.
						if (this.ZustandAnwendung.Abtastrate == Zustand.Abtastrate)
						{
							ZustandAnwendung.Mono                       = Zustand.Mono;
							// Mono comes before R and L because its handler checks both; applying
							// them afterwards keeps the stored values.
							this.checkBox_Mono.Checked                  = this.ZustandAnwendung.Mono;
							ZustandAnwendung.RechtsAufMono              = Zustand.RechtsAufMono;
							this.checkBox_R.Checked                     = this.ZustandAnwendung.RechtsAufMono;
							ZustandAnwendung.LinksAufMono               = Zustand.LinksAufMono;
							this.checkBox_L.Checked                     = this.ZustandAnwendung.LinksAufMono;
							ZustandAnwendung.Deklicker_Ein              = Zustand.Deklicker_Ein;
							this.checkBox_Deklicker_Ein.Checked         = this.ZustandAnwendung.Deklicker_Ein;
							ZustandAnwendung.Klicks                     = Zustand.Klicks;
							this.checkBox_Klicks.Checked                = this.ZustandAnwendung.Klicks;
							ZustandAnwendung.DeklickerEmpfindlichkeit = Zustand.DeklickerEmpfindlichkeit;
							this.trackBar_Deklicker_Empfindlichkeit.Value    = this.ZustandAnwendung.DeklickerEmpfindlichkeit;
							ZustandAnwendung.Knacklänge                 = Zustand.Knacklänge;
							// Knacklänge 1 to 7 checks the matching radio button, whose handler
							// passes it to declick; other values leave the choice unchanged.
							switch ( this.ZustandAnwendung.Knacklänge )
							{
								case (1):
									this.radioButton_1.Checked = true;
									break;
								case (2):
									this.radioButton_2.Checked = true;
									break;
								case (3):
									this.radioButton_3.Checked = true;
									break;
								case (4):
									this.radioButton_4.Checked = true;
									break;
								case (5):
									this.radioButton_5.Checked = true;
									break;
								case (6):
									this.radioButton_6.Checked = true;
									break;
								case (7):
									this.radioButton_7.Checked = true;
									break;
							}
							ZustandAnwendung.Denoiser_Ein               = Zustand.Denoiser_Ein;
							this.checkBox_Denoiser_Ein.Checked          = this.ZustandAnwendung.Denoiser_Ein;
							ZustandAnwendung.Einfrieren                 = Zustand.Einfrieren;
							// The stored threshold goes into the denoiser before the Einfrieren
							// box is set, so its handler copies this value back into
							// ZustandAnwendung.
							if( ( ZustandAnwendung.Einfrieren == true ) && (this.denoiser != null ))
							{
								this.denoiser.Filterschwelle                = Zustand.Filterschwelle;
							}
							this.checkBox_einfrieren.Checked            = this.ZustandAnwendung.Einfrieren;
							ZustandAnwendung.Rauschen                   = Zustand.Rauschen;
							this.checkBox_Rauschen.Checked              = this.ZustandAnwendung.Rauschen;
							ZustandAnwendung.Schellack                  = Zustand.Schellack;
							this.checkBox_78.Checked                    = this.ZustandAnwendung.Schellack;
							ZustandAnwendung.Rauschdämpfung             = Zustand.Rauschdämpfung;
							this.trackBar_Dämpfung.Value                = Zustand.Rauschdämpfung;
							ZustandAnwendung.DenoiserSchwelleRegler       = Zustand.DenoiserSchwelleRegler;
							this.trackBar_Schwelle.Value                = this.ZustandAnwendung.DenoiserSchwelleRegler;
							ZustandAnwendung.Steilheit                  = Zustand.Steilheit;
							this.trackBar_Steilheit.Value               = this.ZustandAnwendung.Steilheit;
							ZustandAnwendung.Anstieg                    = Zustand.Anstieg;
							this.trackBar_Anstieg.Value                 = this.ZustandAnwendung.Anstieg;
							ZustandAnwendung.Abfall                     = Zustand.Abfall;
							this.trackBar_Abfall.Value                  = this.ZustandAnwendung.Abfall;
							ZustandAnwendung.EQ_Ein                     = Zustand.EQ_Ein;
							this.checkBox_EQ_Ein.Checked                = this.ZustandAnwendung.EQ_Ein;
							ZustandAnwendung.EQ_GriffWerte              = Zustand.EQ_GriffWerte;
							this.equalizer.GriffWerte                   = this.ZustandAnwendung.EQ_GriffWerte;
							this.checkBox_Normalisieren.Checked         = Zustand.Normalisieren;
							// Pegel is stored in dB and the slider counts half decibels, e.g. 3.5
							// dB → 7.
							this.trackBar_Pegel.Value                   = (int)(Zustand.Pegel * 2);
							this.label_Einstellung.Text = "In Anwendung: " + s;
							break;
						}
						// Reached when the rate differs; either way the search stops at the first
						// name match.
						Dialog.Meldungen.Meldung("Die gespeicherten Einstellungen wurden für eine andere Abtastrate erstellt und können nicht angewendet werden", 0);
						break;
					}
				}
			}
			else
			{
				Dialog.Meldungen.Meldung("Wählen Sie bitte einen Eintrag aus der Liste aus, den Sie anwenden wollen!", 0);
			}
			// Clearing the selection leaves nothing selected for the next apply or delete.
			listBox_Einstellung.SelectedIndex = -1;			
			textBox_Einstellung.Focus();
			textBox_Einstellung.Text = "";
		}
		
		/// <summary>
		/// Stores the current settings under the name in the text box. A new name adds an entry; an
		/// existing one is replaced after confirmation. The list is written to disk immediately.
		/// </summary>
		private void button_einstellung_speichern_Click(object sender, System.EventArgs e)
		{
			if( textBox_Einstellung.Text != "" )
			{
				Boolean bolÜberschreiben = false;
				int intIndex    = 0;
				Einstellung Zustand = new Einstellung();
				Einstellung Zustand_neu = new Einstellung();
				ZustandAnwendung.Name = textBox_Einstellung.Text;
				// A field-by-field copy is stored, since ZustandAnwendung keeps changing with the
				// controls afterwards.
				Zustand_neu.Name = this.ZustandAnwendung.Name;
				Zustand_neu.Abtastrate = this.ZustandAnwendung.Abtastrate;
				Zustand_neu.Mono                       = this.ZustandAnwendung.Mono;
				Zustand_neu.RechtsAufMono              = this.ZustandAnwendung.RechtsAufMono;
				Zustand_neu.LinksAufMono               = this.ZustandAnwendung.LinksAufMono;
				Zustand_neu.Deklicker_Ein              = this.ZustandAnwendung.Deklicker_Ein;
				Zustand_neu.Klicks                     = this.ZustandAnwendung.Klicks;
				Zustand_neu.DeklickerEmpfindlichkeit        = this.ZustandAnwendung.DeklickerEmpfindlichkeit;
				Zustand_neu.Knacklänge                 = this.ZustandAnwendung.Knacklänge;
				Zustand_neu.Glätten                    = this.ZustandAnwendung.Glätten;
				Zustand_neu.Denoiser_Ein               = this.ZustandAnwendung.Denoiser_Ein;
				Zustand_neu.Einfrieren                 = this.ZustandAnwendung.Einfrieren;
				Zustand_neu.Rauschen                   = this.ZustandAnwendung.Rauschen;
				Zustand_neu.Schellack                  = this.ZustandAnwendung.Schellack;
				Zustand_neu.Rauschdämpfung             = this.ZustandAnwendung.Rauschdämpfung;
				Zustand_neu.Steilheit                  = this.ZustandAnwendung.Steilheit;
				Zustand_neu.DenoiserSchwelleRegler       = this.ZustandAnwendung.DenoiserSchwelleRegler;
				Zustand_neu.Anstieg                    = this.ZustandAnwendung.Anstieg;
				Zustand_neu.Abfall                     = this.ZustandAnwendung.Abfall;
				Zustand_neu.Filterschwelle             = this.ZustandAnwendung.Filterschwelle;
				Zustand_neu.EQ_Ein                      = this.ZustandAnwendung.EQ_Ein;
				Zustand_neu.EQ_GriffWerte                     = this.ZustandAnwendung.EQ_GriffWerte;
				// Normalisieren and Pegel are read from the controls directly.
				Zustand_neu.Normalisieren              = this.checkBox_Normalisieren.Checked;
				Zustand_neu.Pegel                      = (double)this.trackBar_Pegel.Value/2;
				// The name is looked up first in the list box, then for its position in Zustände;
				// intIndex stays 0 if no entry there carries the name.
				for (int i=0; i<listBox_Einstellung.Items.Count; i++)
				{
					if ( listBox_Einstellung.Items[i].ToString() == textBox_Einstellung.Text )
					{
						bolÜberschreiben = true;
						for (int j=0; j<Zustände.Count;j++)
						{
							Zustand = (Einstellung)Zustände[j];
							if ( Zustand.Name == textBox_Einstellung.Text )
							{
								intIndex = j;
								break;
							}
						}
						break;
					}
				}
				if (bolÜberschreiben == false)
				{
					listBox_Einstellung.Items.Add( textBox_Einstellung.Text );
					Zustände.Add( Zustand_neu );
					this.label_Einstellung.Text = "In Anwendung: " + textBox_Einstellung.Text;
					textBox_Einstellung.Text = "";
					// Written to disk at once rather than only on closing.
					Einstellungen_Serialisieren();
				}
				else
				{
					if (Dialog.Meldungen.Meldung("Unter diesem Namen existiert bereits ein Eintrag. Wollen Sie ihn ersetzen?", 1) == System.Windows.Forms.DialogResult.Yes)
					{
						// The old entry is removed and the new one appended, so it moves to the
						// end of Zustände while the list box keeps its single item for the name.
						Zustände.RemoveAt(intIndex);
						Zustände.Add(Zustand_neu);
						Einstellungen_Serialisieren();
						this.label_Einstellung.Text = "In Anwendung: " + textBox_Einstellung.Text;
					}
					textBox_Einstellung.Text = "";
				}
			}
			else
			{
				Dialog.Meldungen.Meldung("Geben Sie bitte dem Einstellungssatz vor dem Speichern einen Namen!", 0);
			}
			textBox_Einstellung.Focus();
		}

		private void button_einstellung_löschen_Click(object sender, System.EventArgs e)
		{
			Einstellung_löschen();
		}

		private void menuItem_löschen_Click(object sender, System.EventArgs e)
		{
			Einstellung_löschen();
		}

		/// <summary>
		/// Removes every Zustände entry whose name matches the selection, then the list box item,
		/// and saves the list.
		/// </summary>
		private void Einstellung_löschen()
		{
			if( listBox_Einstellung.SelectedItems.Count != 0 )
			{
				Einstellung Zustand = new Einstellung();
				for( int i=0; i < Zustände.Count; i++ )
				{
					Zustand = (Einstellung)Zustände[i];				
					if( Zustand.Name == listBox_Einstellung.SelectedItem.ToString() )
					{
						Zustände.RemoveAt( i );
					}
				}
				// The list box item is removed only after Zustände was searched, since
				// SelectedItem is needed for the name.
				listBox_Einstellung.Items.RemoveAt( listBox_Einstellung.SelectedIndex );
				Einstellungen_Serialisieren();
			}
			else
			{
				Dialog.Meldungen.Meldung("Wählen Sie bitte einen Eintrag aus der Liste aus!", 0);
			}
			textBox_Einstellung.Text = "";
			textBox_Einstellung.Focus();
		}

		private void checkBox_Mono_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Mono     = checkBox_Mono.Checked;
			this.label_Einstellung.Text    = "In Anwendung: kein";
			// R and L are selectable only with Mono on, a file open (the close menu is enabled
			// just then) and two channels.
			if (( this.checkBox_Mono.Checked == true) && ( menuItem_Datei_schließen.Enabled == true ) && (this.Channels == 2))
			{
				checkBox_R.Enabled = true;
				checkBox_L.Enabled = true;
			}
			else
			{
				checkBox_R.Enabled = false;
				checkBox_L.Enabled = false;
			}
			// Both are re-checked on every change, so switching Mono on starts with an even mix of
			// both channels.
			this.checkBox_R.Checked     = true;
			this.checkBox_L.Checked     = true;
		}
		
		private void checkBox_R_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.RechtsAufMono = this.checkBox_R.Checked;
			this.label_Einstellung.Text    = "In Anwendung: kein";
		}

		private void checkBox_L_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.LinksAufMono = this.checkBox_L.Checked;
			this.label_Einstellung.Text    = "In Anwendung: kein";
		}

		private void trackBar_Vorschau_Scroll(object sender, System.EventArgs e)
		{
			// Scroll fires only for user moves; the next read starts at the chosen frame,
			// converted back to bytes.
			this.Wave_Position = this.trackBar_Vorschau.Value * this.BlockAlign;
		}

		private void trackBar_Dämpfung_ValueChanged(object sender, System.EventArgs e)
		{
			// Like the other setting handlers: the value goes into ZustandAnwendung, the label
			// says "kein" because the settings no longer match a snapshot, and the filter object
			// gets the value once a file has created it.
			this.ZustandAnwendung.Rauschdämpfung = this.trackBar_Dämpfung.Value;
			// Dämpfung is shown directly in dB, 0 to 40.
			this.textBox_Dämpfung.Text = this.trackBar_Dämpfung.Value.ToString() + " dB";
			label_Einstellung.Text = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.Rauschdämpfung = trackBar_Dämpfung.Value;
			}		
		}

		private void checkBox_Denoiser_Ein_CheckedChanged(object sender, System.EventArgs e)
		{	
			this.ZustandAnwendung.Denoiser_Ein = this.checkBox_Denoiser_Ein.Checked;
			label_Einstellung.Text    = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.Ein  = this.checkBox_Denoiser_Ein.Checked;
			}
			// The EQ switch is usable only while the denoiser is on.
			this.checkBox_EQ_Ein.Enabled = this.checkBox_Denoiser_Ein.Checked;
		}
		
		private void trackBar_Schwelle_ValueChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.DenoiserSchwelleRegler = trackBar_Schwelle.Value;
			this.textBox_Schwelle.Text = this.trackBar_Schwelle.Value.ToString();
			label_Einstellung.Text = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.SchwelleRegler = trackBar_Schwelle.Value;
			}
		}
		
		private void trackBar_Steilheit_ValueChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Steilheit = trackBar_Steilheit.Value;
			this.textBox_Steilheit.Text = this.trackBar_Steilheit.Value.ToString();
			label_Einstellung.Text = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.Steilheit = trackBar_Steilheit.Value;
			}
		}
		
		private void trackBar_Anstieg_ValueChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Anstieg = trackBar_Anstieg.Value;
			this.textBox_Anstieg.Text = this.trackBar_Anstieg.Value.ToString();
			label_Einstellung.Text = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.Anstieg = trackBar_Anstieg.Value;
			}
		}
		
		private void trackBar_Abfall_ValueChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Abfall = trackBar_Abfall.Value;
			// Abfall is shown at a tenth, e.g. 25 → "2.5".
			this.textBox_Abfall.Text = ((double)this.trackBar_Abfall.Value/10).ToString("#.0");
			label_Einstellung.Text = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.Abfall = trackBar_Abfall.Value;
			}
		}
		
		private void checkBox_einfrieren_CheckedChanged(object sender, System.EventArgs e)
		{			
			this.ZustandAnwendung.Einfrieren = this.checkBox_einfrieren.Checked;
			if (denoiser != null)
			{
				denoiser.Einfrieren = checkBox_einfrieren.Checked;
			}
			this.label_Einstellung.Text = "In Anwendung: kein";
			// When freezing, the threshold the denoiser holds right now is copied into
			// ZustandAnwendung so a saved snapshot can restore it.
			if ( ( this.checkBox_einfrieren.Checked == true ) && ( denoiser != null ) )
			{
				this.ZustandAnwendung.Filterschwelle = denoiser.Filterschwelle;
			}
		}
		
		private void checkBox_Rauschen_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Rauschen = this.checkBox_Rauschen.Checked;	
			this.label_Einstellung.Text = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.Rauschen = checkBox_Rauschen.Checked;
			}
		}

		/// <summary>
		/// Not part of ZustandAnwendung: it only switches denoiser.Glätten between 96 and 32 and
		/// makes Sampels_holen repeat one block.
		/// </summary>
		private void checkBox_Rauschprobe_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.checkBox_Rauschprobe.Checked == true )
			{
				if (denoiser != null)
				{
					denoiser.Glätten   = 96;
				}
			}
			else
			{
				if (denoiser != null)
				{
					denoiser.Glätten   = 32;
				}
			}
		}

		private void checkBox_78_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Schellack = this.checkBox_78.Checked;
			this.label_Einstellung.Text = "In Anwendung: kein";
			if (denoiser != null)
			{
				denoiser.Schellack = checkBox_78.Checked;
			}
		}
		
		private void checkBox_Deklicker_Ein_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Deklicker_Ein = checkBox_Deklicker_Ein.Checked;
			label_Einstellung.Text = "In Anwendung: kein";
			if (declick != null)
			{
				declick.Ein = checkBox_Deklicker_Ein.Checked;
			}
		}

		private void trackBar_Deklicker_Empfindlichkeit_ValueChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.DeklickerEmpfindlichkeit = trackBar_Deklicker_Empfindlichkeit.Value;
			this.textBox_Empfindlichkeit.Text = this.trackBar_Deklicker_Empfindlichkeit.Value.ToString();
			label_Einstellung.Text = "In Anwendung: kein";
			if (declick != null)
			{
				declick.Empfindlichkeit = trackBar_Deklicker_Empfindlichkeit.Value;
			}
		}

		private void checkBox_Klicks_CheckedChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Klicks = checkBox_Klicks.Checked;
			label_Einstellung.Text = "In Anwendung: kein";
			if (declick != null)
			{
				declick.KnacksHören = checkBox_Klicks.Checked;
			}
		}

		/// <summary>
		/// All seven buttons share this handler, which also fires for the button being unchecked;
		/// the chain takes whichever is checked at that moment.
		/// </summary>
		private void radioButton_LängeKnacks_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( radioButton_1.Checked == true ) 
			{
				this.ZustandAnwendung.Knacklänge = 1;
			} 
			else if ( radioButton_2.Checked == true ) 
			{
				this.ZustandAnwendung.Knacklänge = 2;
			}
			else if (radioButton_3.Checked == true ) 
			{
				this.ZustandAnwendung.Knacklänge = 3;
			} 
			else if ( radioButton_4.Checked == true ) 
			{
				this.ZustandAnwendung.Knacklänge = 4;
			}
			else if ( radioButton_5.Checked == true ) 
			{
				this.ZustandAnwendung.Knacklänge = 5;
			}
			else if ( radioButton_6.Checked == true ) 
			{
				this.ZustandAnwendung.Knacklänge = 6;
			}
			else if ( radioButton_7.Checked == true ) 
			{
				this.ZustandAnwendung.Knacklänge = 7;
			}
			this.label_Einstellung.Text = "In Anwendung: kein";
			if (declick != null)
			{
				declick.Knacklänge = ZustandAnwendung.Knacklänge;
			}		
		}

		private void checkBox_EQ_CheckedChanged(object sender, System.EventArgs e)
		{
			if (denoiser != null)
			{
				denoiser.EQ_Ein = checkBox_EQ_Ein.Checked;
			}
			this.label_Einstellung.Text = "In Anwendung: kein";
			this.ZustandAnwendung.EQ_Ein = this.checkBox_EQ_Ein.Checked;
		}

		private void equalizer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.label_Einstellung.Text = "In Anwendung: kein";		
			// Mouse-up and wheel both end an edit of the handles, so the handle values are copied
			// after each.
			this.ZustandAnwendung.EQ_GriffWerte = this.equalizer.GriffWerte;
		}

		private void equalizer_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.label_Einstellung.Text = "In Anwendung: kein";		
			this.ZustandAnwendung.EQ_GriffWerte = this.equalizer.GriffWerte;
		}

		private void checkBox_PegelLinLog_CheckedChanged(object sender, System.EventArgs e)
		{
			this.levelMeter.AmplitudeLinLog = this.checkBox_PegelLinLog.Checked;
		}

		private void trackBar_Pegel_ValueChanged(object sender, System.EventArgs e)
		{
			this.ZustandAnwendung.Pegel = ((double)this.trackBar_Pegel.Value) / 2;
			this.textBox_Pegel.Text = this.ZustandAnwendung.Pegel.ToString("#0.0") + " dB";
			this.label_Einstellung.Text = "In Anwendung: kein";
			// Faktor changes immediately, so the new level is heard in preview from the next
			// block.
			this.Faktor = 0.5 * Math.Pow( 10, ZustandAnwendung.Pegel/20.0);
		}
		private void checkBox_Normalisieren_CheckedChanged(object sender, System.EventArgs e)
		{
			// Read only when a run starts; it does not affect preview.
			this.ZustandAnwendung.Normalisieren = this.checkBox_Normalisieren.Checked;
		}
			
		private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.textBox_Einstellung.Focus();
		}



		/// <summary>
		/// Writes the whole Zustände list to Vorgaben.data with BinaryFormatter; errors are shown
		/// but not passed to the caller.
		/// </summary>
		private void Einstellungen_Serialisieren()
		{
			try
			{
				// FileMode.Create truncates, so after a successful write the file holds just the
				// current list.
				Vorgaben          = new FileStream( PfadVorgaben, FileMode.Create, FileAccess.Write, FileShare.Read, ( 2 * 1024 ), false);
				BinaryFormatter Serial = new BinaryFormatter();
				Serial.Serialize( Vorgaben, Zustände );
				Vorgaben.Close();
			}
			catch (Exception e)
			{
				if( Vorgaben != null )
				{
					try
					{ // Close gibt die Datei auch frei, wenn das Leeren des Puffers erneut scheitert
						Vorgaben.Close();
					}
					catch
					{
					}
				}
				Dialog.Meldungen.Meldung( e.Message, 0 );
			}
		}
		
		/// <summary>
		/// Replaces Zustände with the list stored in Vorgaben.data and refills the list box with
		/// its names; a missing file produces only a message.
		/// </summary>
		private void Einstellungen_DeSerialisieren()
		{
			try
			{
				if( File.Exists( PfadVorgaben ) )
				{
					Vorgaben          = new FileStream( PfadVorgaben, FileMode.Open, FileAccess.Read, FileShare.Read, ( 2 * 1024 ), false);
					BinaryFormatter DeSerial = new BinaryFormatter();
					// The cast needs the file to hold an ArrayList; anything else throws and is
					// reported below, leaving Zustände as it was.
					Zustände          = (ArrayList)DeSerial.Deserialize( Vorgaben );
					Vorgaben.Close();
					Einstellung Zustand  = new Einstellung();
					// The list box is refilled from scratch; its Sorted flag orders the names.
					listBox_Einstellung.Items.Clear();
					for( int i=0; i < Zustände.Count; i++ )
					{
						Zustand = (Einstellung)Zustände[i];
						listBox_Einstellung.Items.Add( Zustand.Name );
					}			
				}
				else
				{
					Dialog.Meldungen.Meldung("Es sind keine Voreinstellungen gespeichert!", 0);
				}		
			}
			catch (Exception e)
			{
				if( Vorgaben != null )
				{
					Vorgaben.Close();
				}
				Dialog.Meldungen.Meldung(e.Message, 0);
			}
		}

		
		private void menuItem_Hilfe_Info_Click(object sender, System.EventArgs e)
		{
			// A closed modeless form is disposed, so a fresh one is made for the next show.
			if( info.IsDisposed )
				info = new Dialog.Info();
			info.Show();
		}

		private void menuItem_Hilfe_Hilfe_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process CM = new System.Diagnostics.Process();
				// On Windows the PDF path itself is started, and the shell opens it with the
				// associated viewer.
				CM.StartInfo.FileName        = PfadHilfe;
				if( Environment.OSVersion.Platform == PlatformID.Unix )
				{ // Mono startet nur Programme: das Dokument geht über xdg-open an den Desktop
					CM.StartInfo.FileName    = "xdg-open";
					CM.StartInfo.Arguments   = "\"" + PfadHilfe + "\"";
				}
				CM.StartInfo.WindowStyle     = System.Diagnostics.ProcessWindowStyle.Maximized;
				CM.Start();
			}
			catch (Exception ex)
			{
				Dialog.Meldungen.Meldung("Beim Öffnen der Hilfe ist ein Fehler aufgetreten!   " + ex.Message, 0);
			}
		}
	}
}
