/*
 * Holds one named set of processing settings as fields with defaults and plain properties, and
 * [Serializable] lets runtime serialization write the whole object out and read it back. Only two
 * setters do more than store: Filterschwelle copies its input, and only while Einfrieren is true,
 * and EQ_GriffWerte copies its input into a new two-column array.
 */
using System;

namespace Rillenputz
{
	[Serializable()]
	public class Einstellung
	{
		private string name = "";
		private int abtastrate = 0;
		public string Name { get { return name; } set { name = value; } }
		public int Abtastrate { get { return abtastrate; } set { abtastrate = value; } }

		private bool mono = true, rechtsAufMono = true, linksAufMono = true;
		public bool Mono { get { return mono; } set { mono = value; } }
		public bool RechtsAufMono { get { return rechtsAufMono; } set { rechtsAufMono = value; } }
		public bool LinksAufMono { get { return linksAufMono; } set { linksAufMono = value; } }

		private bool deklicker_Ein = true;
		public bool Deklicker_Ein { get { return deklicker_Ein; } set { deklicker_Ein = value; } }

		private int deklickerEmpfindlichkeit = 0;
		private int knacklänge = 0;
		public int DeklickerEmpfindlichkeit { get { return deklickerEmpfindlichkeit; } set { deklickerEmpfindlichkeit = value; } }
		public int Knacklänge { get { return knacklänge; } set { knacklänge = value; } }

		private int rauschdämpfung = 0;
		private int denoiserSchwelleRegler = 0;
		public int Rauschdämpfung { get { return rauschdämpfung; } set { rauschdämpfung = value; } }
		public int DenoiserSchwelleRegler { get { return denoiserSchwelleRegler; } set { denoiserSchwelleRegler = value; } }

		private int steilheit = 0, anstieg = 0, abfall = 0, glätten = 0;
		public int Steilheit { get { return steilheit; } set { steilheit = value; } }
		public int Anstieg { get { return anstieg; } set { anstieg = value; } }
		public int Abfall { get { return abfall; } set { abfall = value; } }
		public int Glätten { get { return glätten; } set { glätten = value; } }

		private bool klicks = true, denoiser_Ein = true, einfrieren = true, rauschen = true,
			schellack = true;
		public bool Klicks { get { return klicks; } set { klicks = value; } }
		public bool Denoiser_Ein { get { return denoiser_Ein; } set { denoiser_Ein = value; } }
		public bool Einfrieren { get { return einfrieren; } set { einfrieren = value; } }
		public bool Rauschen { get { return rauschen; } set { rauschen = value; } }
		public bool Schellack { get { return schellack; } set { schellack = value; } }

		private double[] filterschwelle = null;
		public double[] Filterschwelle
		{
			get { return filterschwelle; }
			set
			{
				// The threshold array is copied only while Einfrieren is true; otherwise the
				// assignment is dropped and the previous array stays, so Einfrieren must be set
				// first.
				if (einfrieren)
				{
					filterschwelle = new double[value.Length];
					Array.Copy(value, filterschwelle, value.Length);
				}
			}
		}

		/// <summary>
		/// EQ_Ein and Normalisieren are the only switches that start off false.
		/// </summary>
		private bool eq_ein = false;
		public bool EQ_Ein { get { return eq_ein; } set { eq_ein = value; } }

		private double[,] eq_Griffwerte = null;
		/// <summary>
		/// The getter returns the stored copy itself, so changes made through it alter these
		/// settings.
		/// </summary>
		public double[,] EQ_GriffWerte
		{
			get { return eq_Griffwerte; }
			set
			{
				// Assumes two columns, with Length/2 rows: a 23×2 handle table has Length 46 and
				// becomes a new 23×2 array. Array.Copy copies the elements in row order, so the
				// caller's array is not shared.
				eq_Griffwerte = new double[value.Length / 2, 2];
				Array.Copy(value, eq_Griffwerte, value.Length);
			}
		}

		private double pegel = 0;
		private bool normalisieren = false;
		public double Pegel { get { return pegel; } set { pegel = value; } }
		public bool Normalisieren { get { return normalisieren; } set { normalisieren = value; } }
	}
}
