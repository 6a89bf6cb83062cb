/*
 * Drives the main window as a user would. Each test gets a fresh temporary working directory
 * holding an empty Vorgaben.data, a shown Form1, and a WinForms timer that answers dialogs. Tests
 * call private event handlers and read private controls through reflection, queue the button
 * captions to press in antworten, and pump the message loop until the queue is empty or a time
 * limit passes. Antworten copies every caption of an answered dialog into meldungen, which tests
 * search for "Fehler" or "Fertig". WAV files are written by WavSchreiben and read back through
 * WavFileFormat, then compared with Ton under the half-block delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace Rillenputz.Tests
{
	/// <summary>
	/// Die Aufgaben des Hauptfensters, wie ein Benutzer sie auslöst; Dateiauswahl und Meldungen
	/// werden über ihre Knöpfe beantwortet.
	/// </summary>
	public class Form1Test : IDisposable
	{
		/// <summary>
		/// A new Guid per test instance keeps each test's files apart.
		/// </summary>
		readonly string ordner = Path.Combine(Path.GetTempPath(), "Rillenputz-" + Guid.NewGuid());
		/// <summary>
		/// Restored in Dispose, since the constructor moves the process into the temporary folder.
		/// </summary>
		readonly string alterOrdner = Environment.CurrentDirectory;
		readonly Form1 form;
		/// <summary>
		/// Captions to press in order; an entry "Name=path" is typed into the dialog's editable
		/// combo box instead of pressing a button.
		/// </summary>
		readonly Queue<string> antworten = new Queue<string>();
		readonly List<string> meldungen = new List<string>();
		/// <summary>
		/// A WinForms timer ticks on the UI thread; modal dialogs pump their own message loop, so
		/// it keeps answering while ShowDialog blocks the handler under test.
		/// </summary>
		readonly Timer antworter = new Timer();

		public Form1Test()
		{
			// Form1 liest Vorgaben.data aus dem Arbeitsordner; eine leere Liste erspart die Meldung.
			Directory.CreateDirectory(ordner);
			Environment.CurrentDirectory = ordner;
			// An empty ArrayList, serialized the way EinstellungenSpeichernAnwendenUndBehalten
			// reads the file back at the end.
			using (var datei = File.Create("Vorgaben.data"))
				new BinaryFormatter().Serialize(datei, new ArrayList());
			antworter.Interval = 100;
			antworter.Tick += Antworten;
			// Started before Form1 is created, so any dialog that appears while the window loads
			// is handled.
			antworter.Start();
			form = new Form1();
			form.Show();
		}

		public void Dispose()
		{
			antworter.Dispose();
			form.Dispose();
			// The working directory is moved back before its folder is deleted, because Windows
			// cannot delete a directory that is the process's current directory.
			Environment.CurrentDirectory = alterOrdner;
			Directory.Delete(ordner, true);
		}

		/// <summary>
		/// Counts 100 ms ticks since the last answer; it is reset whenever an answer is given.
		/// </summary>
		int warten;

		// Klickt in einem offenen Dialog den nächsten erwarteten Knopf; merkt sich die Beschriftungen
		// des Dialogs (bei Meldungen die Überschrift).
		void Antworten(object sender, EventArgs e)
		{
			if (antworten.Count == 0)
			{
				// Ein Dialog, den kein Test erwartet, wird geschlossen, statt den Lauf aufzuhalten.
				foreach (Form offen in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != form && !(f is Dialog.Info)).ToArray())
				{
					// Every visible form except the main window and the Info window is recorded
					// with the prefix "unerwartet: " and closed later through BeginInvoke.
					meldungen.Add("unerwartet: " + offen.Text);
					offen.BeginInvoke((Action)offen.Close);
				}
				return;
			}
			// Nach 5 s ohne passenden Knopf aufgeben, dann schließt der nächste Tick den Dialog.
			if (++warten > 50)
				antworten.Clear();
			foreach (Form offen in Application.OpenForms.Cast<Form>().ToArray())
			{
				// The first combo box with DropDown style in a dialog other than the main window
				// takes a queued "Name=" entry; Substring(5) removes the prefix.
				ComboBox name = Alle(offen).OfType<ComboBox>().FirstOrDefault(k => k.DropDownStyle == ComboBoxStyle.DropDown);
				if (offen != form && name != null && antworten.Peek().StartsWith("Name="))
				{
					name.Text = antworten.Dequeue().Substring(5);
					warten = 0;
					return;
				}
				// Only a visible button whose caption equals the next answer counts; forms without
				// one are skipped, so the answer waits for its own dialog.
				Button knopf = Knöpfe(offen).FirstOrDefault(k => k.Text == antworten.Peek() && k.Visible);
				if (offen == form || knopf == null || !offen.Visible)
					continue;
				// All captions of the dialog are recorded before the click, so a message box's
				// text and title end up in meldungen.
				meldungen.AddRange(Beschriftungen(offen));
				antworten.Dequeue();
				warten = 0;
				// erst nach diesem Tick klicken: ein Dialog, den der Klick öffnet, braucht den Timer weiter
				offen.BeginInvoke((Action)knopf.PerformClick);
				return;
			}
		}

		static IEnumerable<Control> Alle(Control c)
		{
			// Yields the control itself, then all of its descendants depth-first.
			return new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(k => Alle(k)));
		}

		static IEnumerable<Button> Knöpfe(Control c) { return Alle(c).OfType<Button>(); }

		static IEnumerable<string> Beschriftungen(Control c) { return Alle(c).Select(k => k.Text); }

		T Feld<T>(string name, Form1 fenster = null)
		{
			// Reads a private Form1 field by name, from the main test window unless another window
			// is given.
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fenster ?? form);
		}

		void Klick(string handler, Form1 fenster = null)
		{
			fenster = fenster ?? form;
			// Calls a private handler by name with the window as sender and empty arguments, as a
			// click would, without needing the button itself.
			typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fenster, new object[] { fenster, EventArgs.Empty });
		}

		/// <summary>
		/// Runs the message loop until the condition holds or ms milliseconds have passed.
		/// Pumpen(() =&gt; false, ms) simply lets time pass while the timer and the window keep
		/// working.
		/// </summary>
		static void Pumpen(Func<bool> bis, int ms)
		{
			var uhr = Stopwatch.StartNew();
			while (!bis() && uhr.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(2);
			}
		}

		// 16-Bit-PCM mit dem üblichen 44-Byte-Kopf
		string WavSchreiben(string name, int kanäle, int rate, int frames, Func<int, int, double> wert)
		{
			string pfad = Path.Combine(ordner, name);
			using (var w = new BinaryWriter(File.Create(pfad)))
			{
				// Data size is frames × channels × 2 bytes; the RIFF size of 36 + data covers
				// everything after the first 8 header bytes. Stereo at 44100 Hz gives a byte rate
				// of 176400 and a block align of 4.
				int daten = frames * kanäle * 2;
				w.Write("RIFF".ToCharArray()); w.Write(36 + daten); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)kanäle); w.Write(rate); w.Write(rate * kanäle * 2);
				w.Write((short)(kanäle * 2)); w.Write((short)16); w.Write("data".ToCharArray()); w.Write(daten);
				for (int i = 0; i < frames; i++)
					for (int k = 0; k < kanäle; k++)
						w.Write((short)wert(i, k));
			}
			return pfad;
		}

		static short[] WavLesen(string pfad)
		{
			var format = new FileFormat.Wave.WavFileFormat();
			format.WAV_Format_lesen(pfad);
			byte[] b = File.ReadAllBytes(pfad);
			// WaveLength counts bytes, so it is halved to get 16-bit samples, which are copied
			// from offset WaveBeginn.
			var werte = new short[format.WaveLength / 2];
			Buffer.BlockCopy(b, format.WaveBeginn, werte, 0, werte.Length * 2);
			return werte;
		}

		/// <summary>
		/// The left channel peaks at 8000 and the right at 3000; PegelUndNormalisieren relies on
		/// this ratio.
		/// </summary>
		static double Ton(int i, int k) { return k == 0 ? 8000 * Math.Sin(i * 0.05) : 3000 * Math.Sin(i * 0.011); }

		void Öffnen(string pfad, params string[] danach)
		{
			// The file name is preset on the private dialog, so the queued "Open" only has to
			// confirm it.
			Feld<OpenFileDialog>("openFileDialog_Wave").FileName = pfad;
			antworten.Enqueue("Open");
			foreach (string antwort in danach)
				antworten.Enqueue(antwort);
			Klick("menuItem_Datei_öffnen_Click");
		}

		string Filtern()
		{
			// "Save" accepts the proposed target name and "OK" closes the final message; the wait
			// lasts up to 20 s.
			antworten.Enqueue("Save");
			antworten.Enqueue("OK");
			Klick("button_Ausführen_Click");
			Pumpen(() => antworten.Count == 0, 20000);
			return Feld<SaveFileDialog>("saveFileDialog_Wave").FileName;
		}

		[Fact]
		public void StartFülltDieGeräteliste()
		{
			var geräte = Feld<ComboBox>("ComboBox_Geräte");
			// The device list must hold exactly one entry, already selected.
			Assert.Single(geräte.Items);
			Assert.Equal(0, geräte.SelectedIndex);
			Assert.NotNull(Feld<object>("Abspieler"));
		}

		[Fact]
		public void ÖffnenZeigtDasFormatUndSchließenNimmtEsZurück()
		{
			Öffnen(WavSchreiben("stereo.wav", 2, 44100, 20000, Ton));
			Assert.Equal("44100 Hz", Feld<StatusBarPanel>("statusBarPanel_Abtastrate").Text);
			Assert.Equal("16 Bit", Feld<StatusBarPanel>("statusBarPanel_Auflösung").Text);
			Assert.Equal("Stereo", Feld<StatusBarPanel>("statusBarPanel_MS").Text);
			Assert.EndsWith("stereo.wav", Feld<StatusBarPanel>("statusBarPanel_File").Text);
			Assert.Equal("0.09 ms", Feld<RadioButton>("radioButton_2").Text);
			Assert.True(Feld<Button>("button_Vorschau").Enabled);

			Klick("menuItem_Datei_schließen_Click");
			Assert.Equal("", Feld<StatusBarPanel>("statusBarPanel_File").Text);
			Assert.False(Feld<Button>("button_Vorschau").Enabled);
		}

		[Fact]
		public void FalschesFormatWirdAbgelehnt()
		{
			string falsch = WavSchreiben("22k.wav", 1, 22050, 5000, Ton);
			// A mono file at 22050 Hz must be refused with an error message, answered by "OK".
			Öffnen(falsch, "OK");
			Assert.Contains("Fehler", meldungen);
			Assert.False(Feld<Button>("button_Vorschau").Enabled);

			// eine geladene Datei bleibt geladen und wird gefiltert, wie sie ist
			Öffnen(WavSchreiben("stereo.wav", 2, 44100, 20000, Ton));
			// A second refused file must not unload the stereo file that is already open.
			Öffnen(falsch, "OK");
			Assert.True(Feld<Button>("button_Vorschau").Enabled);
			string ziel = Filtern();
			var format = new FileFormat.Wave.WavFileFormat();
			format.WAV_Format_lesen(ziel);
			Assert.Equal(2, format.Channels);
			Assert.Equal(44100, format.SamplesPerSecond);
			short[] aus = WavLesen(ziel);
			for (int i = 2048; i < 10000; i++)
				Assert.InRange(aus[2 * (i + 2048)] - (short)Ton(i, 0), -1, 1);
		}

		[Fact]
		public void VorschauLäuftUndZeigtPegel()
		{
			Öffnen(WavSchreiben("vorschau.wav", 2, 44100, 88200, Ton));
			var schieber = Feld<TrackBar>("trackBar_Vorschau");
			int anfang = schieber.Value;
			var spitze = typeof(Display.LevelMeter).GetField("SchleppAbsMerk1", BindingFlags.NonPublic | BindingFlags.Instance);
			Klick("button_Vorschau_Click");
			Assert.Equal("Stop", Feld<Button>("button_Vorschau").Text);
			Pumpen(() => false, 600);
			Assert.True((int)spitze.GetValue(Feld<Display.LevelMeter>("levelMeter")) > 0);
			// After 600 ms of playback the meter has a peak above 0, and the slider has moved on
			// by more than 4096.
			Assert.True(schieber.Value > anfang + 4096);
			// an eine Stelle springen und dort als Rauschprobe stehen bleiben
			Feld<CheckBox>("checkBox_Rauschprobe").Checked = true;
			schieber.Value = anfang + 40000;
			// Setting Value does not raise Scroll, so the handler is called directly.
			Klick("trackBar_Vorschau_Scroll");
			Pumpen(() => false, 300);
			Assert.Equal(anfang + 40000, schieber.Value);
			Klick("button_Vorschau_Click");
			Assert.Equal("Vorschau", Feld<Button>("button_Vorschau").Text);

			// ein Lesefehler hält die Vorschau an, ohne eine Filterung abzuschließen
			antworten.Enqueue("OK");
			Klick("button_Vorschau_Click");
			// Closing the window's private FileStream makes the next read fail; the queued "OK"
			// answers the resulting error message.
			Feld<FileStream>("Datei").Close();
			Pumpen(() => antworten.Count == 0, 5000);
			Pumpen(() => false, 300);
			Assert.Contains("Fehler", meldungen);
			Assert.Equal("Vorschau", Feld<Button>("button_Vorschau").Text);
		}

		[Fact]
		public void FilternOhneFilterGibtDieDateiWieder()
		{
			string quelle = WavSchreiben("quelle.wav", 2, 44100, 30000, Ton);
			Öffnen(quelle);
			string ziel = Filtern();
			Assert.EndsWith("quelle_gefiltert.wav", ziel);
			Assert.Contains("Fertig", meldungen);
			short[] aus = WavLesen(ziel);
			// Die Ausgabe ist um einen halben Block (2048 Frames) verzögert; der erste halbe Block
			// hat keinen Überlappungspartner und wird eingeblendet.
			for (int i = 2048; i < 20000; i++)
			{
				Assert.InRange(aus[2 * (i + 2048)] - (short)Ton(i, 0), -1, 1);
				Assert.InRange(aus[2 * (i + 2048) + 1] - (short)Ton(i, 1), -1, 1);
			}
		}

		[Fact]
		public void MonoNurRechts()
		{
			Öffnen(WavSchreiben("mono.wav", 2, 44100, 20000, Ton));
			// With Mono on and the left channel off, both output channels must equal the right
			// input channel.
			Feld<CheckBox>("checkBox_Mono").Checked = true;
			Feld<CheckBox>("checkBox_L").Checked = false;
			short[] aus = WavLesen(Filtern());
			for (int i = 2048; i < 10000; i++)
			{
				Assert.Equal(aus[2 * (i + 2048) + 1], aus[2 * (i + 2048)]);
				Assert.InRange(aus[2 * (i + 2048)] - (short)Ton(i, 1), -1, 1);
			}
		}

		[Fact]
		public void PegelUndNormalisieren()
		{
			Öffnen(WavSchreiben("leise.wav", 2, 44100, 20000, Ton));
			Feld<TrackBar>("trackBar_Pegel").Value = -12; // -6 dB
			short[] aus = WavLesen(Filtern());
			for (int i = 2048; i < 10000; i++)
				Assert.InRange(aus[2 * (i + 2048)] - (short)Ton(i, 0) * Math.Pow(10, -6 / 20.0), -1, 1);

			Öffnen(WavSchreiben("normal.wav", 2, 44100, 20000, Ton));
			Feld<CheckBox>("checkBox_Normalisieren").Checked = true;
			aus = WavLesen(Filtern());
			// die lauteste Stelle auf Vollaussteuerung, der rechte Kanal im selben Verhältnis
			Assert.InRange(aus.Max(w => Math.Abs((int)w)), 32767, 32768);
			Assert.InRange(Enumerable.Range(0, aus.Length / 2).Max(i => Math.Abs((int)aus[2 * i + 1])), 3000 * 32768 / 8000 - 50, 3000 * 32768 / 8000 + 50);

			// ein Ziel, das sich nicht anlegen lässt, lässt das Normalisieren nicht eingeschaltet
			Öffnen(WavSchreiben("wieder.wav", 2, 44100, 20000, Ton));
			Feld<CheckBox>("checkBox_Normalisieren").Checked = true;
			// A target in the missing subfolder "fehlt" cannot be created, which must end with an
			// error message.
			antworten.Enqueue("Name=" + Path.Combine(ordner, "fehlt", "x.wav"));
			antworten.Enqueue("Save");
			antworten.Enqueue("OK");
			Klick("button_Ausführen_Click");
			Pumpen(() => antworten.Count == 0, 5000);
			Assert.Contains("Fehler", meldungen);
			Feld<CheckBox>("checkBox_Normalisieren").Checked = false;
			// After the failed run, filtering with Normalisieren off must give unscaled samples.
			aus = WavLesen(Filtern());
			for (int i = 2048; i < 10000; i++)
				Assert.InRange(aus[2 * (i + 2048)] - (short)Ton(i, 0), -1, 1);
		}

		[Fact]
		public void QuelleAlsZielWirdAbgelehnt()
		{
			string quelle = WavSchreiben("quelle.wav", 2, 44100, 20000, Ton);
			Öffnen(quelle);
			byte[] vorher = File.ReadAllBytes(quelle);
			// The source is chosen as its own target: the first "OK" answers the overwrite
			// question, the second the error. The source bytes must stay unchanged.
			antworten.Enqueue("Name=" + quelle);
			antworten.Enqueue("Save");
			antworten.Enqueue("OK"); // überschreiben?
			antworten.Enqueue("OK");
			Klick("button_Ausführen_Click");
			Pumpen(() => antworten.Count == 0, 5000);
			Assert.Contains("Fehler", meldungen);
			Assert.Equal(vorher, File.ReadAllBytes(quelle));
			Assert.Equal("Ausführen", Feld<Button>("button_Ausführen").Text);
		}

		[Fact]
		public void AbbrechenLöschtDieTeildatei()
		{
			// 441000 frames are 10 s at 44100 Hz, long enough to still be in the analysing stage
			// after 300 ms.
			Öffnen(WavSchreiben("lang.wav", 2, 44100, 441000, Ton));
			Feld<CheckBox>("checkBox_Normalisieren").Checked = true;
			antworten.Enqueue("Save");
			Klick("button_Ausführen_Click");
			string ziel = Feld<SaveFileDialog>("saveFileDialog_Wave").FileName;
			Pumpen(() => false, 300);
			Assert.Equal("Abbrechen", Feld<Button>("button_Ausführen").Text);
			Assert.Equal("Analysieren", Feld<StatusBarPanel>("statusBarPanel_Status").Text);
			Assert.True(File.Exists(ziel));
			// A second click while the run is going cancels it and must delete the partial target
			// at once.
			Klick("button_Ausführen_Click");
			Assert.False(File.Exists(ziel));
			Assert.Equal("Ausführen", Feld<Button>("button_Ausführen").Text);

			// ein Lesefehler bricht ebenso ab
			antworten.Enqueue("Save");
			antworten.Enqueue("OK");
			Klick("button_Ausführen_Click");
			Pumpen(() => false, 300);
			// A read error during a run must be reported, end without "Fertig", remove the target
			// and enable the settings again.
			Feld<FileStream>("Datei").Close();
			Pumpen(() => antworten.Count == 0, 5000);
			Pumpen(() => false, 300);
			Assert.Contains("Fehler", meldungen);
			Assert.DoesNotContain(meldungen, m => m.Contains("Fertig"));
			Assert.False(File.Exists(ziel));
			Assert.Equal("Ausführen", Feld<Button>("button_Ausführen").Text);
			Assert.True(Feld<TabControl>("tabControl_Einstellung").Enabled);

			// nach den Abbrüchen beim Analysieren wird ohne Normalisieren nicht mehr normalisiert
			Öffnen(WavSchreiben("quelle.wav", 2, 44100, 20000, Ton));
			short[] aus = WavLesen(Filtern());
			for (int i = 2048; i < 10000; i++)
				Assert.InRange(aus[2 * (i + 2048)] - (short)Ton(i, 0), -1, 1);
		}

		[Fact]
		public void EinstellungenSpeichernAnwendenUndBehalten()
		{
			Öffnen(WavSchreiben("platte.wav", 2, 44100, 20000, Ton));
			var name = Feld<TextBox>("textBox_Einstellung");
			var dämpfung = Feld<TrackBar>("trackBar_Dämpfung");
			// Saving before any name has been entered must give an error.
			antworten.Enqueue("OK");
			Klick("button_einstellung_speichern_Click");
			Assert.Contains("Fehler", meldungen);

			dämpfung.Value = 30;
			name.Text = "Platte";
			Klick("button_einstellung_speichern_Click");
			dämpfung.Value = 5;
			var liste = Feld<ListBox>("listBox_Einstellung");
			liste.SelectedItem = "Platte";
			Klick("button_Anwenden_Click");
			Assert.Equal(30, dämpfung.Value);
			Assert.Equal("In Anwendung: Platte", Feld<Label>("label_Einstellung").Text);

			// Beenden sichert die Einstellungen; das nächste Fenster liest sie wieder.
			form.Close();
			using (var neu = new Form1())
			{
				neu.Show();
				liste = Feld<ListBox>("listBox_Einstellung", neu);
				Assert.Equal(new object[] { "Platte" }, liste.Items.Cast<object>());
				liste.SelectedItem = "Platte";
				Klick("button_einstellung_löschen_Click", neu);
				Assert.Empty(liste.Items);
			}
			// After the deletion and disposal of the second window, the file must hold an empty
			// list.
			using (var datei = File.OpenRead("Vorgaben.data"))
				Assert.Empty((ArrayList)new BinaryFormatter().Deserialize(datei));
		}

		[Fact]
		public void AndereAbtastrateWirdNichtAngewendet()
		{
			Öffnen(WavSchreiben("44k.wav", 2, 44100, 20000, Ton));
			var dämpfung = Feld<TrackBar>("trackBar_Dämpfung");
			dämpfung.Value = 30;
			Feld<TextBox>("textBox_Einstellung").Text = "44k";
			Klick("button_einstellung_speichern_Click");
			// A setting saved for 44100 Hz must be refused for a 48000 Hz file, and the slider
			// keeps its value of 5.
			Öffnen(WavSchreiben("48k.wav", 2, 48000, 20000, Ton));
			dämpfung.Value = 5;
			Feld<ListBox>("listBox_Einstellung").SelectedItem = "44k";
			antworten.Enqueue("OK");
			Klick("button_Anwenden_Click");
			Assert.Contains("Fehler", meldungen);
			Assert.Equal(5, dämpfung.Value);
		}

		[Fact]
		public void InfoÖffnetSichJedesMal()
		{
			Klick("menuItem_Hilfe_Info_Click");
			var info = Feld<Form>("info");
			Assert.True(info.Visible);
			info.Close();
			// After Close, a second Info click must show a visible window again.
			Klick("menuItem_Hilfe_Info_Click");
			Assert.True(Feld<Form>("info").Visible);
			Feld<Form>("info").Close();
		}
	}
}
