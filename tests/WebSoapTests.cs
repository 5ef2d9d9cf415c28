/*
 * Calls the generated PostCoderWebSOAP client against a WebSoapService started in-process for each
 * test on a free loopback port, serving the shared control file's data. The tests use a plain
 * call, a Begin/End pair and an event-based async call, and check how an unknown postcode comes
 * back inside the result.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Cyreria.PostCoderNet.PostCoderSOAP;
using Cyreria.PostCoderNet.Stubs;
using Xunit;

namespace Cyreria.PostCoderNet.Tests
{
    /// <summary>
    /// PostCoderWebSOAP against the stand-in service, started in-process on a free loopback port.
    /// </summary>
    public class WebSoapTests : IDisposable
    {
        private readonly WebSoapService service;
        private readonly PostCoderWebSOAP client = new PostCoderWebSOAP();

        public WebSoapTests()
        {
            // Binding to port 0 lets the system choose a free port. The listener is stopped so the
            // service can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            service = WebSoapService.Start(port, Engine.ControlFile);
            client.Url = "http://127.0.0.1:" + port + "/websoap.php";
        }

        public void Dispose()
        {
            service.Stop();
        }

        [Fact]
        public void GetsThePremiseListOfAPostcode()
        {
            PremiseListResult result = client.getPremiseList("ZX1 2AD", "id", "user", "password");

            Assert.Equal("1", result.number_results);
            Assert.Equal("0", result.error_code);
            Assert.Equal("1", result.pcupdate.postcode_updated);
            PremiseListAddress address = Assert.Single(result.addresses);
            Assert.Equal("Church Lane", address.street);
            Assert.Equal(new[] { "1", "3", "The Old Rectory" }, Array.ConvertAll(address.premises, p => p.premise));

            MatchAddressAddress match = Assert.Single(client.getMatchAddress("Acme Widgets Ltd, 16 High Street, ZX1 2AB", "", "", "").addresses);
            Assert.Equal("Acme Widgets Ltd", Assert.Single(match.premises).organisation);
            // The Begin call gets no callback or state, and End blocks until the reply arrives.
            Assert.Equal("High Street", Assert.Single(client.EndgetThrfareAddresses(client.BegingetThrfareAddresses("ZX1 2AB", "", "", "", null, null)).addresses).street);
            Assert.Equal("Kingsford West", client.getPostzon("ZX9 4BT", "", "", "").localauthoritywardname);
        }

        [Fact]
        public void RaisesTheCompletedEventOfAnAsyncCall()
        {
            GridsResult result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handler is attached before the async call starts. WaitOne then bounds the wait
            // at ten seconds.
            client.getGridsCompleted += (sender, e) => { result = e.Result; done.Set(); };

            client.getGridsAsync("ZX1 2AD", "", "", "");

            Assert.True(done.WaitOne(10000));
            Assert.Equal("451500", result.grideast);
            Assert.Equal("52.00270", result.latitude_etrs89);
        }

        [Fact]
        public void ReportsAnUnknownPostcode()
        {
            PremiseListResult result = client.getPremiseList("ZX9 9ZZ", "", "", "");

            // An unknown postcode is reported through the result's error fields with an empty
            // address array, not through an exception.
            Assert.Equal("100", result.error_code);
            Assert.Equal("Postcode ZX9 9ZZ not found", result.error_message);
            Assert.Equal("0", result.number_results);
            Assert.Empty(result.addresses);
        }
    }
}
