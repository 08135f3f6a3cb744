/*
 * Encrypts and decrypts chosen elements of an XmlDocument in place with a symmetric key, using the
 * XML Encryption classes of System.Security.Cryptography.Xml. Encrypt replaces each element with
 * the given local name in the namespace Employee by an EncryptedData element. Decrypt turns each
 * EncryptedData element of the document back into plaintext XML. The methods share no state; a
 * document round-trips only when Decrypt gets the same algorithm and key that Encrypt used.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;

namespace MedStaffData
{
    class Cryptography
    {
        public static void Encrypt(XmlDocument Doc, String ElementName, SymmetricAlgorithm Key)
        {
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (ElementName == null)
                throw new ArgumentNullException("ElementToEncrypt");
            if (Key == null)
                throw new ArgumentNullException("Alg");

            // The matches are copied into a list first because GetElementsByTagName returns a live
            // node list, and replacing elements while walking it would change that list under the
            // loop.
            List<XmlElement> elementsToEncrypt = new List<XmlElement>();
            foreach (XmlElement found in Doc.GetElementsByTagName(ElementName, "Employee"))
                elementsToEncrypt.Add(found);

            foreach (XmlElement elementToEncrypt in elementsToEncrypt)
            {
                if (elementToEncrypt == null)
                {
                    throw new XmlException("The specified element was not found");
                }
                EncryptedXml exml = new EncryptedXml();

                // The false argument encrypts the whole element, tags included, not only its
                // content; it has to agree with the false passed to ReplaceElement below.
                byte[] encrypteElement = exml.EncryptData(elementToEncrypt, Key, false);

                EncryptedData ed = new EncryptedData();
                ed.Type = "http://www.w3.org/2001/04/xmlenc#Element";

                String encryptionMethod = null;

                // The algorithm identifier written into EncryptedData is chosen from the key's
                // runtime type, and for Rijndael from KeySize, e.g. a 256-bit key gets the
                // aes256-cbc identifier; an Aes object that does not derive from Rijndael falls
                // through to the CryptographicException.
                if (Key is TripleDES)
                {
                    encryptionMethod = "http://www.w3.org/2001/04/xmlenc#tripledes-cbc";
                }
                else if (Key is DES)
                {
                    encryptionMethod = "http://www.w3.org/2001/04/xmlenc#des-cbc";
                }
                else if (Key is Rijndael)
                {
                    switch (Key.KeySize)
                    {
                        case 128:
                            encryptionMethod = "http://www.w3.org/2001/04/xmlenc#aes128-cbc";
                            break;
                        case 192:
                            encryptionMethod = "http://www.w3.org/2001/04/xmlenc#aes192-cbc";
                            break;
                        case 256:
                            encryptionMethod = "http://www.w3.org/2001/04/xmlenc#aes256-cbc";
                            break;
                    }
                }
                else
                {
                    // Throw an exception if the transform is not in the previous categories
                    throw new CryptographicException("The specified algorithm is not supported for XML Encryption.");
                }

                ed.EncryptionMethod = new EncryptionMethod(encryptionMethod);

                ed.CipherData.CipherValue = encrypteElement;

                // Swaps the plaintext element for the EncryptedData element, so the document keeps
                // only ciphertext for it.
                EncryptedXml.ReplaceElement(elementToEncrypt, ed, false);
            }
        }


        public static void Decrypt(XmlDocument Doc, SymmetricAlgorithm Alg)
        {
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (Alg == null)
                throw new ArgumentNullException("Alg");

            // Find the EncryptedData element in the XmlDocument.
            List<XmlElement> encryptedElements = new List<XmlElement>();
            // Matching is by tag name alone, so every element named EncryptedData is decrypted,
            // not only those made by Encrypt; matches are again collected before any replacement.
            foreach (XmlElement found in Doc.GetElementsByTagName("EncryptedData"))
                encryptedElements.Add(found);

            foreach (XmlElement EncryptedElement in encryptedElements)
            {
                if (EncryptedElement == null)
                {
                    throw new XmlException("The EncryptedData element was not found.");
                }

                // Create an EncryptedData object and populate it.
                EncryptedData ed = new EncryptedData();
                // LoadXml reads the algorithm identifier and the cipher bytes back out of the
                // element.
                ed.LoadXml(EncryptedElement);

                // Create a new EncryptedXml object.
                EncryptedXml exml = new EncryptedXml();

                // Decrypt the element using the symmetric key.
                byte[] rgbOutput = exml.DecryptData(ed, Alg);

                // Replace the encryptedData element with the plaintext XML Element.
                exml.ReplaceData(EncryptedElement, rgbOutput);
            }
        }
    }
}
