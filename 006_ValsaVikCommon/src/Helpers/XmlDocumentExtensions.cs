/*
 * Signs an XML document with an RSA key held in a named CSP key container, and verifies such
 * signatures. The signature is enveloped and appended to the root element.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace ValsaVik.Common.Helpers
{
    public static class XmlDocumentExtensions
    {
        public static void Sign(this XmlDocument xmlDocument, string key)
        {
            CspParameters cspParams = new CspParameters();
            cspParams.KeyContainerName = key;
            // Opening the container by name uses its stored key pair, creating one if the
            // container does not exist yet. Signer and verifier must therefore name the same
            // container.
            RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider(cspParams);
            SignedXml signedXml = new SignedXml(xmlDocument);
            signedXml.SigningKey = rsaKey;
            Reference reference = new Reference();
            reference.Uri = "";
            // The enveloped transform leaves the Signature element out of the digest, which lets
            // it sit inside the signed document.
            XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
            reference.AddTransform(env);
            signedXml.AddReference(reference);
            signedXml.ComputeSignature();
            XmlElement xmlDigitalSignature = signedXml.GetXml();
            xmlDocument.DocumentElement.AppendChild(xmlDocument.ImportNode(xmlDigitalSignature, true));
        }

        public static bool VerifySignature(this XmlDocument xmlDocument, string key)
        {
            bool result = false;
            try
            {
                CspParameters cspParams = new CspParameters();
                cspParams.KeyContainerName = key;
                RSACryptoServiceProvider rsaKey = new RSACryptoServiceProvider(cspParams);
                SignedXml signedXml = new SignedXml(xmlDocument);
                // Only the first element named Signature is checked. A missing or malformed
                // signature, or any other exception, yields false.
                XmlNodeList nodeList = xmlDocument.GetElementsByTagName("Signature");
                signedXml.LoadXml((XmlElement)nodeList[0]);
                result = signedXml.CheckSignature(rsaKey);
            }
            catch { }
            return result;
        }
    }
}
