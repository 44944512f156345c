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
        // the functions of the PDP configuration (<Functions>), by their functionID
        public enum eID
        {
            PhasorSum = 1,         // A + B
            PhasorDifference = 2,  // A - B
            ApplyAngle = 5,        // A turned by the angle b (degrees)
            ActivePower3 = 12,     // Re(V1 I1* + V2 I2* + V3 I3*)
            ReactivePower3 = 13,   // Im(V1 I1* + V2 I2* + V3 I3*)
            ApparentPower3 = 14,   // |V1 I1* + V2 I2* + V3 I3*|
            PositiveSequence = 15, // (A + a B + a² C) / 3, a = 1 at 120 degrees
            NegativeSequence = 16, // (A + a² B + a C) / 3
            ZeroSequence = 17,     // (A + B + C) / 3
            Product = 18,          // a * b
            Quotient = 19,         // a / b
            Sum = 20,              // a + b
            PowerSystemState = 22  // sum of the inputs
        }

        public eID Id;

        public string Name()
        {
            return Id.ToString();
        }

        /// <summary>
        /// The function of the inputs, times the factor (digital results are not scaled).
        /// </summary>
        public CChannel Calculate(List<CChannel> args, float factor)
        {
            Complex[] p = args.Select(arg => arg.Type == CChannel.EType.Phasor
                ? Complex.FromPolarCoordinates(arg.Values[0].Value, arg.Values[0].Angle * Math.PI / 180)
                : new Complex(arg.Values[0].Value, 0)).ToArray();
            Complex a = Complex.FromPolarCoordinates(1, 2 * Math.PI / 3);
            // the complex power V I* summed over the (V, I) input pairs
            Complex s = Enumerable.Range(0, p.Length / 2).Aggregate(Complex.Zero, (sum, i) => sum + p[2 * i] * Complex.Conjugate(p[2 * i + 1]));
            CChannel.EType type = CChannel.EType.Analog;
            Complex r;
            switch (Id)
            {
                case eID.PhasorSum: r = p[0] + p[1]; type = CChannel.EType.Phasor; break;
                case eID.PhasorDifference: r = p[0] - p[1]; type = CChannel.EType.Phasor; break;
                case eID.ApplyAngle: r = p[0] * Complex.FromPolarCoordinates(1, p[1].Real * Math.PI / 180); type = CChannel.EType.Phasor; break;
                case eID.ActivePower3: r = s.Real; break;
                case eID.ReactivePower3: r = s.Imaginary; break;
                case eID.ApparentPower3: r = s.Magnitude; break;
                case eID.PositiveSequence: r = (p[0] + a * p[1] + a * a * p[2]) / 3; type = CChannel.EType.Phasor; break;
                case eID.NegativeSequence: r = (p[0] + a * a * p[1] + a * p[2]) / 3; type = CChannel.EType.Phasor; break;
                case eID.ZeroSequence: r = (p[0] + p[1] + p[2]) / 3; type = CChannel.EType.Phasor; break;
                case eID.Product: r = p[0] * p[1]; break;
                case eID.Quotient: r = p[0] / p[1]; break;
                case eID.Sum: r = p[0] + p[1]; break;
                case eID.PowerSystemState: r = p.Aggregate(Complex.Zero, (x, y) => x + y); break;
                default: throw new NotSupportedException("unknown function " + Id);
            }
            r *= factor;
            long time = args.Select(arg => arg.Values[0].Time).DefaultIfEmpty().Max();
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
