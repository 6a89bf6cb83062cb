using System;

namespace Filter
{
	public class Declicker
	{
		private double empfindlichkeit = 0;
		private int knacklänge = 0;
		private bool knacksHören = false;
		private bool ein = true;

		public double Empfindlichkeit
		{
			set
			{
				// Maps the slider value exponentially. Example: 100 gives e ≈ 2.718, and 0 gives
				// 1.
				empfindlichkeit = Math.Exp(value / 100);
			}
		}
		public int Knacklänge
		{
			set
			{
				knacklänge = value;
			}
		}
		public bool KnacksHören
		{
			set
			{
				knacksHören = value;
			}
		}
		public bool Ein
		{
			set
			{
				ein = value;
			}
		}

		public Declicker()
		{ }
	}
}
