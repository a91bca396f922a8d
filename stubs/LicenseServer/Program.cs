// STAND-IN for the licence server. It serves ILicenseService over .NET Remoting at
// tcp://127.0.0.1:<port, default 8900>/SageUBS_Server and refuses every licence.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using UBS.Phoenix.License;
using UBS.Phoenix.Services;

namespace LicenseServer
{
    public class RefusingLicenseService : MarshalByRefObject, ILicenseService
    {
        public List<string> GetProductCodeList(ProductSku.Family family)
        {
            return new List<string> { family.ToString() };
        }

        public LicenseServiceMessage GetLicenseItem(string productCode, string key)
        {
            // Refuses every product and key alike, whereas the real licence server grants a
            // licence when the key is valid for the product.
            return new LicenseServiceMessage { BoolValue = false, License = null };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Serve(args.Length > 0 ? int.Parse(args[0]) : 8900);
            Console.WriteLine("Licence stand-in serving tcp://127.0.0.1:" + (args.Length > 0 ? args[0] : "8900") + "/SageUBS_Server (refuses every licence)");
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Serve(int port)
        {
            IDictionary props = new Hashtable { { "port", port }, { "bindTo", "127.0.0.1" }, { "name", "licence" + port } };
            ChannelServices.RegisterChannel(new TcpChannel(props, null, null), false);
            RemotingServices.Marshal(new RefusingLicenseService(), "SageUBS_Server", typeof(ILicenseService));
        }
    }
}
