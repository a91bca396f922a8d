using System;
using System.IO;
using Newtonsoft.Json;
using IRASSubmitBaseClass;

namespace LorreRex
{
    /// <summary>
    /// Reads thirteen positional arguments into the shared PassInParametr fields, checks them, and
    /// sends the run down the CorpPass or the normal submission path; that path's integer result
    /// becomes the process exit code.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Shared by every static method here and assigned in Main only when the directory exists,
        /// so DisplayParameters, Validate and CorpPassSubmit must not run before that assignment.
        /// </summary>
        static Log debugLog;

        /// <summary>
        /// Runs the main thread in a single-threaded COM apartment.
        /// </summary>
        [System.STAThread]
        static int Main(string[] args)
        {
            // Stays 0 when there are too few arguments, the directory is missing, validation
            // fails, or the CorpPass app returns an empty first value.
            int result = 0;

            if (args.Length == 0)
                return result;
            // With fewer than 13 arguments, 0 is returned without any logging, because no log has
            // been created yet.
            if (args.Length < 13)
                return result;

            DateTime startTime = DateTime.Now;
            PassInParametr.originalFilePath = args[0];
            PassInParametr.originalFileName = args[1];
            PassInParametr.recordType = args[2];
            PassInParametr.userId = args[3];
            PassInParametr.userIdType = args[4];
            PassInParametr.clientId = args[5];
            PassInParametr.secretKey = args[6];
            // Only the exact string "1" gives true, so "true", "01" or an empty argument all give
            // false.
            PassInParametr.validateOnly = args[7] == "1" ? true : false;
            PassInParametr.bypass = args[8] == "1" ? true : false;
            PassInParametr.debugMode = args[9] == "1" ? true : false;
            PassInParametr.callbackURL = args[10];
            PassInParametr.TaxAgent = args[11] == "1" ? true : false;
            PassInParametr.state = args[12];

            // If the directory does not exist, nothing is logged or submitted and 0 is returned.
            if (Directory.Exists(PassInParametr.originalFilePath))
            {
                // Both log paths join the directory and a file name with a backslash, e.g.
                // "C:\data" gives "C:\data\IRASDirectSubmit.log".
                string debugLogPath = PassInParametr.originalFilePath + "\\IRASDirectSubmit.log";
                string importErrorLogPath = PassInParametr.originalFilePath + "\\IRASDirectSubmitDebug.log";

                debugLog = new Log(debugLogPath, importErrorLogPath);
                DisplayParameters();

                // Submission happens only after validation passes, but the timing lines and Flush
                // run even when it fails.
                if (Validate())
                {
                    if (PassInParametr.userIdType == UserIDType.CORPPASS)
                    {
                        result = CorpPassSubmit(PassInParametr.validateOnly);
                    }
                    else
                    {
                        // The normal path always passes an empty string, whereas the CorpPass path
                        // passes the value returned by the app.
                        NormalPassAPISubmit npass = new NormalPassAPISubmit(debugLog, "");
                        result = npass.Process(PassInParametr.validateOnly);
                    }

                }

                TimeSpan t = DateTime.Now - startTime;
                // Only the Minutes, Seconds and Milliseconds parts are printed, so a run of 1 h 2
                // min 3.5 s is logged as "2 min 3 sec 500 msec".
                debugLog.WriteAllLog("Total Time Taken                  : " + t.Minutes + " min " + t.Seconds + " sec " + t.Milliseconds + " msec ");
                debugLog.WriteAllLog("");

                // Called once, after every other log write of the run.
                debugLog.Flush();
            }

            return result;
        }

        /// <summary>
        /// Writes a banner through WriteAllLog and the parameter details through WriteDebugLog.
        /// clientId, secretKey, callbackURL and state are not written.
        /// </summary>
        static void DisplayParameters()
        {
            debugLog.WriteAllLog("");
            debugLog.WriteAllLog("************************************************");
            debugLog.WriteAllLog("");
            if (PassInParametr.validateOnly)
            {
                debugLog.WriteAllLog("            PROCESSING DIRECT SUBMISSION (VALIDATION ONLY)      ");
            }
            else
            {
                debugLog.WriteAllLog("            PROCESSING DIRECT SUBMISSION         ");
            }
            debugLog.WriteAllLog("");
            debugLog.WriteAllLog("************************************************");
            debugLog.WriteAllLog("");


            debugLog.WriteDebugLog("************************************************");
            debugLog.WriteDebugLog("Submission Details");
            debugLog.WriteDebugLog("************************************************");
            debugLog.WriteDebugLog("");
            debugLog.WriteDebugLog("Submission Parameters");
            debugLog.WriteDebugLog("-----------------------------------------------------------------");
            debugLog.WriteDebugLog("File Submission Type : " + PassInParametr.recordType);
            debugLog.WriteDebugLog("File Directory       : " + PassInParametr.originalFilePath);
            debugLog.WriteDebugLog("File Name            : " + PassInParametr.originalFileName);
            debugLog.WriteDebugLog("Validation Only      : " + PassInParametr.validateOnly.ToString().ToLower());
            debugLog.WriteDebugLog("By Pass              : " + PassInParametr.bypass.ToString().ToLower());
            debugLog.WriteDebugLog("User ID              : " + PassInParametr.userId);
            debugLog.WriteDebugLog("User ID Type         : " + PassInParametr.userIdType);
            
            if (PassInParametr.userIdType == UserIDType.CORPPASS)
            {
                debugLog.WriteDebugLog("Tax Agent            : " + PassInParametr.TaxAgent.ToString().ToLower());
            }

            // In debug mode the sandbox URL that matches the user ID type is shown; outside debug
            // mode no URL is logged.
            if (PassInParametr.debugMode)
            {
                if (PassInParametr.userIdType == UserIDType.CORPPASS)
                    debugLog.WriteDebugLog("Posting URL          : " + IRASURL.COPRPASSAPIURL_SANDBOX);
                else
                {
                    debugLog.WriteDebugLog("Posting URL          : " + IRASURL.APIURL_SANDBOX);
                }

            }
            debugLog.WriteDebugLog("");
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which writes one error line. The
        /// record type must match one of five exact, case-sensitive strings. callbackURL and state
        /// are not checked.
        /// </summary>
        static bool Validate()
        {
            if (!File.Exists((PassInParametr.originalFilePath + "\\"+ PassInParametr.originalFileName)))
            {
                debugLog.WriteAllLog("Error : Original file does not exist");
                debugLog.WriteAllLog("");
                return false;
            }

            if (PassInParametr.recordType != "CurIR8A" && PassInParametr.recordType != "SupIR8A" && PassInParametr.recordType != "IR8S" && PassInParametr.recordType != "A8A" && PassInParametr.recordType != "A8B")
            {
                debugLog.WriteAllLog("Error : Invalid file submission type. It should be CurIR8A, SupIR8A, IR8S, A8A, A8B");
                debugLog.WriteAllLog("");
                return false;
            }

            if (string.IsNullOrEmpty(PassInParametr.clientId))
            {
                debugLog.WriteAllLog("Error : Client ID cannot be blank");
                debugLog.WriteAllLog("");
                return false;
            }

            if (string.IsNullOrEmpty(PassInParametr.secretKey))
            {
                debugLog.WriteAllLog("Error : Client Secret cannot be blank");
                debugLog.WriteAllLog("");
                return false;
            }

            return true;
        }

        /// <summary>
        /// In validate-only mode, CorpPassAPISubmit is called with an empty string, and the
        /// IRASCorpPassAPP step is skipped.
        /// </summary>
        static int CorpPassSubmit(bool validateOnly)
        {
            int result = 0;
            if (validateOnly)
            {
                CorpPassAPISubmit cpass = new CorpPassAPISubmit(debugLog, "");
                result = cpass.Process(true);
            }
            else
            {

                // Copies the parsed arguments into a PassInValue for the app. GetReturnValue then
                // gives a pair: Item2 is a sequence of messages, all written to the log, and Item1
                // is a string handed to CorpPassAPISubmit.
                IRASCorpPassApplication.IRASCorpPassAPP app = new IRASCorpPassApplication.IRASCorpPassAPP(new IRASSubmitBaseClass.PassInValue() { clientId = PassInParametr.clientId, clientSecret = PassInParametr.secretKey, callback_url = PassInParametr.callbackURL, state = PassInParametr.state, taxAgent = PassInParametr.TaxAgent, debugMode = PassInParametr.debugMode });
                var returnValue = app.GetReturnValue();
                foreach (var log in returnValue.Item2)
                {
                    debugLog.WriteAllLog(log);
                }

                // A null or empty Item1 skips submission and leaves the result at 0.
                if (!string.IsNullOrEmpty(returnValue.Item1))
                {
                    CorpPassAPISubmit cpass = new CorpPassAPISubmit(debugLog, returnValue.Item1);
                    result = cpass.Process(false);
                }
            }
            return result;
        }
    }
}
