// Stand-in for the address web service that PostCoderWebSOAP (src/PostCoderSOAP/Reference.cs) calls:
// not the real service. It serves the proxy's five SOAP 1.1 rpc/encoded operations on 127.0.0.1 and
// answers each from the engine stand-in through PostCoderAPINet, writing the proxy's own result types
// with SOAP encoding. It holds no accounts: the identifier, username and password are not checked.
// Start: mono websoap.exe <port> <control file>
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using Cyreria.PostCoderNet.Net;
using Cyreria.PostCoderNet.PostCoderSOAP;

namespace Cyreria.PostCoderNet.Stubs
{
    public class WebSoapService
    {
        private const string ServiceNamespace = "http://www.address-lookup.example/websoap";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string EncodingNamespace = "http://schemas.xmlsoap.org/soap/encoding/";

        private readonly HttpListener listener = new HttpListener();
        private readonly string controlFile;

        private WebSoapService(int port, string controlFile)
        {
            this.controlFile = controlFile;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// Starts serving on 127.0.0.1 at the port, answering from the engine's control file.
        /// </summary>
        public static WebSoapService Start(int port, string controlFile)
        {
            WebSoapService service = new WebSoapService(port, controlFile);
            service.listener.Start();
            Thread thread = new Thread(service.Serve);
            thread.IsBackground = true;
            thread.Start();
            return service;
        }

        public void Stop()
        {
            listener.Close();
        }

        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: websoap.exe <port> <control file>");
                return 2;
            }
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("Serving on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Respond(context);
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    byte[] text = Encoding.UTF8.GetBytes(e.Message);
                    context.Response.OutputStream.Write(text, 0, text.Length);
                }
                context.Response.Close();
            }
        }

        private void Respond(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlNamespaceManager names = new XmlNamespaceManager(request.NameTable);
            names.AddNamespace("soap", SoapNamespace);
            XmlElement operation = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", names);
            object result = Answer(operation.LocalName, operation.SelectSingleNode("*").InnerText);

            XmlReflectionMember member = new XmlReflectionMember();
            member.MemberName = "return";
            member.MemberType = result.GetType();
            XmlMembersMapping mapping = new SoapReflectionImporter().ImportMembersMapping(operation.LocalName + "Response", ServiceNamespace, new XmlReflectionMember[] { member }, true, true);
            XmlSerializer serializer = XmlSerializer.FromMappings(new XmlMapping[] { mapping })[0];

            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", SoapNamespace);
                writer.WriteAttributeString("xmlns", "soapenc", null, EncodingNamespace);
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                writer.WriteStartElement("soap", "Body", SoapNamespace);
                writer.WriteAttributeString("soap", "encodingStyle", SoapNamespace, EncodingNamespace);
                serializer.Serialize(writer, new object[] { result });
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// The operation's result for its search string (a postcode, or the address to match).
        /// </summary>
        private object Answer(string operation, string search)
        {
            Stopwatch watch = Stopwatch.StartNew();
            bool extended = operation == "getGrids" || operation == "getPostzon";
            PostCoderAPINet api = new PostCoderAPINet(extended, true);
            api.ProfessionalControlFileLocation = controlFile;
            PostCoderNetReturn ret = operation == "getMatchAddress" ? api.MatchPostalAddress(search) : api.PremiseListAddress(search);
            PostalAddress[] list = ret.PostalAddressList;
            object result;

            switch (operation)
            {
                case "getThrfareAddresses":
                    result = new ThrfareAddressResult { addresses = Addresses<ThrfareAddress>(list, null) };
                    break;
                case "getPremiseList":
                    result = new PremiseListResult { addresses = Addresses<PremiseListAddress>(list, typeof(PremiseList)) };
                    break;
                case "getMatchAddress":
                    result = new MatchAddressResult { addresses = Addresses<MatchAddressAddress>(list, typeof(MatchAddress)) };
                    break;
                case "getGrids":
                    GridsResult grids = new GridsResult();
                    foreach (PostalAddress a in list)
                    {
                        grids.postcode = a.PostCode;
                        grids.grideast = a.Extended.GridEastingMetres;
                        grids.gridnorth = a.Extended.GridNorthingMetres;
                        grids.latitude_osgb36 = a.Extended.LatitudeOSGB36;
                        grids.longitude_osgb36 = a.Extended.LongitudeOSGB36;
                        grids.latitude_etrs89 = a.Extended.LatitudeETRS89;
                        grids.longitude_etrs89 = a.Extended.LongitudeETRS89;
                    }
                    result = grids;
                    break;
                case "getPostzon":
                    PostzonResult postzon = new PostzonResult();
                    foreach (PostalAddress a in list)
                    {
                        postzon.postcode = a.PostCode;
                        postzon.grideasting = a.GridEasting.ToString();
                        postzon.gridnorthing = a.GridNorthing.ToString();
                        postzon.grideastingstatus = a.Extended.GridEastingStatus;
                        postzon.gridnorthingstatus = a.Extended.GridNorthingStatus;
                        postzon.localauthoritywardcode = a.Extended.LocalAuthorityWardCode;
                        postzon.localauthoritywardname = a.Extended.LocalAuthorityWardName;
                        postzon.localunitaryauthorityname = a.Extended.LocalorUnitaryAuthorityName;
                        postzon.nhshealthauthoritycode = a.Extended.NHSHealthAuthorityCode;
                        postzon.nhshealthauthorityname = a.Extended.NHSHealthAuthorityName;
                        postzon.primarycaretrustcode = a.Extended.PrimaryCareTrustCode;
                        postzon.primarycaretrustname = a.Extended.PrimaryCareTrustName;
                        postzon.primarycaretrustha = a.Extended.PrimaryCareTrustHA;
                    }
                    result = postzon;
                    break;
                default:
                    throw new InvalidOperationException("No such operation: " + operation);
            }

            PCUpdateReturn update = api.CheckPCUpdate(search);
            UpdatedPostCodeResult pcupdate = new UpdatedPostCodeResult();
            pcupdate.postcode_updated = update.pcupdate.postcode_updated;
            pcupdate.oldpostcode = update.pcupdate.oldpostcode;
            if (update.pcupdate.postcodeupdates != null)
            {
                pcupdate.postcodeupdates = Array.ConvertAll(update.pcupdate.postcodeupdates,
                    u => new Cyreria.PostCoderNet.PostCoderSOAP.UpdatedPostCode { newpostcode = u.newpostcode, recodeddate = u.recodeddate });
            }

            Set(result, "search_string", search);
            Set(result, "retcode", ret.LastOperationReturnCode.ToString());
            Set(result, "postcode_valid", update.postcode_valid);
            Set(result, "pcupdate", pcupdate);
            Set(result, "number_results", list.Length.ToString());
            Set(result, "error_code", ret.ErrorCode.ToString());
            Set(result, "error_message", ret.ErrorMessage);
            Set(result, "time_taken", watch.ElapsedMilliseconds.ToString());
            return result;
        }

        /// <summary>
        /// The addresses as one of the proxy's address types, with their premises (organisation,
        /// and the premise line) when a premise type is given.
        /// </summary>
        private static T[] Addresses<T>(PostalAddress[] list, Type premiseType) where T : new()
        {
            T[] addresses = new T[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                PostalAddress a = list[i];
                addresses[i] = new T();
                Set(addresses[i], "dependentstreet", a.DependentStreet);
                Set(addresses[i], "street", a.Street);
                Set(addresses[i], "doubledependentlocality", a.DoubleDependentLocality);
                Set(addresses[i], "dependentlocality", a.DependentLocality);
                Set(addresses[i], "posttown", a.PostTown);
                Set(addresses[i], "county", a.County);
                Set(addresses[i], "postcode", a.PostCode);
                if (premiseType == null) continue;

                Premise[] known = Array.FindAll(a.Premises, p => p != null);
                Array premises = Array.CreateInstance(premiseType, known.Length);
                for (int k = 0; k < known.Length; k++)
                {
                    Premise line = new Premise { SubBuildingName = known[k].SubBuildingName, BuildingName = known[k].BuildingName, PostOfficeBox = known[k].PostOfficeBox, Number = known[k].Number };
                    object premise = Activator.CreateInstance(premiseType);
                    Set(premise, "organisation", known[k].OrganisationName);
                    Set(premise, "premise", line.PremiseSummaryRow());
                    premises.SetValue(premise, k);
                }
                Set(addresses[i], "premises", premises);
            }
            return addresses;
        }

        private static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property).SetValue(target, value, null);
        }
    }
}
