/*
 * Adapts IRASAPISubmit to the CorpPass endpoints by overriding how the web request and the JSON
 * body are built. Both overrides read process-wide settings from PassInParametr, so those must be
 * set before either is called.
 */
using Newtonsoft.Json;
using System;
using System.Net;

namespace LorreRex
{
    public class CorpPassAPISubmit : IRASAPISubmit
    {
        /// <summary>
        /// GetHttpWebRequest later sends _accessToken as the access_token header.
        /// </summary>
        public CorpPassAPISubmit(Log log, string accessToken) : base(log, accessToken)
        {

        }

        protected override HttpWebRequest GetHttpWebRequest()
        {
            // post request
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(PassInParametr.debugMode == true ? IRASURL.COPRPASSAPIURL_SANDBOX : IRASURL.CORPPASSAPIURL);

            httpWebRequest.ContentType = "application/json;";
            httpWebRequest.Method = "POST";

            httpWebRequest.Headers["X-IBM-Client-Id"] = PassInParametr.clientId;
            httpWebRequest.Headers["X-IBM-Client-Secret"] = PassInParametr.secretKey;
            httpWebRequest.Headers["access_token"] = _accessToken;

            return httpWebRequest;
        }

        protected override string GetJSONRequest(string chunkFile, Boolean validateOnly)
        {

            CorpPassInputParameter json_Request = new CorpPassInputParameter();
            // validateOnly comes from the caller, while bypass comes from PassInParametr.
            json_Request.validateOnly = validateOnly;
            json_Request.bypass = PassInParametr.bypass;
            json_Request.inputType = ConstValues.InputType;

            // The record type decides which input field carries the chunk. An unrecognised type
            // leaves all four null, and a body is still produced.
            if ((PassInParametr.recordType == ConstValues.CurIR8A) || (PassInParametr.recordType == ConstValues.SupIR8A))
            {
                json_Request.ir8aInput = chunkFile;
            }
            else if (PassInParametr.recordType == ConstValues.IR8S)
            {
                json_Request.ir8sInput = chunkFile;
            }
            else if (PassInParametr.recordType == ConstValues.A8A)
            {
                json_Request.a8aInput = chunkFile;
            }
            else if (PassInParametr.recordType == ConstValues.A8B)
            {
                json_Request.a8bInput = chunkFile;
            }

            return Helper.GenerateJsonRequest(json_Request);
        }
    }
}
