/*
 * Holds one gradient stop: a numeric position paired with a color.
 */
using System.Drawing;

namespace Siemens.Energy.Siguard.Engineer.Domain.Services
{
	public class GradientPoint
	{
		private double _point;
		public double Point
		{
			get { return _point; }
			set { _point = value; }
		}

		private Color _color;
		public Color Color
		{
			get { return _color; }
			set { _color = value; }
		}
	}
}
