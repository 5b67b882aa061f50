/*
 * Serializes an object graph with BinaryFormatter, encrypts it with Rijndael and writes it to a
 * file, and reads such a file back into an object. Decryption recovers the serialized bytes only
 * when it gets the same key and IV used for encryption.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;


namespace GalnoNex.DalvaTor.Services
{
    public class CryptographyService
    {
        public static void EncryptedSerialize(Object target, string fileName, byte[] sKey, byte[] IV)
        {
            BinaryFormatter b = new BinaryFormatter();
            using (FileStream s = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                RijndaelManaged rm = new RijndaelManaged();
                // The CryptoStream is disposed before the file stream, which writes the final
                // padded block, so a complete file needs the inner using to end first.
                using (CryptoStream cs = new CryptoStream(s, rm.CreateEncryptor(sKey, IV), CryptoStreamMode.Write))
                    b.Serialize(cs, target);
            }
        }

        public static Object EncryptedDeserialize(string fileName, byte[] sKey, byte[] IV)
        {
            // add variable to hold the deserialized object and allow it to be returned to the
            // caller of the function
            Object dserializedObject = null;

            using (FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                RijndaelManaged rmd = new RijndaelManaged();
                using (CryptoStream cs = new CryptoStream(f, rmd.CreateDecryptor(sKey, IV), CryptoStreamMode.Read))
                {
                    BinaryFormatter b = new BinaryFormatter();
                    // Returns an untyped object that the caller must cast to the type it
                    // serialized.
                    dserializedObject = b.Deserialize(cs);
                }
            }

            return dserializedObject;
        }
    }
}
