using System.Collections.Generic;
using global::SisPremiseAppHRMS.Core;
using UBS.Phoenix.License;
using UBS.SIS.Premise;
using Xunit;
using HRMS = global::SisPremiseAppHRMS.SisPremiseAppHRMS;

namespace Program.Tests.SisPremiseAppHRMS
{
    /// <summary>
    /// Joining this collection starts the licence service fixture once before these tests run, and
    /// xUnit does not run tests in the same collection in parallel.
    /// </summary>
    [Collection("Premise")]
    public class StartTests
    {
        class NoAutomationClass : HRMS
        {
            /// <summary>
            /// This class name matches no automation server, so Init fails with -1000 instead of
            /// the licence refusal's -1.
            /// </summary>
            protected override string VfpComType { get { return "NoSuchServer.Class"; } }
        }

        [Fact]
        public void H1_InitIsRefusedByLicenceThenCallsFailAfterClose()
        {
            HRMS app = new HRMS();

            MethodErrorException refused = Assert.Throws<MethodErrorException>(() => app.Init(new PremiseAppInitConfig()));
            Assert.Equal(-1, refused.Code);
            Assert.Equal("No valid license found.", refused.Message);
            Assert.Equal("Test Sis App", app.DisplayName);
            Assert.True(app.RequireAuthentication);
            Assert.Equal(true, app.Authenticate("user", "pass"));
            Assert.Equal(true, app.Authenticate("user", "pass", "C01", "GetUserList"));
            Assert.True(app.VerifyAccessControl(SisControlAccessType.Method, null));
            Assert.Empty(app.GetSisUserList());

            app.Close();
            MethodErrorException closed = Assert.Throws<MethodErrorException>(() => app.GetActiveCompanyList("user", "pass"));
            Assert.Equal(-1001, closed.Code);
        }

        [Fact]
        public void H1_InitWithoutAutomationClassFailsWithMinus1000()
        {
            MethodErrorException e = Assert.Throws<MethodErrorException>(() => new NoAutomationClass().Init(new PremiseAppInitConfig()));

            Assert.Equal(-1000, e.Code);
        }

        [Fact]
        public void LicenceLoadInfoFindsNoLicenceOnRefusingService()
        {
            License license = new License("127.0.0.1", 8900);

            Assert.Null(license.LoadInfo(ProductSku.Family.SAGE300ERP));
            Assert.Equal("127.0.0.1", license.Host);
            Assert.Equal(8900, license.Port);
        }
    }
}
