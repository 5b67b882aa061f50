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
            FileStream s = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
            RijndaelManaged rm = new RijndaelManaged();
            CryptoStream cs = new CryptoStream(s, rm.CreateEncryptor(sKey, IV), CryptoStreamMode.Write);

            b.Serialize(cs, target);
            cs.Close();
            s.Close();
        }

        public static Object EncryptedDeserialize(string fileName, byte[] sKey, byte[] IV)
        {
            FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
            RijndaelManaged rmd = new RijndaelManaged();
            CryptoStream cs = new CryptoStream(f, rmd.CreateDecryptor(sKey, IV), CryptoStreamMode.Read);
            
            // add variable to hold the deserialized object and allow it to be returned to the
            // caller of the function
            Object dserializedObject = null;
           
            BinaryFormatter b = new BinaryFormatter();
            dserializedObject = b.Deserialize(cs);

            cs.Close();
            f.Close();

            return dserializedObject;
        }
    }
}
