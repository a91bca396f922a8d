/*
 * Direct checks of two Helper routines. One encodes amounts into fixed-width text and decodes them
 * back. The other judges a JSON response body and writes what it found to a Log's debug file.
 */
using System.IO;
using LorreRex;
using Xunit;

namespace Program.Tests.LorreRex
{
    public class RuleTests
    {
        [Fact]
        public void AmountsEncodeSignIntoLastDigitAndDecodeBack()
        {
            // Amounts are zero-padded to the width, and the last character carries both the final
            // digit and the sign. 45 in six gives "00004E" and -120 in five gives "0012}".
            // Decoding reverses this, ignores surrounding spaces and treats a plain last digit as
            // positive.
            Assert.Equal("00004E", Helper.EncodeAmount(6, 45));
            Assert.Equal("0012}", Helper.EncodeAmount(5, -120));
            Assert.Equal("000", Helper.EncodeAmount(3, 0));
            Assert.Equal(123, Helper.DecodeAmount("12C"));
            Assert.Equal(-123, Helper.DecodeAmount("12L"));
            Assert.Equal(-120, Helper.DecodeAmount(" 0012} "));
            Assert.Equal(57, Helper.DecodeAmount("57"));
        }

        [Fact]
        public void GatewayErrorEmptyAndNonJsonBodiesAreRejected()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Log log = new Log(Path.Combine(folder, "a.log"), Path.Combine(folder, "d.log"));

            // A gateway error body and a non-JSON body both give 0, an empty body gives -1 and a
            // statusCode of 200 gives 1. The gateway fields and the format complaint go to the
            // debug log.
            Assert.Equal(0, Helper.ValidateJsonResponse("{\"httpCode\":\"401\",\"httpMessage\":\"Unauthorized\",\"moreInformation\":\"No client id\"}", log));
            Assert.Equal(-1, Helper.ValidateJsonResponse("", log));
            Assert.Equal(0, Helper.ValidateJsonResponse("<html/>", log));
            Assert.Equal(1, Helper.ValidateJsonResponse("{\"statusCode\":\"200\"}", log));
            // The log is flushed so the debug file holds these lines before it is read.
            log.Flush();

            string debug = File.ReadAllText(Path.Combine(folder, "d.log"));
            Assert.Contains("Code              :401", debug);
            Assert.Contains("More Information                 :No client id", debug);
            Assert.Contains("Invalid JSON Response Format", debug);
        }
    }
}
