using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;

namespace Raltanex.Utils.Security
{
    /// <summary>
    /// Checks the XML signature of a ticket against the public key it is handed.
    /// </summary>
    public class ReliableTicket
    {
        /// <summary>
        /// Returns the ticket's content when its signature holds for publicKeyXml (an RSA key in
        /// XML form), and null otherwise: also when there is no key or no single signature.
        /// </summary>
        public XElement VerifyTicket(XDocument signedXml, string publicKeyXml)
        {
            if (string.IsNullOrEmpty(publicKeyXml))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = true;
            using (XmlReader reader = signedXml.CreateReader())
            {
                document.Load(reader);
            }
            XmlNodeList signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
            if (signatures.Count != 1)
            {
                return null;
            }
            using (RSACryptoServiceProvider key = new RSACryptoServiceProvider())
            {
                key.FromXmlString(publicKeyXml);
                SignedXml signature = new SignedXml(document);
                signature.LoadXml((XmlElement)signatures[0]);
                return signature.CheckSignature(key) ? signedXml.Root : null;
            }
        }
    }
}
