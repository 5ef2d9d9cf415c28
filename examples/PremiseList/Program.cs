/*
 * Opens the engine with the control file named by the first argument and looks up the postcode
 * formed by the remaining arguments. It prints any error, then one line per premise. It exits with
 * 2 for too few arguments, 0 when addresses came back, and 1 otherwise.
 */
using System;
using Cyreria.PostCoderNet.Net;

namespace Cyreria.PostCoderNet.Examples
{
    /// <summary>
    /// Prints the premises of a postcode, or the error: PremiseList.exe controlfile postcode
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: PremiseList.exe <control file> <postcode>");
                return 2;
            }

            PostCoderAPINet api = new PostCoderAPINet();
            api.ProfessionalControlFileLocation = args[0];
            // Joining from index 1 lets an unquoted postcode such as ZX1 2AB arrive as two
            // arguments and still be searched as one.
            PostCoderNetReturn ret = api.PremiseListAddress(String.Join(" ", args, 1, args.Length - 1));

            if (ret.ErrorMessage != "")
            {
                Console.WriteLine("Error {0}: {1}", ret.ErrorCode, ret.ErrorMessage);
            }
            foreach (PostalAddress address in ret.PostalAddressList)
            {
                for (int i = 0; i < address.Premises.Length; i++)
                {
                    Console.WriteLine(address.FullSummaryRow(i));
                }
            }
            return ret.PostalAddressList.Length > 0 ? 0 : 1;
        }
    }
}
