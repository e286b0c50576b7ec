/*
 * Computes a dew point in Celsius from T in Celsius and RH in percent. The actual vapour pressure
 * is RH/100 of the saturation value at T. The solver then finds the temperature whose saturation
 * value equals that pressure.
 */
using System;

namespace K2000DFB {
	class DewPoint {
		private readonly double CtoK = 273.15;
		private readonly double KtoC = -273.15;

		private readonly double n1 = 1167.0521452767;
		private readonly double n6 = 14.91510861353;

		private readonly double n2 = -724213.16703206;
		private readonly double n7 = -4823.2657361591;

		private readonly double n3 = -17.073846940092;
		private readonly double n8 = 405113.40542057;

		private readonly double n4 = 12020.82470247;
		private readonly double n9 = -0.23855557567849;

		private readonly double n5 = -3232555.0322333;
		private readonly double n10 = 650.17534844798;

		internal DewPoint() {
			this.T = double.NaN;
			this.RH = double.NaN;
		}

		internal DewPoint(double T,double RH) {
			this.T = T;
			this.RH = RH;
		}

		/// <summary>
		/// Only checks for NaN; Compute does not call it.
		/// </summary>
		internal bool isValid {
			get { return !double.IsNaN(T) && !double.IsNaN(RH); }
		}

		internal double T {
			get; set;
		}
		internal double RH {
			get; set;
		}

		/// <summary>
		/// At RH 100 the target equals pvsWater at the start point, so the first step does not move
		/// and the result is T itself.
		/// </summary>
		internal double Compute() {
			return solve(RH/100.0 * pvsWater(T + CtoK), T + CtoK) + KtoC;
		}

		private double pvsWater(double T) {
			double teta = T + n9/(T - n10);
			double A = (teta + n1)*teta + n2;
			double B = (n3*teta + n4)*teta + n5;
			double C = (n6*teta + n7)*teta + n8;
			double X = 2.0*C/(-B + Math.Sqrt(B * B - 4.0*A*C));
			double XX = X * X;
			return XX * XX * 1e6;
		}

		/// <summary>
		/// Takes secant steps with a forward difference of x/1000 until the relative change is
		/// below 0.0001. Returns NaN if it has not converged after twelve steps.
		/// </summary>
		private double solve(double y, double x0) {
			double x = x0;
			int maxIt = 10;
			int n = 0;
			double xNext = 0;
			while (true) {
				double dx = x / 1000.0;
				double pvs0 = pvsWater(x);
				xNext = x + dx * (y - pvs0) / (pvsWater(x + dx) - pvs0);
				if (Math.Abs((xNext - x) / xNext) < 0.0001) return xNext;
				if (n > maxIt) { xNext = double.NaN; break; }
				x = xNext;
				n++;
			}
			return xNext;
		}
	}
}
