/*
 * Shared static routines for building and sending submissions: JSON serialization, an amount
 * encoding whose last character carries both the final digit and the sign, size and currency
 * formatting, and the HTTP POST with its response checks. HttpPostRequest sends the body. On an
 * HTTP error it reads the error body and passes it to ValidateJsonResponse, which calls
 * IsErrorResponse to find a top-level httpCode.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace LorreRex
{
    public static class Helper
    {
        /// <summary>
        /// Null gives an empty string; otherwise the result is indented JSON keyed by the declared
        /// property names, with null properties written as null.
        /// </summary>
        public static string GenerateJsonRequest(Object obj)
        {
            string jsonstr = "";

            if (obj != null)
            {
                jsonstr = JsonConvert.SerializeObject(obj, Newtonsoft.Json.Formatting.Indented);
            }

            return jsonstr;
        }

        public static string FormatData(int length, double amount)
        {
            // Left-aligns the default ToString text and pads it with spaces to length; longer text
            // is not cut, so 12345 with length 3 stays "12345".
            return amount.ToString().PadRight(length);
        }

        public static Double DecodeAmount(string stramount)
        {
            Double dblAmount = 0;
            int Inindex = 0;

            string stramt = stramount.Trim();
            Boolean isNegative = false;

            // Only the last character of the trimmed text is decoded; everything before it must
            // already parse as a number.
            string strindexvalue = stramt.Substring(stramt.Length - 1, 1);

            // in Order to decode Last Digits, find the Index from the defined
            if (ConstValues.PositiveAmtInt.Contains(strindexvalue))
            {
                // Plain digits map to themselves, so "123" decodes to 123.
                Inindex = Array.IndexOf(ConstValues.PositiveAmtInt, strindexvalue);
            }
            else if (ConstValues.PositiveAmtChar.Contains(strindexvalue))
            {
                Inindex = Array.IndexOf(ConstValues.PositiveAmtChar, strindexvalue);
            }
            else if (ConstValues.NegativeAmtChar.Contains(strindexvalue))
            {
                Inindex = Array.IndexOf(ConstValues.NegativeAmtChar, strindexvalue);
                isNegative = true;
            }

            // ReplaceAt swaps the last character for its digit, so "12L" becomes "123" before
            // parsing, and the sign is applied afterwards. A character found in none of the tables
            // becomes 0.
            dblAmount = Convert.ToDouble(stramt.ReplaceAt(stramt.Length - 1, 1, Inindex.ToString()));

            if (isNegative)
            {
                dblAmount *= -1;
            }


            return dblAmount;
        }

        /// <summary>
        /// Inverse of DecodeAmount: the last digit is replaced by its character from the positive
        /// or negative table, and the result is left-padded with zeros. For example,
        /// EncodeAmount(5, -45) gives "0004N".
        /// </summary>
        public static string EncodeAmount(int length, double amount)
        {
            // Assume the Amount is Negative if Parameter amount is negative.
            string strAmount = amount.ToString();
            int Inindex = 0;
            string strIndexvalue = "";

            if (amount < 0)
            {
                // remove the '-'
                strAmount = (amount * -1).ToString();
            }

            // find the index first before replace
            Inindex = Convert.ToInt32(strAmount.Substring(strAmount.Length - 1, 1));

            // Zero takes the else branch, but the replace below is skipped, so 0 with length 3
            // encodes as "000".
            if (amount > 0)
            {
                strIndexvalue = ConstValues.PositiveAmtChar[Inindex];
            }
            else
            {
                strIndexvalue = ConstValues.NegativeAmtChar[Inindex];
            }

            // if amount is zero, do not replace
            if (amount != 0)
            {
                strAmount = strAmount.ReplaceAt(strAmount.Length - 1, 1, strIndexvalue);
            }

            // PadLeft never truncates, so a value wider than length comes back longer than length.
            strAmount = strAmount.PadLeft(length, '0');

            return strAmount;
        }

        public static int GetJsonStrSize(string jsonstr)
        {
            int strSize = 0;

            if (!string.IsNullOrEmpty(jsonstr))
            {
                // Counts two bytes per UTF-16 character, so 1,000 characters give 2,000; null or
                // empty gives 0.
                strSize = jsonstr.Length * sizeof(Char); 
            }

            return strSize;
        }

        /// <summary>
        /// Removes up to length characters at index, never past the end, then inserts replace
        /// padded with spaces to length; "123".ReplaceAt(2, 1, "C") gives "12C".
        /// </summary>
        public static string ReplaceAt(this string str, int index, int length, string replace)
        {
            return str
                .Remove(index, Math.Min(length, str.Length - index))
                .Insert(index, replace.PadRight(length));
        }

        public static string FormatDobuleToCurrency(double amount, int noofdecimal)
        {

            if (noofdecimal != 0)
            {
                // Each pass moves the decimal point one place left, so 12345 with 2 decimals
                // becomes 123.45 before formatting.
                for (int i = 0; i < noofdecimal; i++)
                {
                    amount = amount / 10;
                }
            }

            // The C format uses the current culture's currency symbol and separators, with
            // noofdecimal digits after the point.
            return string.Format("{0:C" + noofdecimal + "}", amount);
        }

        public static string HttpPostRequest(string jsonData, Log log, HttpWebRequest httpwebrequest)
        {
            // An empty string is returned by every early exit and by an error that has no response
            // body.
            string httpresponsedata = "";

            if (log == null)
            {
                // Without a log, nothing is sent and nothing is written.
                return httpresponsedata;
            }

            if (string.IsNullOrEmpty(jsonData))
            {
                log.WriteAllLog("Invalid Request");
                return httpresponsedata;
            }

            if (httpwebrequest == null)
            {
                log.WriteAllLog("Invalid HttpWebRequest");
                return httpresponsedata;
            }


            log.WriteAllLog("************************************************");
            log.WriteAllLog("Send the Request to IRAS and Get Response");
            log.WriteAllLog("************************************************");
            log.WriteAllLog("");

            // Set before the request stream opens so the connection uses TLS 1.2; the setting
            // applies process-wide to later connections.
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // Only WebException is handled below; any other exception reaches the caller.
            try
            {
                // The body must be written and closed before GetResponse sends the request.
                using (var streamWriter = new StreamWriter(httpwebrequest.GetRequestStream()))
                {
                    streamWriter.Write(jsonData);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                // For HTTP error statuses GetResponse throws WebException, which the catch block
                // handles.
                using (var streamReader = new StreamReader(httpwebrequest.GetResponse().GetResponseStream()))
                {
                    // Returns an in-memory object with data from upstream
                    httpresponsedata = streamReader.ReadToEnd();

                    log.WriteAllLog("Response received from IRAS");
                }

            }
            catch (WebException ex)
            {

                if (!string.IsNullOrEmpty(ex.Message))
                {
                    log.WriteAllLog("Exception : " + ex.Message);
                }

                // Accessing the upstream response on error
                if (ex.Response != null)
                {
                    // The error body is read as UTF-8 and returned like a success body, so callers
                    // get the server's error JSON either way.
                    httpresponsedata = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8).ReadToEnd();

                    // The body is logged only when it fails the wrapper check or carries an
                    // httpCode.
                    if (ValidateJsonResponse(httpresponsedata, log) < 1)
                    {
                        log.WriteAllLog("Response error received : " + httpresponsedata);
                    }
                }
            }

            log.WriteAllLog("");

            return httpresponsedata;

        }

        /// <summary>
        /// Returns -1 for null or empty text. Returns 0 when the text is not wrapped in braces or
        /// brackets, or when it carries a top-level httpCode. Otherwise returns 1, and
        /// HttpPostRequest treats anything under 1 as a failure.
        /// </summary>
        public static int ValidateJsonResponse(string jsonresponse, Log log)
        {

            if (string.IsNullOrEmpty(jsonresponse))
            {
                return -1;
            }

            //validate response Json format
            if (!(jsonresponse.StartsWith("{") && jsonresponse.EndsWith("}"))) //For object
            {
                if (!(jsonresponse.StartsWith("[") && jsonresponse.EndsWith("]"))) //For array
                {
                    log.WriteDebugLog("Invalid JSON Response Format");
                    log.WriteDebugLog("");

                    return 0;
                }
            }

            if(IsErrorResponse(jsonresponse, log))
            {
                return 0;
            }


            return 1;
        }

        /// <summary>
        /// Parses the text as a JSON object and treats a top-level httpCode key as the mark of an
        /// error reply. The code, message and moreInformation values go to the debug log only.
        /// </summary>
        private static bool IsErrorResponse(string jsonresponse, Log log)
        {

            // check httpresponse is the error request filtered by ServiceSpecWS
            JObject httpResponseJsonResult = JObject.Parse(jsonresponse);

            if (httpResponseJsonResult["httpCode"] != null)
            {
                string strhttpCode = (string)httpResponseJsonResult["httpCode"];
                string strhttpMessage = (string)httpResponseJsonResult["httpMessage"];
                string strmoreInformation = (string)httpResponseJsonResult["moreInformation"];

                log.WriteDebugLog("Response Not Found");
                log.WriteDebugLog("Code              :" + strhttpCode);
                log.WriteDebugLog("Message                          :" + strhttpMessage);
                log.WriteDebugLog("More Information                 :" + strmoreInformation);
                log.WriteDebugLog("");

                return true;
            }

            return false;
        }

    }
}
