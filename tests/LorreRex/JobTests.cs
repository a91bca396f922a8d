/*
 * End-to-end runs of LorreRex.exe through LorreRexRun, covering totals, files without trailers,
 * batching, error lists, user ID type C and bad parameters. Each test writes a fixed-width file
 * with a header and person lines. It then starts the program against the local API server and
 * inspects the exit code, the pass and fail lists, and the two logs. In every case shown here, the
 * exit code equals the number of persons that passed.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests.LorreRex
{
    /// <summary>
    /// The IRAS collection gives every test here one shared IrasServerFixture, so the server starts
    /// once and the config file is written once.
    /// </summary>
    [Collection("IRAS")]
    public class JobTests
    {
        [Fact]
        public void L1_IR8AFilePassesWithTotalsInDebugLog()
        {
            LorreRexRun run = new LorreRexRun();
            // The expected debug totals are sums over the three persons. Salary is
            // 50000+42000+30000 = 122,000, bonus is 1000-200+0 = 800, CPF is 12000+8000 = 20,000
            // and donation is 10+0+5 = 15. The basis year 2025 and the organisation name come from
            // the header that Write adds.
            string file = run.Write("ir8a.txt", 1200, new[] {
                LorreRexRun.IR8A("S0000001A", 50000, 1000, 12000, 10),
                LorreRexRun.IR8A("S0000002B", 42000, -200, 8000, 0),
                LorreRexRun.IR8A("G0000003C", 30000, 0, 0, 5) }, true);

            run.Start(file, "CurIR8A", userIdType: "11");

            Assert.Equal(3, run.ExitCode);
            Assert.Equal(new[] { "S0000001A", "S0000002B", "G0000003C" }, run.PassList);
            Assert.Contains("Salary         : ¤122,000", run.DebugLog);
            Assert.Contains("Bonus          : ¤800", run.DebugLog);
            Assert.Contains("CPF/Designated Pension or Provident Fund : ¤20,000", run.DebugLog);
            Assert.Contains("Donation                                 : ¤15", run.DebugLog);
            Assert.Contains("Organisation Name                : ACME TRADING PTE LTD", run.DebugLog);
            Assert.Contains("Basis Year                       : 2025", run.DebugLog);
        }

        [Theory]
        [InlineData("IR8S")]
        [InlineData("A8A")]
        public void L2_FileWithoutTrailerPassesEveryPerson(string recordType)
        {
            LorreRexRun run = new LorreRexRun();
            // No trailer is written, and validateOnly "0" asks for submission rather than
            // validation only. The record count of 2 is worked out from the detail lines.
            string file = run.Write("f.txt", 600, new[] { LorreRexRun.Line(600, 0, "1", 2, "S0000001A"), LorreRexRun.Line(600, 0, "1", 2, "S0000002B") }, false);

            run.Start(file, recordType, userIdType: "2", validateOnly: "0");

            Assert.Equal(2, run.ExitCode);
            Assert.Contains("Number of Records                : 2", run.DebugLog);
        }

        [Fact]
        public void L2_A8BFileGetsRebuiltTrailerAndTotals()
        {
            LorreRexRun run = new LorreRexRun();
            // A8B amounts are in cents. The first total is 250050+100 = 250150, shown as 2,501.50.
            // The second is 1000+2000 = 3000, shown as 30.00. The trailer built by Write holds
            // only "2" and the count, so these totals come from the detail lines.
            string file = run.Write("a8b.txt", 9300, new[] { LorreRexRun.A8B("S0000001A", 250050, 1000), LorreRexRun.A8B("S0000002B", 100, 2000) }, true);

            run.Start(file, "A8B", userIdType: "4");

            Assert.Equal(2, run.ExitCode);
            Assert.Contains("S10(1)(b)  : ¤2,501.50", run.DebugLog);
            Assert.Contains("S10(1)(g)  : ¤30.00", run.DebugLog);
        }

        [Fact]
        public void L3_MoreThan800EmployeesGoInBatchesWithOwnTrailers()
        {
            LorreRexRun run = new LorreRexRun();
            // With 801 persons the run splits into a batch of 800 and a batch of 1. Each batch
            // gets its own Number of Records line, in that order.
            string file = run.Write("big.txt", 1200, Enumerable.Range(1, 801).Select(i => LorreRexRun.IR8A("S" + i.ToString("D7") + "A", 1000, 0, 0, 0)), true);

            run.Start(file, "SupIR8A", userIdType: "A");

            Assert.Equal(801, run.PassList.Length);
            Assert.Contains("Total No. of Batch Processed      : 2", run.Log);
            Assert.Contains("Total No. of Batch Failed         : 0", run.Log);
            Assert.Equal(new[] { "800", "1" }, Regex.Matches(run.DebugLog, @"Number of Records\s+: (\d+)").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void L4_ErrorsSendBatchToFailListAndCountPersons()
        {
            LorreRexRun run = new LorreRexRun();
            // Two of the four persons have a blank ID. One error fails the whole batch, so all
            // four land in the fail list while the error count is 2.
            string file = run.Write("bad.txt", 1200, new[] {
                LorreRexRun.IR8A("S0000001A", 1000, 0, 0, 0), LorreRexRun.IR8A("", 1000, 0, 0, 0),
                LorreRexRun.IR8A("S0000003C", 1000, 0, 0, 0), LorreRexRun.IR8A("", 1000, 0, 0, 0) }, true);

            run.Start(file, "CurIR8A");

            Assert.Equal(0, run.ExitCode);
            Assert.Empty(run.PassList);
            Assert.Equal(4, run.FailList.Length);
            Assert.Contains("Error Listing", run.Log);
            Assert.Contains("1,Employee ID,,Employee ID is blank", run.Log);
            Assert.Contains("Total No. of Records with Error   : 2", run.Log);
            Assert.Contains("Total No. of Batch Failed         : 1", run.Log);
        }

        [Fact]
        public void L5_CorpPassValidatesWithEmptyTokenAndSubmitsWithApplicationToken()
        {
            LorreRexRun validate = new LorreRexRun();
            // Validation with user ID type C and debug mode on goes to the sandbox
            // EmpIncomeRecords address that the fixture wrote into the config.
            validate.Start(validate.Write("a.txt", 600, new[] { LorreRexRun.Line(600, 0, "1", 2, "S0000001A") }, false), "A8A", userIdType: "C", debugMode: "1");
            Assert.Equal(1, validate.ExitCode);
            Assert.Contains("/sb/EmpIncomeRecords/Submit", validate.DebugLog);

            LorreRexRun submit = new LorreRexRun();
            // Submission with a callback, tax agent "1" and state "s1" gets an access token. The
            // debug log shows the tax agent flag.
            submit.Start(submit.Write("a.txt", 600, new[] { LorreRexRun.Line(600, 0, "1", 2, "S0000001A") }, false), "A8A", userIdType: "C",
                validateOnly: "0", callbackUrl: "http://localhost/cb", taxAgent: "1", state: "s1");
            Assert.Equal(1, submit.ExitCode);
            Assert.Contains("CorpPass : access token received", submit.Log);
            Assert.Contains("Tax Agent            : true", submit.DebugLog);
        }

        [Fact]
        public void L5_CorpPassWithoutTokenPostsNothing()
        {
            LorreRexRun run = new LorreRexRun();
            // Unlike the submission above, no state is passed and no token arrives. Nothing is
            // sent, no pass list file is written and the exit code is 0.
            run.Start(run.Write("a.txt", 600, new[] { LorreRexRun.Line(600, 0, "1", 2, "S0000001A") }, false), "A8A", userIdType: "C", validateOnly: "0", callbackUrl: "http://localhost/cb");

            Assert.Equal(0, run.ExitCode);
            Assert.Contains("no access token", run.Log);
            Assert.DoesNotContain("Send the Request to IRAS", run.Log);
            Assert.False(File.Exists(Path.Combine(run.Folder, "IRASDirectSubmitPassList.log")));
        }

        [Theory]
        [InlineData("missing.txt", "CurIR8A", "client", "secret", "Error : Original file does not exist")]
        [InlineData("f.txt", "IR8A", "client", "secret", "Error : Invalid file submission type")]
        [InlineData("f.txt", "IR8S", "", "secret", "Error : Client ID cannot be blank")]
        [InlineData("f.txt", "IR8S", "client", "", "Error : Client Secret cannot be blank")]
        public void L6_WrongParametersLogErrorAndExitZero(string file, string recordType, string clientId, string secret, string error)
        {
            LorreRexRun run = new LorreRexRun();
            // The input file is always written, so only the parameter under test is wrong.
            // "missing.txt" is the one name never created.
            run.Write("f.txt", 600, new[] { LorreRexRun.Line(600, 0, "1", 2, "S0000001A") }, false);

            run.Start(file, recordType, clientId: clientId, secret: secret);

            Assert.Equal(0, run.ExitCode);
            Assert.Contains(error, run.Log);
            Assert.DoesNotContain("Processing Batch", run.Log);
        }
    }
}
