/*
 * Pairs a Double Value with an isActive flag; a default LiNo is inactive with Value 0.
 */
using System;

namespace Siemens.Energy.Siguard.Engineer.Common.Interfaces
{
    public struct LiNo
    {
        public bool isActive;
        public Double Value;
    }
}
