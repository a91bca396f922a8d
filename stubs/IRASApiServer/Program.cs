// STAND-IN for the tax authority's employee income submission API, a server that can't be had.
// Usage: IRASApiServer.exe <port>. Listens on http://127.0.0.1:<port>/, answers POSTs to
// .../AISubmission/submit and .../EmpIncomeRecords/Submit, checks the credential headers, the
// detail ids and the trailer count of the posted text, and answers as the API does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace IRASApiServer
{
    public static class Program
    {
        static readonly string[] Sections = { "ir8a", "ir8s", "a8a", "a8b" };

        public static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("IRAS API stand-in listening on http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                int status;
                string answer = Answer(ctx.Request.Url.AbsolutePath, ctx.Request.Headers, body, out status);
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        static string Answer(string path, System.Collections.Specialized.NameValueCollection headers, string body, out int status)
        {
            bool corpPass = path.EndsWith("/EmpIncomeRecords/Submit", StringComparison.OrdinalIgnoreCase);
            if (!corpPass && !path.EndsWith("/AISubmission/submit", StringComparison.OrdinalIgnoreCase))
                return GatewayError(status = 404, "Not Found", "No resource at " + path);

            JObject request = JObject.Parse(body);
            bool validateOnly = (bool?)request["validateOnly"] ?? false;
            // Only the presence of both headers is checked. The real API gateway also matches the
            // client id and secret against a registered application and refuses unknown ones.
            if (string.IsNullOrEmpty(headers["X-IBM-Client-Id"]) || string.IsNullOrEmpty(headers["X-IBM-Client-Secret"]))
                return GatewayError(status = 401, "Unauthorized", "Client id and client secret are required");
            // Any non-empty access_token header passes, whereas the real service accepts only a
            // token that CorpPass issued and that is still valid.
            if (corpPass && !validateOnly && string.IsNullOrEmpty(headers["access_token"]))
                return GatewayError(status = 401, "Unauthorized", "An access token is required for a submission");

            string section = Sections.FirstOrDefault(s => request[s + "Input"] != null && request[s + "Input"].Type == JTokenType.String);
            if (section == null)
                return GatewayError(status = 400, "Bad Request", "No input record");

            string[] lines = ((string)request[section + "Input"]).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string header = lines[0];
            List<string> details = lines.Where(l => l.StartsWith("1")).ToList();
            JArray errors = new JArray();
            // Only blank employee ids and, for ir8a and a8b, the trailer record count are checked
            // here. The real service validates many more fields of each record.
            foreach (string line in details)
            {
                if (Field(line, 2, 12).Length == 0)
                    errors.Add(Error("1", "Employee ID", "", "Employee ID is blank"));
            }
            string trailer = lines.FirstOrDefault(l => l.StartsWith("2"));
            if ((section == "ir8a" || section == "a8b") && (trailer == null || Field(trailer, 1, 6) != details.Count.ToString()))
                errors.Add(Error("2", "No. of Records", "", "The number of records does not match the detail records (" + details.Count + ")"));

            JObject result = new JObject();
            result["errors"] = errors;
            result["warnings"] = new JArray();
            JObject response = new JObject();
            if (errors.Count > 0)
            {
                status = 400;
                response["statusCode"] = "400";
            }
            else
            {
                status = 200;
                response["statusCode"] = "200";
                int basisYear;
                int.TryParse(Field(header, 2, 4), out basisYear);
                DateTime now = DateTime.Now;
                result["output"] = string.Join("|", new[] {
                    "SUB" + now.ToString("yyyyMMddHHmmssfff"), Field(header, 81, 60), Field(header, 9, 12),
                    (basisYear + 1).ToString(), section.ToUpper(), now.ToString("ddMMyyHHmm"),
                    validateOnly ? "Validated" : "Submitted", details.Count.ToString() });
            }
            response[section] = result;
            return response.ToString();
        }

        static string Field(string line, int start, int length)
        {
            if (start >= line.Length) return "";
            return line.Substring(start, Math.Min(length, line.Length - start)).Trim();
        }

        static JObject Error(string recordType, string field, string identifier, string error)
        {
            return new JObject { ["recordType"] = recordType, ["recordField"] = field, ["recordIdentifier"] = identifier, ["error"] = error };
        }

        static string GatewayError(int code, string message, string more)
        {
            return new JObject { ["httpCode"] = code.ToString(), ["httpMessage"] = message, ["moreInformation"] = more }.ToString();
        }
    }
}
