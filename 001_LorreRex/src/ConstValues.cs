/*
 * Fixed values the rest of the program compares against: record type names, log file names,
 * limits, lookup tables for signed amount characters, endpoint addresses, JSON section keys and
 * status codes. Most groups are static properties that return literals. The IRASURL properties
 * instead read appSettings each time they are accessed, so a config entry replaces the built-in
 * address.
 */
using System.Configuration;
using System.Linq;

namespace LorreRex
{
    public class ConstValues
    {
        // const
        public const int ParameterCount = 13;
        /// <summary>
        /// CorpPassAPISubmit sends both CurIR8A and SupIR8A through the ir8a input field; IR8S, A8A
        /// and A8B each have their own field.
        /// </summary>
        public const string CurIR8A = "CurIR8A";
        public const string SupIR8A = "SupIR8A";
        public const string IR8S = "IR8S";
        public const string A8A = "A8A";
        public const string A8B = "A8B";
        public const string LogFileName = "IRASDirectSubmit.log";
        public const string DebugFileName = "IRASDirectSubmitDebug.log";
        public const string PassListName = "IRASDirectSubmitPassList.log";
        public const string FailListName = "IRASDirectSubmitFailList.log";
        /// <summary>
        /// Sent as inputType in every CorpPass request body.
        /// </summary>
        public const string InputType = "TEXT";
        public const int MaxRecord = 800;
        /// <summary>
        /// 8388608 is 8 × 1024 × 1024.
        /// </summary>
        public const int MaxDataSize = 8388608; // 8 MB

        // Positive amount
        public static readonly string[] PositiveAmtInt = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        /// <summary>
        /// The index in each table is the digit that the last character stands for.
        /// Helper.DecodeAmount turns "12C" into 123 because C sits at index 3, and EncodeAmount(6,
        /// 123) gives "00012C".
        /// </summary>
        public static readonly string[] PositiveAmtChar = { "{", "A", "B", "C", "D", "E", "F", "G", "H", "I" };
        /// <summary>
        /// Same digit positions as PositiveAmtChar, but these mark a negative amount: "12L" decodes
        /// to -123, and -45 with length 6 encodes to "00004N".
        /// </summary>
        public static readonly string[] NegativeAmtChar = { "}","J", "K", "L", "M", "N", "O", "P", "Q", "R" };

    }

    public static class UserIDType
    {
        /// <summary>
        /// The codes are strings, so compare them as text; MIC is two characters long, while the
        /// others are one.
        /// </summary>
        public static string NRIC { get { return "1"; } }
        public static string FIN { get { return "2"; } }
        public static string WP { get { return "4"; } }
        public static string ASGD { get { return "A"; } }
        public static string MIC { get { return "11"; } }
        public static string CORPPASS { get { return "C"; } }
    }

    /// <summary>
    /// Sandbox URLs are chosen when debug mode is on; the CorpPass pair has its own endpoints.
    /// An appSettings key of the property's name replaces its address.
    /// </summary>
    public static class IRASURL
    {
        /// <summary>
        /// The ?? fallback means the built-in address is used only when the appSettings key is
        /// missing.
        /// </summary>
        public static string APIURL_SANDBOX { get { return ConfigurationManager.AppSettings["APIURL_SANDBOX"] ?? "https://apisandbox.iras.gov.sg/iras/sb/AISubmission/submit"; } }
        public static string APIURL { get { return ConfigurationManager.AppSettings["APIURL"] ?? "https://apiservices.iras.gov.sg/iras/prod/AISubmission/submit"; } }
        /// <summary>
        /// The property and its appSettings key are both spelled COPRPASSAPIURL_SANDBOX, so the
        /// config entry must use that exact spelling.
        /// </summary>
        public static string COPRPASSAPIURL_SANDBOX { get { return ConfigurationManager.AppSettings["COPRPASSAPIURL_SANDBOX"] ?? "https://apisandbox.iras.gov.sg/iras/sb/EmpIncomeRecords/Submit"; } }
        public static string CORPPASSAPIURL { get { return ConfigurationManager.AppSettings["CORPPASSAPIURL"] ?? "https://apiservices.iras.gov.sg/iras/prod/EmpIncomeRecords/Submit"; } }
    }

    public static class JSONKeyValue
    {
        /// <summary>
        /// Lower-case keys that match the section property names of ResponseParameter.
        /// </summary>
        public static string JSONIR8A { get { return "ir8a"; } }
        public static string JSONIR8S { get { return "ir8s"; } }
        public static string JSONA8A { get { return "a8a"; } }
        public static string JSONA8B { get { return "a8b"; } }
    }

    //value retrieve from warning and error json response field recordType
    public static class WarnErrorRecordType
    {
        /// <summary>
        /// Strings rather than ints, so they compare directly with WarnErrorOutput.recordType.
        /// </summary>
        public static string WE_HEADER { get { return "0"; } }  //Header Record
        public static string WE_DETAIL { get { return "1"; } }  //Detail Record
        public static string WE_TRAILER { get { return "2"; } } //Trailer Record
    }

    public static class ResponseStatusCode
    {
        /// <summary>
        /// Kept as strings so they compare directly with ResponseParameter.statusCode, which is
        /// also a string.
        /// </summary>
        public static string STATUS_OK { get { return "200"; } }  //OK
        public static string STATUS_NO_CONTENT { get { return "204"; } }  //No Content
        public static string STATUS_MOVED { get { return "301"; } }  //Moved
        public static string STATUS_REDIRECT { get { return "302"; } } //Redirect
        public static string STATUS_NOT_MODIFIED { get { return "304"; } } //Not Modified
        public static string STATUS_BAD_REQUEST { get { return "400"; } }  //Bad Request
        public static string STATUS_DENIED { get { return "401"; } }  //Denied
        public static string STATUS_GONE { get { return "410"; } }  //Gone
        public static string STATUS_REQUEST_TOO_LARGE { get { return "413"; } } //Request Too Large
        public static string STATUS_SERVER_ERROR { get { return "500"; } } //Server Error
    }

    public static class CorpPassReturnCode
    {
        /// <summary>
        /// Integer codes, unlike the string status codes above.
        /// </summary>
        public static int STATUS_SUCCESS { get { return 10; } }
        public static int STATUS_SUCCESSSPECIAL { get { return 20; } }
        public static int STATUS_FAIL { get { return 30; } }
    }
}
