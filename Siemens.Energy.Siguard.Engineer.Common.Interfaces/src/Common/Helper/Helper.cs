/*
 * Translates validation topics between eValidationTopic values, their display text and help IDs.
 * getTopic(string) inverts getTopic(eValidationTopic) by testing every enum value against the
 * text. GetHelpID_4_Topic goes from text to enum to help ID through it, so a text change in the
 * first switch also changes the other two lookups. currentPage is static state shared by all users
 * of the class.
 */
using System;
using System.Reflection;
using Siemens.Energy.Siguard.Engineer.Common.Library;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;

namespace Siemens.Energy.Siguard.Engineer.Common.Helper
{
    public class Helper
    {
        public static string currentPage = "PMU";

        public static String getTopic(eValidationTopic Topic)
        {
            switch (Topic)
            {
                case eValidationTopic.eApplication: return "Application";
                case eValidationTopic.eCalculation: return "Calculation";
                // eDataDistribution shows as "Communication", so getTopic("Communication") yields
                // eDataDistribution.
                case eValidationTopic.eDataDistribution: return "Communication";
                case eValidationTopic.eGraphics: return "Graphics";
                case eValidationTopic.ePmu: return "PMU";
                case eValidationTopic.eProject: return "Project";
                default: return "";
            }
        }

        /// <summary>
        /// The first declared name of an enum value. Some enums give a value further (alias)
        /// names, and ToString may print any of them.
        /// </summary>
        public static String getName(Enum value)
        {
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (value.Equals(field.GetValue(null)))
                {
                    return field.Name;
                }
            }
            return value.ToString();
        }

        public static eValidationTopic getTopic(String Topic)
        {
            foreach (eValidationTopic val in Enum.GetValues(typeof(eValidationTopic)))
            {
                // Values are tried in ascending numeric order and the first match wins; "" matches
                // any topic that has no text, such as eInvalid.
                if (getTopic(val) == Topic)
                {
                    return val;
                }
            }
            // The match is exact and case-sensitive, so "pmu" ends here.
            return eValidationTopic.eInvalid;
        }

        public static string GetHelpID_4_Topic(string Topic)
        {
            eValidationTopic eTopic = getTopic(Topic);
            switch (eTopic)
            {
                case eValidationTopic.eApplication: return EngineerHelp.IDH_APPLICATION;
                case eValidationTopic.eCalculation: return EngineerHelp.IDH_CALCULATION;
                case eValidationTopic.eDataDistribution: return EngineerHelp.IDH_COMMUNICATION;
                case eValidationTopic.eGraphics: return EngineerHelp.IDH_GRAPHICS;
                case eValidationTopic.ePmu: return EngineerHelp.IDH_PMU;
                // eProject also lands here: "Project" resolves to a topic but has no help ID of
                // its own.
                default: return EngineerHelp.HelpChapter;
            }
        }
    }
}
