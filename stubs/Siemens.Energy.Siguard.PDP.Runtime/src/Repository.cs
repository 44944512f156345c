// Stand-in for the native PDP runtime: the function repository of the formula (class B and C) channels. Each function
// takes its inputs as channels with one value (analog and digital as real numbers, phasors as complex numbers) and a
// factor, and gives one value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;

namespace Siemens.Energy.Siguard.PDP.Runtime
{
    public struct Function
    {
        public enum eID
        {
            Sum = 1,             // factor * (P1 + P2 + ...)
            Difference = 2,      // factor * (P1 - P2)
            Product = 3,         // factor * P1 * P2
            Quotient = 4,        // factor * P1 / P2
            ApplyAngle = 5,      // factor * P1 turned by the angle P2 (degrees)
            AngleDifference = 6, // factor * (angle of P1 - angle of P2), degrees in -180..180
            Magnitude = 7,       // factor * |P1|
            Greater = 8          // |P1| > |P2| (digital)
        }

        public eID Id;

        public string Name()
        {
            return Id.ToString();
        }

        public CChannel Calculate(List<CChannel> args, float factor)
        {
            Complex[] p = args.Select(arg => arg.Type == CChannel.EType.Phasor
                ? Complex.FromPolarCoordinates(arg.Values[0].Value, arg.Values[0].Angle * Math.PI / 180)
                : new Complex(arg.Values[0].Value, 0)).ToArray();
            CChannel.EType type = args.Any(arg => arg.Type == CChannel.EType.Phasor) ? CChannel.EType.Phasor : CChannel.EType.Analog;
            Complex r;
            switch (Id)
            {
                case eID.Sum: r = p.Aggregate(Complex.Zero, (a, b) => a + b); break;
                case eID.Difference: r = p[0] - p[1]; break;
                case eID.Product: r = p[0] * p[1]; break;
                case eID.Quotient: r = p[0] / p[1]; break;
                case eID.ApplyAngle: r = p[0] * Complex.FromPolarCoordinates(1, p[1].Real * Math.PI / 180); type = CChannel.EType.Phasor; break;
                case eID.AngleDifference: r = Math.IEEERemainder((p[0].Phase - p[1].Phase) * 180 / Math.PI, 360); type = CChannel.EType.Analog; break;
                case eID.Magnitude: r = p[0].Magnitude; type = CChannel.EType.Analog; break;
                case eID.Greater: r = p[0].Magnitude > p[1].Magnitude ? 1 : 0; factor = 1; type = CChannel.EType.Digital; break;
                default: throw new NotSupportedException("unknown function " + Id);
            }
            r *= factor;
            long time = args.Max(arg => arg.Values[0].Time);
            return type == CChannel.EType.Phasor
                ? new CChannel(0, type, time, (float)r.Magnitude, (float)(r.Phase * 180 / Math.PI))
                : new CChannel(0, type, time, (float)r.Real, 0f);
        }
    }

    public unsafe struct Repository
    {
        private int m_Count;
        private static Repository* s_Instance;

        public static Repository* GetInstance()
        {
            if (null == s_Instance)
            {
                Array ids = Enum.GetValues(typeof(Function.eID));
                s_Instance = (Repository*)Marshal.AllocHGlobal(sizeof(Repository) + ids.Length * sizeof(Function));
                s_Instance->m_Count = ids.Length;
                for (int i = 0; i < ids.Length; i++)
                    Functions(s_Instance)[i].Id = (Function.eID)ids.GetValue(i);
            }
            return s_Instance;
        }

        /// <summary>
        /// The function with the id, or null.
        /// </summary>
        public static Function* GetFunction(Repository* p, Function.eID id)
        {
            for (int i = 0; i < p->m_Count; i++)
                if (Functions(p)[i].Id == id)
                    return Functions(p) + i;
            return null;
        }

        private static Function* Functions(Repository* p)
        {
            return (Function*)(p + 1);
        }
    }
}
