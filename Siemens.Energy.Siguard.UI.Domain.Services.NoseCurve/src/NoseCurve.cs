using Siemens.Energy.Siguard.UI.Domain.Services.ComplexLibrary;
using Siemens.Energy.Siguard.UI.Domain.Services.Interfaces.Types;
using Siemens.Energy.Siguard.UI.SSIManagedLibrary;
using IXSig = Siemens.Energy.Siguard.UI.SSIManagedLibrary.IxChannelData;

namespace Siemens.Energy.Siguard.UI.Domain.Services.NoseCurve
{
	public class NoseCurve
	{
		static private readonly double sqrt3 = System.Math.Sqrt(3.0);
		// 2*PI/360
		static readonly private double ang2rad = 0.017453292519943295;

		/***********************************************************************************/
		// Constructor is private because all the methods are static
		private NoseCurve() {}

		/***********************************************************************************/
		public static int Calc ( IXSig V0, IXSig V1, IXSig I0, IXSig I1, ref NoseCurveData nc )
		{
			Complex[] V = new Complex[2];
			Complex[] I = new Complex[2];
			// Pop is the operational power [W]
			double Pop = 0.0;
			// Vop is the operational bus bar voltage [V]
			double Vop = 0.0;
			int res = 0;
			// nose curve data
			double[,] caData = nc.CurveValuePairs;
			// gather complex data, angles in radians
			V[0] = new Complex(V0.Value, V0.Angle * ang2rad);
			V[1] = new Complex(V1.Value, V1.Angle * ang2rad);
			I[0] = new Complex(I0.Value, I0.Angle * ang2rad);
			I[1] = new Complex(I1.Value, I1.Angle * ang2rad);
			// run the calculation
			res = Calc(V, I, ref caData, ref Pop, ref Vop);
			// Set nose curve operational values
			nc.OperationalPower.Value = Pop;
			// Both operational values take the timestamp of the far-end voltage channel.
			nc.OperationalPower.Time = V1.Time;
			nc.OperationalVoltage.Value = Vop;
			nc.OperationalVoltage.Time = V1.Time;
			// put Curve into the nc structure, no need to redo it for the operational values
			nc.CurveValuePairs = caData;
			// all done
			return res;
		}


		/***********************************************************************************/
		public static int Calc(IXSig V0, IXSig I0, double ROhm, double XOhm, double GMicroSiemens, double BMicroSiemens, ref NoseCurveData nc)
		{
			Complex[] V = new Complex[2];
			Complex[] I = new Complex[2];
			// Calculated half of the line impedance and shunt admittance parameters
			Complex VGap = new Complex(GMicroSiemens / (2.0 * 1000000), BMicroSiemens / (2.0 * 1000000), true);
			Complex VImp = new Complex(ROhm, XOhm, true);
			// Pop is the operational power [W]
			double Pop = 0.0;
			// Vop is the operational bus bar voltage [V]
			double Vop = 0.0;
			int res = 0;
			// nose curve data
			double[,] caData = nc.CurveValuePairs;
			// gather complex data
			V[0] = new Complex(V0.Value, V0.Angle * ang2rad);
			I[0] = new Complex(I0.Value, I0.Angle * ang2rad);
			// The far end is derived from a pi model with half the shunt admittance at each end:
			// the series current is I0 minus the near shunt current, and I1 is the far shunt
			// current minus I0.
			V[1] = V[0] - (I[0] - V[0] * VGap) * VImp;
			I[1] = (V[0] + V[1]) * VGap - I[0];
			// run the calculation
			res = Calc(V, I, ref caData, ref Pop, ref Vop);
			// Set nose curve operational values
			nc.OperationalPower.Value = Pop;
			// Here the only measured end supplies the timestamp.
			nc.OperationalPower.Time = V0.Time;
			nc.OperationalVoltage.Value = Vop;
			nc.OperationalVoltage.Time = V0.Time;
			// put Curve into the nc structure, no need to redo it for the operational values
			nc.CurveValuePairs = caData;
			// all done
			return res;
		}

		private static int Calc(Complex[] V, Complex[] I, ref double[,] Curve, ref double Pop, ref double Vop)
		{
			int n = 0;
			int MaxSteps = 0;
			// Make variables necessary for calculation
			// magnitude of V[0]
			double VMag = 0;
			double t = 0.0;
			Complex VGap = new Complex();
			Complex VImp = new Complex();
			Complex VLoad = new Complex();
			// Temporary variables used in calcuation
			Complex ic = new Complex(0.0, 0.0);
			Complex it = new Complex(0.0, 0.0);
			Complex temp = new Complex();
			Complex temp1 = new Complex();
			// calculate operational power loss
			// complex operator conjugates the 2nd term of the expression on the RHS (conjugate(a) = a.real - a.imag)
			// "complex.real" operator returns the real part of complex number
			Complex Sop = 3.0 * V[1] * Complex.cnjg(I[1]);
			// Pop set to the real value
			Pop = Complex.real(Sop);
			// Vop set to the mag of the nominal voltage
			Vop = V[1].mag;
			// number of steps
			MaxSteps = Curve.GetLength(0);
			// check if V0 = V1
			Complex temp2 = V[0] * V[0] - V[1] * V[1];
			// use mag of complex number to see if it is 0
			if (temp2.mag == 0)
			{
				// V00 = V01
				return 0;
			}
			// Switch V0 & I0 from side 0 to side 1
			Complex IStar = (I[0] * V[0] - I[1] * V[1]) / temp2;
			Complex VStar = (I[1] * V[0] - I[0] * V[1]) / temp2;
			// calculate RL
			double rl = Complex.real(-1.0 / VStar);
			double xl = Complex.imag(-1.0 / VStar);
			// reactive power unit : VARs
			double Qop = Complex.imag(-1.0 * (IStar + VStar)) / 100.0 * System.Math.PI;
			// active power unit : Watts
			double Pop1 = Complex.real(-1.0 * (IStar + VStar));
			

			// Complexed impedance value
			VImp = -1.0 / (IStar);
			// Complexed admittance value
			VGap = 1.0 / (IStar + VStar);
			// [S]=[S1]-1/[R]
			temp = VGap - (1.0 / VStar);
			// [V']=[V0]x[S]x[S1]^-1
			temp1 = VGap / temp;
			VLoad = V[0] * temp1;
			// Load current
			it = I[1] / V[1];
			// [I]=[S]^-1x[I0]
			temp1 = (-1.0 * IStar) / it;
			// ic sets the load step per unit t. At t = 0 the curve starts at zero power and the
			// full no-load voltage.
			ic = it * temp1.mag;
			// (Higher steps at higher currents)
			double x = 2.0 / MaxSteps;
			double logarithmic = 101.0;
			double power = System.Math.Pow(logarithmic, x);
			// The first half of the rows uses linear steps t = 2n/MaxSteps, reaching 1.0 at n =
			// MaxSteps/2. The rest multiplies t by 101^(2/MaxSteps), so t grows about 101-fold by
			// the end. For example, with MaxSteps = 100, t goes 0.02, 0.04 … 1.0, then grows by
			// about 1.0967 per row.
			for (n = 0; n < (MaxSteps - 1); n++)
			{
				if (n <= (MaxSteps / 2))
				{
					t = 2.0 * n / MaxSteps;
				}
				else
				{
					t = t * power;
				}
				it = ic * t;
				temp1 = new Complex(1.0, 0.0) + VImp * it;
				// The bus voltage magnitude is the no-load voltage divided by the series-drop
				// factor, so it falls as it grows.
				VMag = VLoad.mag / temp1.mag;
				Curve[n, 1] = VMag;
				// Complex.real returns the real part of the complex number
				Curve[n, 0] = 3 * VMag * VMag * Complex.real(it);
			}
			// The last row is always set to (0, 0), and the returned count MaxSteps includes it.
			// Curve must have at least one row, or this index fails.
			Curve[n, 1] = 0;
			Curve[n, 0] = 0;
			n++;
			// return number of steps with points in curve
			return n;
		}
	}
}
