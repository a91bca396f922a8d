/*
 * Splits a fixed-width file into batches, posts each batch as a JSON request, and logs the outcome
 * for each batch and in totals. ProcessIRAS first has GenerateJSONRequest read the whole file,
 * mapping each request body to an IRASFile with the batch's person ids and amount totals. Record
 * types that carry a trailer get one rebuilt per batch. Each batch is then posted with a request
 * from the overridable GetHttpWebRequest, and the reply is checked, decoded and logged. Person ids
 * go to a pass-list or fail-list file, and Flush closes both writers once Process finishes.
 * NormalPassAPISubmit supplies the concrete request body and HTTP request.
 */
using System;
using System.Net;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using IRASSubmitBaseClass;

namespace LorreRex
{
    /// <summary>
    /// One instance serves one run: the constructor opens both list files and Process closes them
    /// when the submission ends.
    /// </summary>
    public class IRASAPISubmit
    {
        protected Log _debugLog;
        /// <summary>
        /// Receives one person id per line for every person in a batch whose reply came back with
        /// status OK.
        /// </summary>
        protected System.IO.StreamWriter _passListStream;
        /// <summary>
        /// Receives one person id per line for every person in a batch whose reply failed
        /// validation or came back with any status other than OK.
        /// </summary>
        protected System.IO.StreamWriter _failListStream;
        protected string _accessToken = "";

        public IRASAPISubmit(Log log, string accessToken)
        {
            _debugLog = log;
            _accessToken = accessToken;
            // Both list files sit in PassInParametr.originalFilePath, joined with a backslash, so
            // PassInParametr must be filled before construction.
            string passfilepath = PassInParametr.originalFilePath + "\\IRASDirectSubmitPassList.log";
            string failfilepath = PassInParametr.originalFilePath + "\\IRASDirectSubmitFailList.log";
            // StreamWriter(path) creates the file or overwrites an existing one, so each run
            // starts both lists empty.
            _passListStream = new System.IO.StreamWriter(passfilepath);
            _failListStream = new System.IO.StreamWriter(failfilepath);
        }

        /// <summary>
        /// Flushes and closes whichever writers exist; once closed, neither list can be written to
        /// again by this instance.
        /// </summary>
        public void Flush()
        {
            if (_passListStream != null)
            {
                _passListStream.Flush();
                _passListStream.Close();
            }

            if (_failListStream != null)
            {
                _failListStream.Flush();
                _failListStream.Close();
            }
        }

        /// <summary>
        /// Runs the whole submission, then closes the list files, and returns the number of person
        /// ids written to the pass list. Calling ProcessIRAS directly leaves both writers open
        /// until Flush is called.
        /// </summary>
        public int Process(bool validateOnly)
        {
            int ret = ProcessIRAS(validateOnly);

            Flush();
            return ret;
        }
        #region Virtual Function
        /// <summary>
        /// Must turn one chunk of text into the request body; the chunk is the header, the detail
        /// lines and, for some record types, a trailer, all joined by CRLF. GenerateJSONRequest
        /// calls it once for every detail line read.
        /// </summary>
        protected virtual string GetJSONRequest(string chunkFile, bool validateonly)
        {
            return "";
        }
        /// <summary>
        /// Must return a new, unsent request; ProcessIRAS asks for one per batch, since an
        /// HttpWebRequest can be sent only once.
        /// </summary>
        protected virtual HttpWebRequest GetHttpWebRequest()
        {
            return null;
        }
        #endregion
        #region Submit To IRAS by API
        /// <summary>
        /// Batches come from GenerateJSONRequest, and each one is posted and judged; the counters
        /// below feed the closing totals. Returns only the count of persons in batches whose reply
        /// had status OK.
        /// </summary>
        public int ProcessIRAS(bool validateonly)
        {
            int passcount = 0;
            int errorrecordcnt = 0;
            // Counts every person in every batch the loop reaches, whatever the outcome, and is
            // logged as the total number of records processed.
            int errorpersoncnt = 0;
            int warningrecordcnt = 0;
            int warnerrbatchcnt = 0;
            int batchcnt = 0;
            // Counts failed batches: those whose reply failed validation and those whose status
            // was not OK.
            int postbatchcnt = 0;
            string sourcefile = PassInParametr.originalFilePath + "\\" + PassInParametr.originalFileName;
            string recordtype = PassInParametr.recordType;

            // Every request body is built before the first post, so an exception while reading the
            // file stops the run before anything is sent. Keys are the request bodies themselves.
            Dictionary<string, IRASFile> Output = GenerateJSONRequest(sourcefile, validateonly);
            foreach (KeyValuePair<string, IRASFile> item in Output)
            {
                batchcnt++;
                _debugLog.WriteAllLog("************************************************");
                _debugLog.WriteAllLog("Processing Batch " + batchcnt);
                _debugLog.WriteAllLog("************************************************");
                _debugLog.WriteAllLog("");

                // Start time for the per-batch timing logged at the end of the loop body.
                DateTime sttime = DateTime.Now;

                // Per-batch counts for the summary lines: errcnt counts listed errors, or is 1
                // when the reply failed validation or carried a msgError.
                int errcnt = 0;
                int warningcnt = 0;
                bool postpass = false;

                string jsonparameter = item.Key;
                IRASFile ir8afile = item.Value;

                //Display the list of person
                _debugLog.WriteDebugLog("Preparing Employee");
                _debugLog.WriteDebugLog("-----------------------------------------------------------------");

                // Logs each person in the batch and adds it to the processed total before the
                // batch is posted.
                foreach (string personId in ir8afile.PersonList)
                {
                    _debugLog.WriteDebugLog(personId);
                    errorpersoncnt++;
                }
                _debugLog.WriteDebugLog("");
                _debugLog.WriteDebugLog("Submission Summary");
                _debugLog.WriteDebugLog("-----------------------------------------------------------------");

                // A fresh request for each batch; Helper.HttpPostRequest sends the body with it
                // and returns the reply text.
                HttpWebRequest request = GetHttpWebRequest();
                string jsonresult = Helper.HttpPostRequest(jsonparameter, _debugLog, request);
                
                
                int jsonvalid = Helper.ValidateJsonResponse(jsonresult, _debugLog);
                // A result below 1 means the reply is not usable, so the whole batch goes to the
                // fail list and all its persons count as error records. A result of -1 also ends
                // the loop: later batches are neither posted nor written to either list, and this
                // batch's summary lines are skipped.
                if (jsonvalid < 1)
                {
                    WriteFailList(ir8afile.PersonList);
                    postbatchcnt++;
                    errcnt = 1;
                    errorrecordcnt += ir8afile.PersonList.Count;
                    if (jsonvalid == -1) break;
                }
                else
                {
                    // The reply is decoded and logged before the status check, so its summary is
                    // shown for failed batches too.
                    ResponseParameter responsepara = DecodeJsonResponse(jsonresult, recordtype);
                    DisplayOutMessage(recordtype, responsepara);
                    // Only status OK puts persons on the pass list and shows the batch totals. Any
                    // other status sends every person in the batch to the fail list, even when the
                    // reply lists only warnings.
                    if (responsepara.statusCode == ResponseStatusCode.STATUS_OK)
                    {
                        foreach (string personId in ir8afile.PersonList)
                        {
                            _passListStream.WriteLine(personId);
                            passcount++;
                        }
                        DisplayTrailerInfo(recordtype, ir8afile);
                        postpass = true;
                    }
                    else
                    {
                        // Batch size, used both for a msgError reply and as the count
                        // GetWarnErrorPersonCount returns when a non-detail entry appears.
                        int errperbatch = ir8afile.PersonList.Count;

                        WriteFailList(ir8afile.PersonList);
                        // A non-empty msgError counts as one error with every person in the batch
                        // as an error record, and the warning and error lists are not read.
                        if (!string.IsNullOrEmpty(responsepara.msgError))
                        {
                            errcnt++;
                            errorrecordcnt += errperbatch;
                        }
                        else
                        {
                            List<WarnErrorOutput> warning = null;
                            List<WarnErrorOutput> error = null;
                            // Picks the warning and error lists from the one section that
                            // DecodeJsonResponse filled for this record type. CurIR8A and SupIR8A
                            // share the ir8a section.
                            switch (recordtype)
                            {
                                case "CurIR8A":
                                case "SupIR8A":
                                    warning = responsepara.ir8a.warnings;
                                    error = responsepara.ir8a.errors;
                                    break;
                                case "IR8S":
                                    warning = responsepara.ir8s.warnings;
                                    error = responsepara.ir8s.errors;
                                    break;
                                case "A8A":
                                    warning = responsepara.a8a.warnings;
                                    error = responsepara.a8a.errors;
                                    break;
                                case "A8B":
                                    warning = responsepara.a8b.warnings;
                                    error = responsepara.a8b.errors;
                                    break;

                            }

                            // Each list is logged and its size added to the batch count; the
                            // person counts added to the run totals come from
                            // GetWarnErrorPersonCount.
                            int warncnt = GetWarnErrorCount(warning, "Warning Listing");
                            warningcnt += warncnt;

                            int warnpercnt = GetWarnErrorPersonCount(warning, errperbatch);
                            warningrecordcnt += warnpercnt;


                            int errorcnt = GetWarnErrorCount(error, "Error Listing");
                            errcnt += errorcnt;

                            int errorpercnt = GetWarnErrorPersonCount(error, errperbatch);
                            errorrecordcnt += errorpercnt;

                        }
                        // Only replies with a status other than OK reach here; OK replies leave
                        // the failed-batch count unchanged.
                        postbatchcnt++;
                    }
                }                    
                _debugLog.WriteDebugLog("No. of Error        : " + errcnt);
                _debugLog.WriteDebugLog("No. of Warning      : " + warningcnt);
                _debugLog.WriteDebugLog("Submission Status   : " + (postpass ? "Pass" : "Fail"));
                _debugLog.WriteDebugLog("");
                // Only the minutes, seconds and milliseconds parts are logged, so a batch taking
                // over an hour shows without its hours.
                TimeSpan ts = DateTime.Now - sttime;
                _debugLog.WriteDebugLog("Time Taken          : " + ts.Minutes + " min " + ts.Seconds + " sec " + ts.Milliseconds + " msec ");
                _debugLog.WriteDebugLog("");
            }
            // Closing totals: records processed counts every person read, and batches failed is
            // postbatchcnt.
            _debugLog.WriteAllLog("");
            _debugLog.WriteAllLog("Total No. of Records processed    : " + errorpersoncnt);
            _debugLog.WriteAllLog("Total No. of Records with Error   : " + errorrecordcnt);
            _debugLog.WriteAllLog("Total No. of Records with Warning : " + warningrecordcnt);
            _debugLog.WriteAllLog("");
            _debugLog.WriteAllLog("Total No. of Batch Processed      : " + batchcnt);
            _debugLog.WriteAllLog("Total No. of Batch Failed         : " + postbatchcnt);
            _debugLog.WriteAllLog("");

            return passcount;

            
        }

        /// <summary>
        /// Reads the source file and cuts its detail lines into batches of at most 800 lines, each
        /// kept under the size checked by Helper.GetJsonStrSize. Returns a map from request body to
        /// IRASFile. The first line is taken as the header and starts every batch. For CurIR8A,
        /// SupIR8A and A8B, the file's last line is skipped and each batch gets a trailer built
        /// from its own totals. For other record types, every line after the header is a detail
        /// line.
        /// </summary>
        private Dictionary<string, IRASFile> GenerateJSONRequest(string orgsourcefile, bool validateOnly)
        {
            string recordtype = PassInParametr.recordType;
            Dictionary<string, IRASFile> Output = new Dictionary<string, IRASFile>();
            List<String> chunkFile = new List<string>();
            // Totals and person ids of the batch being built; ConstuctIRASTrailer adds to it in
            // place.
            IRASFile irastrailer = new IRASFile(recordtype);
            // Deep copy of the batch as it stood before the latest line; it is stored when that
            // line makes the batch too large.
            IRASFile irastrailer_b4_added = new IRASFile(recordtype);
            string head = "";
            string headwithTrailer = "";
            int lineno = 0;
            string jsonparameter = "";
            // Request body for the batch without the latest line; it is stored instead of
            // jsonparameter when the latest line overflows.
            string jsonparameter_b4 = "";
            string chunkfile = "";
            System.IO.StreamReader sourcestream = new System.IO.StreamReader(orgsourcefile);
            //Read first line for Head Record
            head = sourcestream.ReadLine(); //Read Head
            // Kept so that every new batch can start again with the header line.
            headwithTrailer = head;
            chunkFile.Add(headwithTrailer); //use temp string to add for trailer
            // head holds the current line. lineno is 0 for the header and counts detail lines in
            // the current batch from 1, so it is also the record count written into the trailer.
            while (head != null)
            {
                // EndOfStream turns true right after the last line is read. For trailer record
                // types that last line is therefore never submitted, and a trailer is rebuilt for
                // each batch instead.
                if ((sourcestream.EndOfStream) && (recordtype == "CurIR8A" || recordtype == "SupIR8A" || recordtype == "A8B"))
                {
                    break; //Last line is the trailer record
                }
                if (lineno != 0)
                {
                    chunkFile.Add(head);

                    // The person id is Substring(2, 12) of the detail line, trimmed; a line
                    // shorter than 14 characters makes Substring throw.
                    irastrailer.PersonList.Add(head.Substring(2, 12).Trim());
                    if (recordtype == "CurIR8A" || recordtype == "SupIR8A" || recordtype == "A8B")
                    {
                        // The trailer is built from totals that include this line and is appended
                        // only so the full request can be measured; it is removed again below if
                        // the line fits.
                        string trailer = ConstuctIRASTrailer(irastrailer, recordtype, head, lineno);
                        chunkFile.Add(trailer);
                    }

                    // The request is rebuilt from the whole batch for every line read, so a batch
                    // of n lines builds n request bodies.
                    chunkfile = String.Join("\r\n", chunkFile.ToArray());
                    jsonparameter = GetJSONRequest(chunkfile, validateOnly);
                    // Validate conificiton
                    //1) Number of line are no more than 800 
                    //2) The Json file size no more than 8388608 
                    if ((lineno > 800 || Helper.GetJsonStrSize(jsonparameter) > 8388608))
                    {
                        //Discard last row, save the previous one
                        jsonparameter = jsonparameter_b4;
                        irastrailer = irastrailer_b4_added;
                        Output.Add(jsonparameter, irastrailer);
                                                
                        chunkFile.Clear();
                        chunkFile.Add(headwithTrailer);  //Add Head Record begin to new chunk

                        irastrailer = new IRASFile(recordtype);
                        lineno = 1;

                        continue;
                    }

                    // The trailer just added is dropped so the next line can append a new one with
                    // updated totals. jsonparameter still holds the body with this trailer, so the
                    // last batch keeps it.
                    if (recordtype == "CurIR8A" || recordtype == "SupIR8A" || recordtype == "A8B")
                        chunkFile.RemoveAt(chunkFile.Count - 1);

                    jsonparameter_b4 = jsonparameter;
                    // DeepCopy is needed because ConstuctIRASTrailer changes irastrailer in place;
                    // a plain reference would also pick up the next line's amounts.
                    irastrailer_b4_added = irastrailer.DeepCopy();
                }
                head = sourcestream.ReadLine();
                lineno++;
            }

            //Save last one
            if (!Output.ContainsKey(jsonparameter))
                Output.Add(jsonparameter, irastrailer);
            // One entry per batch. The last batch is added only if its body is not already a key,
            // since Dictionary.Add throws on a duplicate key.
            return Output;
        }

        /// <summary>
        /// Adds one detail line's amounts to the running totals in irastrailer, sets its record
        /// count to noofrecord, and returns a trailer line built from those totals. Only CurIR8A,
        /// SupIR8A and A8B build one; any other record type gets an empty string. Amounts are read
        /// with Substring(start, length), so an IR8A line must be at least 381 characters (372 + 9)
        /// and an A8B line at least 9115 (9104 + 11), or Substring throws.
        /// </summary>
        private string ConstuctIRASTrailer(IRASFile irastrailer, string recordtype, string line, int noofrecord)
        {
            StringBuilder trailer = new StringBuilder("");
            switch (recordtype)
            {
                case "CurIR8A":
                case "SupIR8A":
                    irastrailer.NoOfRecord = noofrecord;
                    irastrailer.IR8ATotalAmount += Helper.DecodeAmount(line.Substring(262, 9));  //Total Amount
                    irastrailer.IR8ASalary += Helper.DecodeAmount(line.Substring(309, 9));  //Salary
                    irastrailer.IR8ABonus += Helper.DecodeAmount(line.Substring(318, 9));  //Bonus
                    irastrailer.IR8ADirectorFees += Helper.DecodeAmount(line.Substring(327, 9));  //Director fee
                    irastrailer.IR8AOtherAmount += Helper.DecodeAmount(line.Substring(336, 9));  //Other Income
                    irastrailer.IR8AExemptIncome += Helper.DecodeAmount(line.Substring(354, 9));  //Exempt Income
                    irastrailer.IR8ATaxBornByER += Helper.DecodeAmount(line.Substring(363, 9));  //Tax Borne by Employer
                    irastrailer.IR8ATaxBornByEE += Helper.DecodeAmount(line.Substring(372, 9));  //Tax Amount borned by Employee 
                    irastrailer.IR8ADonation += Helper.DecodeAmount(line.Substring(292, 5));  //Donation
                    irastrailer.IR8ACPF += Helper.DecodeAmount(line.Substring(297, 7));  //CPF Amount 
                    irastrailer.IR8AInsurance += Helper.DecodeAmount(line.Substring(304, 5));  //Insurance
                    irastrailer.IR8AMBF += Helper.DecodeAmount(line.Substring(287, 5));  //MBF 

                    // The trailer begins with '2' and the record count left-justified in 6
                    // characters, so a count of 35 becomes "35    " and the line is 7 characters
                    // so far.
                    trailer.Append("2");
                    trailer.Append(irastrailer.NoOfRecord.ToString().PadRight(6));
                    // Each Insert lands at the current end of the builder, so the offsets step by
                    // the width of 12 passed to EncodeAmount. A shorter result would push a later
                    // index past the end and throw ArgumentOutOfRangeException; a longer one would
                    // shift the later fields.
                    trailer.Insert(7, Helper.EncodeAmount(12, irastrailer.IR8ATotalAmount));
                    trailer.Insert(19, Helper.EncodeAmount(12, irastrailer.IR8ASalary));
                    trailer.Insert(31, Helper.EncodeAmount(12, irastrailer.IR8ABonus));
                    trailer.Insert(43, Helper.EncodeAmount(12, irastrailer.IR8ADirectorFees));
                    trailer.Insert(55, Helper.EncodeAmount(12, irastrailer.IR8AOtherAmount));
                    trailer.Insert(67, Helper.EncodeAmount(12, irastrailer.IR8AExemptIncome));
                    trailer.Insert(79, Helper.EncodeAmount(12, irastrailer.IR8ATaxBornByER));
                    trailer.Insert(91, Helper.EncodeAmount(12, irastrailer.IR8ATaxBornByEE));
                    trailer.Insert(103, Helper.EncodeAmount(12, irastrailer.IR8ADonation));
                    trailer.Insert(115, Helper.EncodeAmount(12, irastrailer.IR8ACPF));
                    trailer.Insert(127, Helper.EncodeAmount(12, irastrailer.IR8AInsurance));
                    trailer.Insert(139, Helper.EncodeAmount(12, irastrailer.IR8AMBF));
                    // With 12-character amounts, the 12 fields end at 151 characters (7 + 144)
                    // before these trailing spaces.
                    trailer.Append(' ', 1049);
                    break;
                case "A8B":
                    irastrailer.NoOfRecord = noofrecord;
                    irastrailer.A8BSecANotQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(2191, 10));  //Amount of Benefit for Section A not qualifying for exemption (after)
                    irastrailer.A8BSecANotQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(2201, 10));//Amount of Benefit for Section A not qualifying for exemption (Before)
                    irastrailer.A8BSecAGainESOPAftAmt += Helper.DecodeAmount(line.Substring(2211, 10));  //Amount of Gains or Profit for Section A (after)
                    irastrailer.A8BSecAGainESOPBefAmt += Helper.DecodeAmount(line.Substring(2221, 10));  //Amount of Gains or Profit for Section A (before)
                    irastrailer.A8BSecBQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(4451, 10));  //Amount of Benefit for Section B qualifying for exemption (after)
                    irastrailer.A8BSecBQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(4461, 10));  //Amount of Benefit for Section B qualifying for exemption (Before)
                    irastrailer.A8BSecBNotQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(4471, 10));  //Amount of Benefit for Section B not qualifying for exemption (after)
                    irastrailer.A8BSecBNotQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(4481, 10));  //Amount of Benefit for Section B not qualifying for exemption (Before)
                    irastrailer.A8BSecBGainESOPAftAmt += Helper.DecodeAmount(line.Substring(4491, 10));  //Amount of Gains or Profit for Section B (after)
                    irastrailer.A8BSecBGainESOPBefAmt += Helper.DecodeAmount(line.Substring(4501, 10));  //Amount of Gains or Profit for Section B (before)
                    irastrailer.A8BSecCQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(6731, 10));  //Amount of Benefit for Section C qualifying for exemption (after)
                    irastrailer.A8BSecCQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(6741, 10));  //Amount of Benefit for Section C qualifying for exemption (Before)
                    irastrailer.A8BSecCNotQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(6751, 10));  //Amount of Benefit for Section C not qualifying for exemption (after)
                    irastrailer.A8BSecCNotQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(6761, 10));  //Amount of Benefit for Section C not qualifying for exemption (Before)
                    irastrailer.A8BSecCGainESOPAftAmt += Helper.DecodeAmount(line.Substring(6771, 10));  //Amount of Gains or Profit for Section C (after)
                    irastrailer.A8BSecCGainESOPBefAmt += Helper.DecodeAmount(line.Substring(6781, 10));  //Amount of Gains or Profit for Section C (before)
                    irastrailer.A8BSecDQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(9011, 10));  //Amount of Benefit for Section D qualifying for exemption (after)
                    irastrailer.A8BSecDQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(9021, 10));  //Amount of Benefit for Section D qualifying for exemption (Before)
                    irastrailer.A8BSecDNotQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(9031, 10));  //Amount of Benefit for Section D not qualifying for exemption (after)
                    irastrailer.A8BSecDNotQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(9041, 10));  //Amount of Benefit for Section D not qualifying for exemption (Before)
                    irastrailer.A8BSecDGainESOPAftAmt += Helper.DecodeAmount(line.Substring(9051, 10));  //Amount of Gains or Profit for Section D (after)
                    irastrailer.A8BSecDGainESOPBefAmt += Helper.DecodeAmount(line.Substring(9061, 10));  //Amount of Gains or Profit for Section D (before)
                    irastrailer.A8BTotalNotQuaExemESOPAftAmt += Helper.DecodeAmount(line.Substring(9071, 11));  //Total Amount of Benefit not qualifying for exemption (after)
                    irastrailer.A8BTotalNotQuaExemESOPBefAmt += Helper.DecodeAmount(line.Substring(9082, 11));  //Total Amount of Benefit not qualifying for exemption (before)
                    irastrailer.A8BTotalGainESOPAftAmt += Helper.DecodeAmount(line.Substring(9093, 11));  //Total Amount of Gains or Profit (after)
                    irastrailer.A8BTotalGainESOPBefAmt += Helper.DecodeAmount(line.Substring(9104, 11));  //Total Amount of Gains or Profit (before)

                    // Same layout as IR8A, with 24 amounts of width 14 starting at offset 7; with
                    // 14-character amounts, the last one ends at 371 (357 + 14).
                    trailer.Append("2");
                    trailer.Append(irastrailer.NoOfRecord.ToString().PadRight(6));
                    trailer.Insert(7, Helper.EncodeAmount(14, irastrailer.A8BSecANotQuaExemESOPAftAmt));
                    trailer.Insert(21, Helper.EncodeAmount(14, irastrailer.A8BSecANotQuaExemESOPBefAmt));
                    trailer.Insert(35, Helper.EncodeAmount(14, irastrailer.A8BSecAGainESOPAftAmt));
                    trailer.Insert(49, Helper.EncodeAmount(14, irastrailer.A8BSecAGainESOPBefAmt));
                    trailer.Insert(63, Helper.EncodeAmount(14, irastrailer.A8BSecBQuaExemESOPAftAmt));
                    trailer.Insert(77, Helper.EncodeAmount(14, irastrailer.A8BSecBQuaExemESOPBefAmt));
                    trailer.Insert(91, Helper.EncodeAmount(14, irastrailer.A8BSecBNotQuaExemESOPAftAmt));
                    trailer.Insert(105, Helper.EncodeAmount(14, irastrailer.A8BSecBNotQuaExemESOPBefAmt));
                    trailer.Insert(119, Helper.EncodeAmount(14, irastrailer.A8BSecBGainESOPAftAmt));
                    trailer.Insert(133, Helper.EncodeAmount(14, irastrailer.A8BSecBGainESOPBefAmt));
                    trailer.Insert(147, Helper.EncodeAmount(14, irastrailer.A8BSecCQuaExemESOPAftAmt));
                    trailer.Insert(161, Helper.EncodeAmount(14, irastrailer.A8BSecCQuaExemESOPBefAmt));
                    trailer.Insert(175, Helper.EncodeAmount(14, irastrailer.A8BSecCNotQuaExemESOPAftAmt));
                    trailer.Insert(189, Helper.EncodeAmount(14, irastrailer.A8BSecCNotQuaExemESOPBefAmt));
                    trailer.Insert(203, Helper.EncodeAmount(14, irastrailer.A8BSecCGainESOPAftAmt));
                    trailer.Insert(217, Helper.EncodeAmount(14, irastrailer.A8BSecCGainESOPBefAmt));
                    trailer.Insert(231, Helper.EncodeAmount(14, irastrailer.A8BSecDQuaExemESOPAftAmt));
                    trailer.Insert(245, Helper.EncodeAmount(14, irastrailer.A8BSecDQuaExemESOPBefAmt));
                    trailer.Insert(259, Helper.EncodeAmount(14, irastrailer.A8BSecDNotQuaExemESOPAftAmt));
                    trailer.Insert(273, Helper.EncodeAmount(14, irastrailer.A8BSecDNotQuaExemESOPBefAmt));
                    trailer.Insert(287, Helper.EncodeAmount(14, irastrailer.A8BSecDGainESOPAftAmt));
                    trailer.Insert(301, Helper.EncodeAmount(14, irastrailer.A8BSecDGainESOPBefAmt));
                    trailer.Insert(315, Helper.EncodeAmount(14, irastrailer.A8BTotalNotQuaExemESOPAftAmt));
                    trailer.Insert(329, Helper.EncodeAmount(14, irastrailer.A8BTotalNotQuaExemESOPBefAmt));
                    trailer.Insert(343, Helper.EncodeAmount(14, irastrailer.A8BTotalGainESOPAftAmt));
                    trailer.Insert(357, Helper.EncodeAmount(14, irastrailer.A8BTotalGainESOPBefAmt));
                    trailer.Append(' ', 8929);
                    break;
            }
            return trailer.ToString();
        }

        /// <summary>
        /// Writes each person id on its own line to the fail list; it is only called with a whole
        /// batch.
        /// </summary>
        private void WriteFailList(List<string> personlist)
        {
            foreach (string personId in personlist)
            {
                _failListStream.WriteLine(personId);
            }
        }
        /// <summary>
        /// Parses the reply and keeps statusCode, msgError and the section named by JSONKeyValue
        /// for the record type. Only the matching slot is filled and the other three are set to
        /// null, so readers must use the same record type. JObject.Parse throws on text that is not
        /// a JSON object, and SelectToken returns null for a missing section, so reading output
        /// from it then throws.
        /// </summary>
        private ResponseParameter DecodeJsonResponse(string jsonresponse, string recordtype)
        {
            ResponseParameter responsepara = new ResponseParameter();
            outputParameter outputpara = new outputParameter();
            string JSONTag = "";

            JObject parsedJsonResult = JObject.Parse(jsonresponse);

            responsepara.statusCode = (string)parsedJsonResult["statusCode"];
            responsepara.msgError = (string)parsedJsonResult["msgError"];
            switch (recordtype)
            {
                case "CurIR8A":
                case "SupIR8A":
                    JSONTag = JSONKeyValue.JSONIR8A;
                    break;
                case "IR8S":
                    JSONTag = JSONKeyValue.JSONIR8S;
                    break;
                case "A8A":
                    JSONTag = JSONKeyValue.JSONA8A;
                    break;
                case "A8B":
                    JSONTag = JSONKeyValue.JSONA8B;
                    break;
            }
            JToken resultsValue = parsedJsonResult.SelectToken(JSONTag);
            outputpara.output = (string)resultsValue.SelectToken("output");
            outputpara.warnings = GetResponseError(resultsValue, "warnings");
            outputpara.errors = GetResponseError(resultsValue, "errors");

            switch (recordtype)
            {
                case "CurIR8A":
                case "SupIR8A":
                    responsepara.ir8a = outputpara;
                    responsepara.ir8s = null;
                    responsepara.a8a = null;
                    responsepara.a8b = null;
                    break;
                case "IR8S":
                    responsepara.ir8a = null;
                    responsepara.ir8s = outputpara;
                    responsepara.a8a = null;
                    responsepara.a8b = null;
                    break;
                case "A8A":
                    responsepara.ir8a = null;
                    responsepara.ir8s = null;
                    responsepara.a8a = outputpara;
                    responsepara.a8b = null;
                    break;
                case "A8B":
                    responsepara.ir8a = null;
                    responsepara.ir8s = null;
                    responsepara.a8a = null;
                    responsepara.a8b = outputpara;
                    break;
            }

            return responsepara;

        }
        /// <summary>
        /// Builds one WarnErrorOutput for each non-empty object in the array under key, copying
        /// recordType, recordField, recordIdentifier and error; empty objects are skipped. An array
        /// item that is not an object makes the cast in the foreach throw.
        /// </summary>
        private List<WarnErrorOutput> GetResponseError(JToken tokenvalue, string key)
        {
            List<WarnErrorOutput> error = new List<WarnErrorOutput>();
            foreach (JObject errorValue in (JArray)tokenvalue.SelectToken(key))
            {
                if (errorValue.Count != 0)
                {

                    WarnErrorOutput errorrule = new WarnErrorOutput();
                    errorrule.recordType = (string)errorValue.SelectToken("recordType");
                    errorrule.recordField = (string)errorValue.SelectToken("recordField");
                    errorrule.recordIdentifier = (string)errorValue.SelectToken("recordIdentifier");
                    errorrule.error = (string)errorValue.SelectToken("error");
                    error.Add(errorrule);
                }
            }
            return error;

        }
        /// <summary>
        /// Writes the list to the log only when it is not empty, as a heading, a column line and
        /// one comma-separated line per entry. Returns the number of entries.
        /// </summary>
        private int GetWarnErrorCount(List<WarnErrorOutput> output, string message)
        {
            int errcnt = 0;
            if (output.Count != 0)
            {
                _debugLog.WriteAllLog(message);
                _debugLog.WriteAllLog("-----------------------------------------------------------------");
                _debugLog.WriteAllLog("RecordType,RecordField,RecordIdentifier,Error");
                foreach (WarnErrorOutput errorevery in output)
                {
                    _debugLog.WriteAllLog(errorevery.recordType + "," + errorevery.recordField + "," + errorevery.recordIdentifier + "," + errorevery.error);
                    errcnt++;
                }
                _debugLog.WriteAllLog("");
            }

            return errcnt;

        }

        /// <summary>
        /// Each WE_DETAIL entry adds one, so two entries on the same person add two. The first
        /// entry of any other record type sets the count to the batch size and stops. Example: in a
        /// batch of 50, entries detail, detail, header give 50, while three detail entries give 3.
        /// </summary>
        private int GetWarnErrorPersonCount(List<WarnErrorOutput> output, int totalPerCount)
        {
            int count = 0;
            if (output.Count != 0)
            {
                foreach (WarnErrorOutput errorevery in output)
                {
                    if (errorevery.recordType == WarnErrorRecordType.WE_DETAIL)
                    {
                        count++;
                    }
                    else
                    {
                        //There if not person record just take all the record as error record
                        count = totalPerCount;
                        break;
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Logs status and message, then splits the section's output on '|' and logs fields 0 to 5
        /// and 7; field 6 is not logged. The basis year shown is the fourth field minus one. An
        /// output with fewer than eight fields throws IndexOutOfRangeException, and a non-numeric
        /// fourth field makes Convert.ToInt32 throw.
        /// </summary>
        private void DisplayOutMessage(string recordtype, ResponseParameter responsepara)
        {
            string outPutresp = "";
            _debugLog.WriteDebugLog("Status Code                      : " + responsepara.statusCode);
            _debugLog.WriteDebugLog("Error Message                    : " + responsepara.msgError);
            _debugLog.WriteDebugLog("");

            switch (recordtype)
            {
                case "CurIR8A":
                case "SupIR8A":
                    outPutresp = responsepara.ir8a.output;
                    break;
                case "IR8S":
                    outPutresp = responsepara.ir8s.output;
                    break;
                case "A8A":
                    outPutresp = responsepara.a8a.output;
                    break;
                case "A8B":
                    outPutresp = responsepara.a8b.output;
                    break;
            }
            if (!string.IsNullOrEmpty(outPutresp))
            {
                string[] output_elem = outPutresp.Split('|');
                _debugLog.WriteDebugLog("Submission Reference No.         : " + output_elem[0]);
                _debugLog.WriteDebugLog("Organisation Name                : " + output_elem[1]);
                _debugLog.WriteDebugLog("Organisation Reference Number    : " + output_elem[2]);
                _debugLog.WriteDebugLog("Basis Year                       : " + (Convert.ToInt32(output_elem[3]) - 1));
                _debugLog.WriteDebugLog("File Type                        : " + output_elem[4]);
                _debugLog.WriteDebugLog("Submission Date Time(ddMMyyHHmm) : " + output_elem[5]);
                _debugLog.WriteDebugLog("Number of Records                : " + output_elem[7]);
                _debugLog.WriteDebugLog("");
            }

        }
        /// <summary>
        /// Runs only after an OK reply. Logs IR8A income and deduction totals with no decimals, or
        /// two A8B totals with two decimals; other record types log nothing.
        /// </summary>
        private void DisplayTrailerInfo(string recordtype, IRASFile ir8afile)
        {
            switch (recordtype)
            {
                case "CurIR8A":
                case "SupIR8A":
                    _debugLog.WriteDebugLog("         --------------------- INCOME -------------------");
                    _debugLog.WriteDebugLog("          Salary         : " + Helper.FormatDobuleToCurrency(ir8afile.IR8ASalary, 0));
                    _debugLog.WriteDebugLog("          Bonus          : " + Helper.FormatDobuleToCurrency(ir8afile.IR8ABonus, 0));
                    _debugLog.WriteDebugLog("          Director's Fee : " + Helper.FormatDobuleToCurrency(ir8afile.IR8ADirectorFees, 0));
                    _debugLog.WriteDebugLog("          Others         : " + Helper.FormatDobuleToCurrency(ir8afile.IR8AOtherAmount, 0));
                    _debugLog.WriteDebugLog("");
                    _debugLog.WriteDebugLog("         --------------------- DEDUCTION -------------------");
                    _debugLog.WriteDebugLog("          CPF/Designated Pension or Provident Fund : " + Helper.FormatDobuleToCurrency(ir8afile.IR8ACPF, 0));
                    _debugLog.WriteDebugLog("          Donation                                 : " + Helper.FormatDobuleToCurrency(ir8afile.IR8ADonation, 0));
                    _debugLog.WriteDebugLog("          MBMF                                     : " + Helper.FormatDobuleToCurrency(ir8afile.IR8AMBF, 0));
                    _debugLog.WriteDebugLog("");
                    break;
                case "A8B":
                    _debugLog.WriteDebugLog("          Total Gross Amount Of gains - S10(1)(b)  : " + Helper.FormatDobuleToCurrency(ir8afile.A8BTotalGainESOPAftAmt, 2));
                    _debugLog.WriteDebugLog("          Total Gross Amount Of gains - S10(1)(g)  : " + Helper.FormatDobuleToCurrency(ir8afile.A8BTotalNotQuaExemESOPBefAmt, 2));
                    _debugLog.WriteDebugLog("");
                    break;
            }

        }
        #endregion

    }

    /// <summary>
    /// Supplies the HTTP request and JSON body; all batching and reply handling stay in the base
    /// class.
    /// </summary>
    public class NormalPassAPISubmit : IRASAPISubmit
    {
        public NormalPassAPISubmit(Log log, string accessToken)
            : base(log, accessToken)
        {
        }

        /// <summary>
        /// Builds a POST request to the sandbox URL when debugMode is true, otherwise to APIURL.
        /// The request has a JSON content type and carries the client id and secret from
        /// PassInParametr as headers.
        /// </summary>
        protected override HttpWebRequest GetHttpWebRequest()
        {
            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create((PassInParametr.debugMode == true ? IRASURL.APIURL_SANDBOX : IRASURL.APIURL));
            httpWReq.ContentType = "application/json;";
            httpWReq.Method = "POST";
            httpWReq.Headers["X-IBM-Client-Id"] = PassInParametr.clientId;
            httpWReq.Headers["X-IBM-Client-Secret"] = PassInParametr.secretKey;
            return httpWReq;
        }
        /// <summary>
        /// Fills InputParameter with the run's flags and user details, and puts the chunk text into
        /// the one input slot for the record type, leaving the rest null. CurIR8A and SupIR8A both
        /// use ir8aInput, and an unknown record type leaves all four slots null.
        /// Helper.GenerateJsonRequest turns the result into the request string.
        /// </summary>
        protected override string GetJSONRequest(string chunkFile, bool validateOnly)
        {
            InputParameter jsoninput = new InputParameter();
            jsoninput.validateOnly = validateOnly;
            jsoninput.bypass = PassInParametr.bypass;
            jsoninput.userID = PassInParametr.userId;
            jsoninput.userIDType = PassInParametr.userIdType;
            jsoninput.ir8aInput = null;
            jsoninput.ir8sInput = null;
            jsoninput.a8aInput = null;
            jsoninput.a8bInput = null;
            jsoninput.inputType = "TEXT";
            jsoninput.clientID = PassInParametr.clientId;

            if (PassInParametr.recordType == "CurIR8A" || PassInParametr.recordType == "SupIR8A" )
            {
                jsoninput.ir8aInput = chunkFile;
            }
            else if (PassInParametr.recordType == "IR8S")
            {
                jsoninput.ir8sInput = chunkFile;
            }
            else if (PassInParametr.recordType == "A8A")
            {
                jsoninput.a8aInput = chunkFile;
            }
            else if (PassInParametr.recordType == "A8B")
            {
                jsoninput.a8bInput = chunkFile;
            }

            return Helper.GenerateJsonRequest(jsoninput);
        }

    }
}
