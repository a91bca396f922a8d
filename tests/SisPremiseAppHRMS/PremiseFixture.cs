using Xunit;

namespace Program.Tests.SisPremiseAppHRMS
{
    /// <summary>Serves the refusing licence stand-in at the address the plug-in asks (127.0.0.1:8900).</summary>
    public class LicenceServerFixture
    {
        public LicenceServerFixture()
        {
            LicenseServer.Program.Serve(8900);
        }
    }

    [CollectionDefinition("Premise")]
    public class PremiseCollection : ICollectionFixture<LicenceServerFixture> { }
}
