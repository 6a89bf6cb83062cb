using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace Rillenputz.Tests
{
	public class Form1Test : IDisposable
	{
		readonly string ordner = Path.Combine(Path.GetTempPath(), "Rillenputz-" + Guid.NewGuid());
		readonly string alterOrdner = Environment.CurrentDirectory;
		readonly Form1 form;

		public Form1Test()
		{
			// Form1 liest Vorgaben.data aus dem Arbeitsordner; eine leere Liste erspart die Meldung.
			Directory.CreateDirectory(ordner);
			Environment.CurrentDirectory = ordner;
			using (var datei = File.Create("Vorgaben.data"))
				new BinaryFormatter().Serialize(datei, new ArrayList());
			form = new Form1();
		}

		public void Dispose()
		{
			form.Dispose();
			Environment.CurrentDirectory = alterOrdner;
			Directory.Delete(ordner, true);
		}

		object Feld(string name)
		{
			return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		void Klick(string handler)
		{
			typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		[Fact]
		public void StartFülltDieGeräteliste()
		{
			form.Show();
			var geräte = (ComboBox)Feld("ComboBox_Geräte");
			Assert.Single(geräte.Items);
			Assert.Equal(0, geräte.SelectedIndex);
			Assert.NotNull(Feld("Abspieler"));
			form.Close();
		}

		[Fact]
		public void InfoÖffnetSichJedesMal()
		{
			Klick("menuItem_Hilfe_Info_Click");
			var info = (Form)Feld("info");
			Assert.True(info.Visible);
			info.Close();
			Klick("menuItem_Hilfe_Info_Click");
			Assert.True(((Form)Feld("info")).Visible);
			((Form)Feld("info")).Close();
		}
	}
}
