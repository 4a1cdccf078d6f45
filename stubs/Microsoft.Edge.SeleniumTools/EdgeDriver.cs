// Stands in for the package Microsoft.Edge.SeleniumTools, which is not served here: only the
// members that DriverProvider calls, handing on to Selenium.WebDriver 3.141.0.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;

namespace Microsoft.Edge.SeleniumTools
{
    public class EdgeOptions : DriverOptions
    {
        private readonly List<string> arguments = new List<string>();

        public EdgeOptions()
        {
            BrowserName = "MicrosoftEdge";
        }

        public bool UseChromium { get; set; }

        public void AddArgument(string argument)
        {
            arguments.Add(argument);
        }

        // Not called by DriverProvider.
        public override void AddAdditionalCapability(string capabilityName, object capabilityValue)
        {
            // This stub always throws, whereas the package's EdgeOptions stores the capability for
            // the session.
            throw new NotSupportedException();
        }

        public override ICapabilities ToCapabilities()
        {
            DesiredCapabilities capabilities = GenerateDesiredCapabilities(true);
            // In this stub only the added arguments go under ms:edgeOptions.
            if (UseChromium)
                capabilities.SetCapability("ms:edgeOptions", new Dictionary<string, object> { ["args"] = arguments });
            return capabilities;
        }
    }

    public class EdgeDriverService : DriverService
    {
        private EdgeDriverService(string path, int port, string fileName)
            : base(path, port, fileName, null)
        {
        }

        public static EdgeDriverService CreateChromiumService(string path, string fileName)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return new EdgeDriverService(path, port, fileName);
        }
    }

    public class EdgeDriver : RemoteWebDriver
    {
        public EdgeDriver(EdgeDriverService service, EdgeOptions options)
            : base(new DriverServiceCommandExecutor(service, TimeSpan.FromSeconds(60)), options.ToCapabilities())
        {
        }
    }
}
