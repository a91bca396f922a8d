// STAND-IN for the SIS Premise host's part in starting the plug-in, as an example program:
// it creates the plug-in, calls Init, prints the outcome and calls Close.
using System;
using UBS.SIS.Premise;

namespace PremiseHost
{
    public static class Program
    {
        public static int Main()
        {
            SisPremiseAppHRMS.SisPremiseAppHRMS app = new SisPremiseAppHRMS.SisPremiseAppHRMS();
            int result = 0;
            try
            {
                app.Init(new PremiseAppInitConfig());
                Console.WriteLine("Init succeeded: " + app.DisplayName + ", product " + app.ProductCode + ", version " + app.Version);
            }
            catch (MethodErrorException e)
            {
                Console.WriteLine("Init refused: code " + e.Code + ", " + e.Message);
                result = e.Code;
            }
            catch (Exception e)
            {
                Console.WriteLine("Init failed: " + e.GetType().Name + ": " + e.Message);
                result = -1;
            }
            app.Close();
            return result;
        }
    }
}
