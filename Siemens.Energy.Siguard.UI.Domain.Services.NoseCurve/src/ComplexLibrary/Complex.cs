using Num = System.Numerics.Complex;

namespace Siemens.Energy.Siguard.UI.Domain.Services.ComplexLibrary
{
	/// <summary>
	/// Complex number for the nose-curve calculation, kept in a System.Numerics.Complex.
	/// The two-value constructor takes magnitude and angle in radians.
	/// </summary>
	public struct Complex
	{
		private readonly Num c;

		private Complex(Num value)
		{
			c = value;
		}

		public Complex(double mag, double angleRad)
		{
			c = Num.FromPolarCoordinates(mag, angleRad);
		}

		// cartesian: real and imaginary part, else magnitude and angle in radians
		public Complex(double a, double b, bool cartesian)
		{
			c = cartesian ? new Num(a, b) : Num.FromPolarCoordinates(a, b);
		}

		public double mag
		{
			get { return c.Magnitude; }
		}

		public static double real(Complex a) { return a.c.Real; }
		public static double imag(Complex a) { return a.c.Imaginary; }
		public static Complex cnjg(Complex a) { return new Complex(Num.Conjugate(a.c)); }

		public static Complex operator +(Complex a, Complex b) { return new Complex(a.c + b.c); }
		public static Complex operator -(Complex a, Complex b) { return new Complex(a.c - b.c); }
		public static Complex operator *(Complex a, Complex b) { return new Complex(a.c * b.c); }
		public static Complex operator *(double a, Complex b) { return new Complex(a * b.c); }
		public static Complex operator *(Complex a, double b) { return new Complex(a.c * b); }
		public static Complex operator /(Complex a, Complex b) { return new Complex(a.c / b.c); }
		public static Complex operator /(double a, Complex b) { return new Complex(a / b.c); }
	}
}
