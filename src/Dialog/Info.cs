/*
 * Shows an info window whose constructor builds a white, bordered label and an OK button, then
 * fills the label with a fixed usage notice; clicking OK closes the form.
 */
namespace Dialog
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Zusammenfassung für Info.
	/// </summary>
	public class Info : System.Windows.Forms.Form
	{

		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Label label_Text;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Info()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Must follow InitializeComponent, because label_Text is only created there and would
			// still be null before it.
			Text_Anzeigen();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit Dispose, not when called from
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Info));
			this.label_Text = new System.Windows.Forms.Label();
			this.button_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Text
			// 
			this.label_Text.BackColor = System.Drawing.Color.White;
			this.label_Text.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_Text.Location = new System.Drawing.Point(8, 8);
			this.label_Text.Name = "label_Text";
			this.label_Text.Size = new System.Drawing.Size(248, 80);
			this.label_Text.TabIndex = 0;
			this.label_Text.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(96, 96);
			this.button_OK.Name = "button_OK";
			this.button_OK.TabIndex = 1;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// Info
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(264, 125);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.label_Text);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Info";
			this.Text = "Info";
			this.ResumeLayout(false);

		}
		#endregion

		private void Text_Anzeigen()
		{
			// The label centers this text within its 248 by 80 pixel area.
			label_Text.Text = "Dieses Programm darf von Privatleuten uneingeschränkt genutzt, kopiert und weiterverschenkt werden. Jede kommerzielle Nutzung ist verboten!!!        PriroVan";
		}
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// This handler is attached to the OK button's Click event in InitializeComponent.
			this.Close();
		}
	}
}
