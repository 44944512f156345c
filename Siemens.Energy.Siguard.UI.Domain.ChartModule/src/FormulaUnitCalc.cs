using Siemens.Energy.Siguard.UI.Domain.ChartModule.Types;
using System.Collections.Generic;

namespace Siemens.Energy.Siguard.UI.Domain.ChartModule
{
    /// <summary>
    /// Works on unit ids in unitList, where index 0 is the E input, index 1 is F and index 2 is G.
    /// GetResultUnitId and CheckParameterUnits must be kept in step when a function id is added.
    /// </summary>
    class FormulaUnitCalc
    {
        #region Public Calculation Methods

        /// <summary>
        /// Returns the unit id of the formula result, or UL_NO_UNIT when the inputs do not fit. The
        /// list must hold as many entries as the case reads: one for ids 4 and 5, three for 15 to
        /// 17, two for the rest. None for 22. A shorter list makes the indexer throw.
        /// </summary>
        public static int GetResultUnitId(int funcId, List<int> unitList)
        {
            // Trace.Assert is also compiled into release builds. Once it has reported, execution
            // goes on into the switch, where an unknown id reaches default and returns UL_NO_UNIT.
            if( funcId > 34)
            {
                // Every function Id, not within the Assert, has to be within unit calculation with each E/F value combination
                System.Diagnostics.Trace.Assert(false, "For this function Id no unit calculation is implemented.");   
            }

            //handle the parameter count and units to determine the result unit
            switch (funcId)
            {
                //handle special functions
                case 1: //E+F
                    // Both inputs must carry the same temperature unit. E=°C and F=°C give °C,
                    // while E=°C and F=°F give no unit.
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //F = °C
                            {
                                return (int)UnitListEnum.UL_DEGREE_CENTIGRADE;  // A = °C
                            }
                            return (int)UnitListEnum.UL_NO_UNIT;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //F = °F
                            {
                                return (int)UnitListEnum.UL_DEGREE_FAHRENEIT;   // A = °F
                            }
                            return (int)UnitListEnum.UL_NO_UNIT;
                        default:  
                            return (int)UnitListEnum.UL_NO_UNIT;
                    }
                case 2: //E-F
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //F = °C
                            {
                                return (int)UnitListEnum.UL_DEGREE_CENTIGRADE;  // A = °C
                            }
                            return (int)UnitListEnum.UL_NO_UNIT;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //F = °F
                            {
                                return (int)UnitListEnum.UL_DEGREE_FAHRENEIT;   // A = °F
                            }
                            return (int)UnitListEnum.UL_NO_UNIT;
                        default:
                            return (int)UnitListEnum.UL_NO_UNIT;
                    }
                // Only E is read, so the result always takes E's temperature unit. Any other E
                // gives no unit.
                case 4: //E => °C or °F
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            return (int)UnitListEnum.UL_DEGREE_CENTIGRADE;  // A = °C
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            return (int)UnitListEnum.UL_DEGREE_FAHRENEIT;   // A = °F
                        default:
                            return (int)UnitListEnum.UL_NO_UNIT;
                    }
                // Like case 4, the result follows E's unit and F is not read.
                case 5: // E => K
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            return (int)UnitListEnum.UL_DEGREE_CENTIGRADE;  // A = °C
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            return (int)UnitListEnum.UL_DEGREE_FAHRENEIT;   // A = °F
                        default:
                            return (int)UnitListEnum.UL_NO_UNIT;
                    }
                // All three inputs must share one temperature unit. A single mismatch among E, F
                // and G gives no unit.
                case 15:
                case 16:
                case 17:
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //F = °C
                            {
                                if (unitList[2] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //G = °C
                                {
                                    return (int)UnitListEnum.UL_DEGREE_CENTIGRADE;  // A = °C
                                }
                                return (int)UnitListEnum.UL_NO_UNIT;
                            }
                            return (int)UnitListEnum.UL_NO_UNIT;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //F = °F
                            {
                                if (unitList[2] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //G = °F
                                {
                                    return (int)UnitListEnum.UL_DEGREE_FAHRENEIT;   // A = °F
                                }
                                return (int)UnitListEnum.UL_NO_UNIT;
                            }
                            return (int)UnitListEnum.UL_NO_UNIT;
                        default:
                            return (int)UnitListEnum.UL_NO_UNIT;
                    }
                // E without a unit is checked first, so that F's unit can be handed on. E=no unit
                // and F=3 give 3. E=no unit and F=20 give no unit, because 20 is above
                // MaxArithmeticUnitId.
                case 18:    //MUL => Compare unit depending on E value
                case 19:    //DIV => Compare unit depending on E value
                    if (unitList[0] == (int)UnitListEnum.UL_NO_UNIT) // E = No Unit
                    {
                        return GetUnitOfF(unitList);    // A = unit of F
                    }
                    if (!IsArithmeticUnit(unitList[0])) // E = no fitting Unit
                    {
                        return (int)UnitListEnum.UL_NO_UNIT;
                    }
                    // A unitless F keeps E's unit. F equal to E also keeps it, so E=5 and F=5 give
                    // 5.
                    if (unitList[1] == (int)UnitListEnum.UL_NO_UNIT || unitList[1] == unitList[0]) // F = no Unit or F = E
                    {
                        return unitList[0];    // A = unit of E
                    }
                    return (int)UnitListEnum.UL_NO_UNIT;    // F = no fitting Unit
                // Like MUL and DIV, a unitless F or F equal to E keeps E's unit. E=5 and F=5 give
                // 5.
                case 20:    //ADD => Compare unit depending on E value
                    if (unitList[0] == (int)UnitListEnum.UL_NO_UNIT) // E = No Unit
                    {
                        return GetUnitOfF(unitList);    // A = unit of F
                    }
                    if (!IsArithmeticUnit(unitList[0])) // E = no fitting Unit
                    {
                        return (int)UnitListEnum.UL_NO_UNIT;
                    }
                    if (unitList[1] == (int)UnitListEnum.UL_NO_UNIT || unitList[1] == unitList[0]) // F = no Unit or F = E
                    {
                        return unitList[0];    // A = unit of E
                    }
                    return (int)UnitListEnum.UL_NO_UNIT;
                // Follows ADD, except that F equal to E returns the fixed id 9 instead of E's
                // unit. E=3 and F=3 give 9, and E=3 with F unitless gives 3.
                case 21:
                    if (unitList[0] == (int)UnitListEnum.UL_NO_UNIT) // E = No Unit
                    {
                        return GetUnitOfF(unitList);    // A = unit of F
                    }
                    if (!IsArithmeticUnit(unitList[0])) // E = no fitting Unit
                    {
                        return (int)UnitListEnum.UL_NO_UNIT;
                    }
                    if (unitList[1] == (int)UnitListEnum.UL_NO_UNIT) // F = no Unit
                    {
                        return unitList[0];    // A = unit of E
                    }
                    if (unitList[1] == unitList[0]) // F = E
                    {
                        return 9;
                    }
                    return (int)UnitListEnum.UL_NO_UNIT;    // F = no fitting Unit
                // The inputs are not read, so the result is 9 whatever unitList holds, even an
                // empty list.
                case 22:
                    return 9;
                // Only F is read, yet the list still needs at least two entries.
                case 34:
                    return GetUnitOfF(unitList);    // A = unit of F

                // Ids with no case here, including 3, 6 to 14, 23 to 33, zero and negatives, give
                // no unit.
                default:
                    return (int)UnitListEnum.UL_NO_UNIT;
            }
        }

        /// <summary>
        /// check if the units of the parameters are matching to be used for calculation of this function
        /// </summary>
        /// <param name="funcId"></param>
        /// <param name="unitList"></param>
        /// <returns></returns>
        public static bool CheckParameterUnits(int funcId, List<int> unitList)
        {
            // Unknown ids reach default, which returns true, so their units are accepted without
            // any check.
            if (funcId > 34)
            {
                // Every function Id, not within the Assert, has to be within unit calculation with each E/F value combination
                System.Diagnostics.Trace.Assert(false, "For this function Id no unit calculation is implemented.");
            }

            switch (funcId)
            {
                case 1: //E+F
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //F = °C
                            {
                                return true;
                            }
                            return false;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //F = °F
                            {
                                return true;
                            }
                            return false;
                        default: //not equal to °C or °F, which means the units don't fit to perform this arithmetic
                            return false;
                    }
                case 2: //E-F
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //F = °C
                            {
                                return true;
                            }
                            return false;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //F = °F
                            {
                                return true;
                            }
                            return false;
                        default: //not equal to °C or °F, which means the units don't fit to perform this arithmetic
                            return false;
                    }
                // Only E is tested. F may carry any unit.
                case 4: //Temperature functions with input in C or F for output of C and F
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            // no check for F needed
                            return true;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            return true;
                        default:
                            return false;
                    }
                case 5: //Temperature functions with output in K
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            //no check for F needed
                            return true;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            return true;
                        default:
                            return false;
                    }
                // A mix of °C and °F is accepted here. GetResultUnitId has no case 7, so the
                // result of an accepted pair still has no unit.
                case 7: //ABS
                    switch (unitList[0])
                    {
                        //check F
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE://°C
                            switch (unitList[1])
                            {
                                case (int)UnitListEnum.UL_DEGREE_CENTIGRADE://°C
                                    return true;
                                case (int)UnitListEnum.UL_DEGREE_FAHRENEIT://°F
                                    return true;
                                default://is not °C or °F
                                    return false;
                            }
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT://°F
                            switch (unitList[1])
                            {
                                case (int)UnitListEnum.UL_DEGREE_CENTIGRADE://°C
                                    return true;
                                case (int)UnitListEnum.UL_DEGREE_FAHRENEIT://°F
                                    return true;
                                default://is not °C or °F
                                    return false;
                            }
                        default:
                            return false;
                    }
                case 15:
                case 16:
                case 17:
                    switch (unitList[0])
                    {
                        case (int)UnitListEnum.UL_DEGREE_CENTIGRADE: //E = °C
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //F = °C
                            {
                                if (unitList[2] == (int)UnitListEnum.UL_DEGREE_CENTIGRADE) //G = °C
                                {
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        case (int)UnitListEnum.UL_DEGREE_FAHRENEIT: //E = °F
                            if (unitList[1] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //F = °F
                            {
                                if (unitList[2] == (int)UnitListEnum.UL_DEGREE_FAHRENEIT) //G = °F
                                {
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        default:
                            return false;
                    }
                // Like DIV, ADD and 21, a unitless E is accepted with any F. Otherwise E must pass
                // IsArithmeticUnit.
                case 18://MUL
                    if (unitList[0] == (int)UnitListEnum.UL_NO_UNIT) // E = No Unit
                    {
                        return true;
                    }
                    if (!IsArithmeticUnit(unitList[0])) // E = no fitting Unit
                    {
                        return false;
                    }
                    // F = no Unit or F = E
                    return unitList[1] == (int)UnitListEnum.UL_NO_UNIT || unitList[1] == unitList[0];
                // E without a unit is accepted with any F. This check must stay ahead of the range
                // check.
                case 19://DIV
                case 20://ADD
                case 21:
                    if (unitList[0] == (int)UnitListEnum.UL_NO_UNIT) // E = No Unit
                    {
                        return true;
                    }
                    if (!IsArithmeticUnit(unitList[0])) // E = no fitting Unit
                    {
                        return false;
                    }
                    // Unit 4 as E only works with a unitless F. E=4 and F=4 are rejected, while
                    // E=5 and F=5 are accepted.
                    if (unitList[0] == 4) // E = unit 4 is only accepted with F = no Unit
                    {
                        return unitList[1] == (int)UnitListEnum.UL_NO_UNIT;
                    }
                    // F = no Unit or F = E
                    return unitList[1] == (int)UnitListEnum.UL_NO_UNIT || unitList[1] == unitList[0];
                // Ids not listed, including 3 and 22, need no unit match.
                default:
                    return true;
            }
        }
        #endregion

        #region Private Helper Methods

        /// <summary>
        /// highest unit id handled by the arithmetic unit calculation
        /// </summary>
        private const int MaxArithmeticUnitId = 13;

        /// <summary>
        /// check if the unit id is one of the units handled by the arithmetic functions
        /// </summary>
        private static bool IsArithmeticUnit(int unitId)
        {
            // The range is inclusive at both ends. For example, 1 and 13 pass, while 0, 14 and
            // negatives fail.
            return unitId >= 1 && unitId <= MaxArithmeticUnitId;
        }

        /// <summary>
        /// returns the unit of the F value, or no unit if it is not handled by the arithmetic functions
        /// </summary>
        private static int GetUnitOfF(List<int> unitList)
        {
            // Reads index 1, so unitList needs at least two entries.
            int unitF = unitList[1];
            if (IsArithmeticUnit(unitF))
            {
                return unitF;
            }
            return (int)UnitListEnum.UL_NO_UNIT;
        }

        #endregion
    }
}
