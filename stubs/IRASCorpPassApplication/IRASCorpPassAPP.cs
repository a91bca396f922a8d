// STAND-IN for the CorpPass sign-in application (a sign-in service, not rebuilt here).
// It signs nobody in: it hands back a token made from its inputs, or an empty token when the
// callback URL or the state is missing, with a log line for LorreRex's log.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace IRASSubmitBaseClass
{
    public class PassInValue
    {
        public string clientId { get; set; }
        public string clientSecret { get; set; }
        public string callback_url { get; set; }
        public string state { get; set; }
        public bool taxAgent { get; set; }
        public bool debugMode { get; set; }
    }
}

namespace IRASCorpPassApplication
{
    public class IRASCorpPassAPP
    {
        private readonly IRASSubmitBaseClass.PassInValue _value;

        public IRASCorpPassAPP(IRASSubmitBaseClass.PassInValue value)
        {
            _value = value;
        }

        public Tuple<string, List<string>> GetReturnValue()
        {
            List<string> log = new List<string>();
            if (string.IsNullOrEmpty(_value.callback_url) || string.IsNullOrEmpty(_value.state))
            {
                log.Add("CorpPass : no access token, the callback URL and the state must not be blank");
                return Tuple.Create("", log);
            }
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(_value.clientId + "|" + _value.callback_url + "|" + _value.state + "|" + _value.taxAgent));
                string token = "CP-" + BitConverter.ToString(hash).Replace("-", "").Substring(0, 32);
                log.Add("CorpPass : access token received for state " + _value.state);
                return Tuple.Create(token, log);
            }
        }
    }
}
