/*
 * Names the response message types as Int64 constants and turns a numeric type into a readable
 * label for logging.
 */
using System;

namespace Siemens.Energy.Siguard.UI.SSIManagedLibrary
{
    public static class SsiResponseMessageTypes
    {
        /// <summary>
        /// The values run consecutively from 0 for mtInit to 10 for mtRestart.
        /// </summary>
        public const Int64 mtInit = 0;
        public const Int64 mtConnected = 1;
        public const Int64 mtCheckLicense = 2;
        public const Int64 mtDisconnected = 3;
        public const Int64 mtError = 4;
        public const Int64 mtRequestFinished = 5;
        public const Int64 mtInvalidLicense = 6;
        public const Int64 mtNotConfigured = 7;
        public const Int64 mtBadConfigured = 8;
        public const Int64 mtReqCycle = 9;
        public const Int64 mtRestart = 10;

        /// <summary>
        /// Each case returns "MessageType: " followed by the constant's name. Example: 5 gives
        /// "MessageType: RequestFinished". Any value without a case, including 10 for mtRestart or
        /// a negative number, falls to the default and gives "MessageType: Illegal Message Type".
        /// </summary>
        public static string DebugString(Int64 MessageType)
        {
            string msg = "";
            switch (MessageType)
            {
                case mtRequestFinished: 
                    msg = "MessageType: RequestFinished";
                    break;

                case mtConnected:
                    msg = "MessageType: Connected";
                    break;

                case mtDisconnected:
                    msg = "MessageType: Disconnected";
                    break;

                case mtCheckLicense:
                    msg = "MessageType: CheckLicense";
                    break;

                case mtInvalidLicense:
                    msg = "MessageType: InvalidLicense";
                    break;

                case mtNotConfigured:
                    msg = "MessageType: NotConfigured";
                    break;

                case mtBadConfigured:
                    msg = "MessageType: BadConfigured";
                    break;

                case mtReqCycle:
                    msg = "MessageType: ReqCycle";
                    break;

                case mtError:
                    msg = "MessageType: Error";
                    break;

                case mtInit:
                    msg = "MessageType: Init";
                    break;

                default:
                    msg = "MessageType: Illegal Message Type";
                    break;
            }
            return msg;
        }
    }
}
