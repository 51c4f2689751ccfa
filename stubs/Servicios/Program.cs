// Stand-in host for the WCF services of core banking, the insurance calculator, documents and attachments, which
// can't be had: every class of this program that implements a [ServiceContract] interface is hosted at
// http://127.0.0.1:<port>/<interface name without its leading I>.svc (port: first argument, default 8090); the courier
// slip page (BoletaMensajeria.cs) on the next port.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace Servicios
{
    public static class Program
    {
        public static List<ServiceHost> Start(int port)
        {
            var hosts = new List<ServiceHost>();
            foreach (Type type in typeof(Program).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && t.Namespace == "Servicios"))
                foreach (Type contract in type.GetInterfaces().Where(i => i.IsDefined(typeof(ServiceContractAttribute), false)))
                {
                    var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
                    binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                    binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                    var host = new ServiceHost(type);
                    host.AddServiceEndpoint(contract, binding, string.Format("http://127.0.0.1:{0}/{1}.svc", port, contract.Name.Substring(1)));
                    host.Open();
                    hosts.Add(host);
                }
            return hosts;
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            foreach (ServiceHost host in Start(port))
                Console.WriteLine("listening: " + host.Description.Endpoints[0].Address);
            BoletaMensajeria.Start(port + 1);
            Console.WriteLine("listening: http://127.0.0.1:" + (port + 1) + "/Boleta");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
