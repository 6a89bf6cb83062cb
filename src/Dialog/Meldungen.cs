using System.Windows.Forms;

namespace Dialog
{
	#region Klasse Meldungen

	/// <summary>
	/// Die Klasse "Meldungen" zeigt Meldungen und Abfragen in einer MessageBox an
	/// </summary>
	public class Meldungen
	{
		#region Statische Methoden

        /// <summary>
        /// zeigt den im Text definierten Inhalt in MessageBox an
        /// </summary>
        /// <param name="Text">Meldungstext</param>
        /// <param name="Art">0 für Fehlermeldung; 1 für Ja/Nein Dialog; 2 für Ja/Nein/Abbrechen Dialog</param>
        public static DialogResult Meldung(string Text, int Art) {
            // new DialogResult() is 0, which is DialogResult.None; any other value of Art returns
            // it without showing a box.
            DialogResult Ok=new DialogResult();
            switch (Art) {
                case 0:
                    Ok = MessageBox.Show(null, Text, "Fehler",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                case 1:
                    Ok = MessageBox.Show(null, Text, "Achtung",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2);
                    break;
                case 2:
                    Ok = MessageBox.Show(null, Text, "Achtung",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button3);
                    break;
            }
            return Ok;
        }
		#endregion
	}

	#endregion
}
