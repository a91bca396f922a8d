/*
 * Process-wide settings held in static properties, thirteen in all to match
 * ConstValues.ParameterCount. CorpPassAPISubmit reads recordType, bypass, debugMode, clientId and
 * secretKey from here, so these must be set before it builds a request.
 */
using System;

namespace LorreRex
{
    public static class PassInParametr
    {
        //Ordering by arrangement of parameter list.

        public static string originalFilePath { get; set; }
        public static string originalFileName { get; set; }
        public static string recordType { get; set; }
        public static string userId { get; set; }
        public static string userIdType { get; set; }
        public static string clientId { get; set; }
        /// <summary>
        /// Sent as the X-IBM-Client-Secret header.
        /// </summary>
        public static string secretKey { get; set; }
        public static Boolean validateOnly { get; set; }
        public static Boolean bypass { get; set; }
        public static Boolean debugMode { get; set; }
        public static string callbackURL { get; set; }
        public static Boolean TaxAgent { get; set; }
        public static string state { get; set; }

    };
}
