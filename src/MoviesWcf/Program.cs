/*
 * Hosts MoviesWS as an HTTP web service at the first command-line argument or a localhost default,
 * until a console line is read.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace MoviesWcf
{
    class Program
    {
        static void Main(string[] args)
        {
            var host = new WebServiceHost(typeof(MoviesWS), new Uri(args.Length > 0 ? args[0] : "http://localhost:8080/"));
            // PerCall creates a fresh service object for each request.
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            host.Open();
            Console.WriteLine("MoviesWS listening on " + host.BaseAddresses[0]);
            Console.ReadLine();
            host.Close();
        }
    }
}
