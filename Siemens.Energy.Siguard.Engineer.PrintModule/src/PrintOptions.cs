/*
 * Fixed print settings: the formatter name, the en-US culture, a day-first date format with
 * 24-hour time, a heading indent, a border width and a regular font of size 9.
 */
using System.Drawing;

namespace Siemens.Energy.Siguard.Engineer.PrintModule
{
    public struct PrintOptions
    {
        public const string Formatter = "Paper printer";
        public const string english = "en-US";
        public const string EngineerDateTimeFormat = "dd.MM.yyyy - HH:mm";
        public const int HeadingLevel_4_Tabs = 1;
        public const int BorderWidth_1 = 1;
        public const float FontSize = 9F;
        public const System.Drawing.FontStyle FontStyle = System.Drawing.FontStyle.Regular;
    }
}
