/*
 * Plain data shapes for the submission API. The request types become JSON through
 * Helper.GenerateJsonRequest, with property names as keys. ResponseParameter holds four sections,
 * and each section carries an output string plus error and warning lists. CorpPassInputParameter
 * is the body CorpPassAPISubmit builds; it has no user or client ID fields, and the client ID
 * travels as a header instead.
 */
using System;
using System.Collections.Generic;

namespace LorreRex
{
    //Api submit request
    public class InputParameter
    {
        public Boolean validateOnly { get; set; }
        public Boolean bypass { get; set; }
        public string userID { get; set; }
        public string userIDType { get; set; }
        public string ir8aInput { get; set; }
        public string ir8sInput { get; set; }
        public string a8aInput { get; set; }
        public string a8bInput { get; set; }
        public string inputType { get; set; }
        public string clientID { get; set; }

    }

    //Warning and Error Output in Response
    public class WarnErrorOutput
    {
        public string error { get; set; }
        public string recordField { get; set; }
        public string recordIdentifier { get; set; }
        public string recordType { get; set; }
    }

    //Assume all return the same object.
    public class outputParameter
    {
        public string output { get; set; }
        /// <summary>
        /// Each entry names the field at fault and its record through recordIdentifier and
        /// recordType; recordType matches the WarnErrorRecordType strings.
        /// </summary>
        public List<WarnErrorOutput> errors { get; set; }
        public List<WarnErrorOutput> warnings { get; set; }  //Optional
    }

    //Api submit response
    public class ResponseParameter
    {
        public string statusCode { get; set; } //take the http status code
        public string msgError { get; set; } //take the http status message

        /// <summary>
        /// The four section names equal the JSONKeyValue strings, so each section maps to the JSON
        /// key of the same name.
        /// </summary>
        public outputParameter ir8a { get; set; }
        public outputParameter ir8s { get; set; }
        public outputParameter a8a { get; set; }
        public outputParameter a8b { get; set; }
    }

    public class CorpPassInputParameter
    {
        public Boolean validateOnly { get; set; }
        public Boolean bypass { get; set; }
        /// <summary>
        /// CorpPassAPISubmit.GetJSONRequest fills just one of these four inputs, chosen by record
        /// type; the other three stay null and are still serialized as null.
        /// </summary>
        public string ir8aInput { get; set; }
        public string ir8sInput { get; set; }
        public string a8aInput { get; set; }
        public string a8bInput { get; set; }
        public string inputType { get; set; }

    }
}
