/*
 * Creates a new 3072-bit RSA key pair and writes its XML form, private parameters included, as
 * ASCII to bin\SessionKey.xml under the current directory, replacing any existing file. Returns
 * true on success; any exception is shown in a message box and returns false.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    internal static class SessionKey
    {
        internal static bool Save()
        {
            try
            {
                byte[] keyBytes;
                using (RSACryptoServiceProvider provider = new RSACryptoServiceProvider(3072))
                {
                    keyBytes = Encoding.ASCII.GetBytes(provider.ToXmlString(true));
                }
                using (FileStream fileStream = new FileStream(Path.Combine(Environment.CurrentDirectory, "bin\\SessionKey.xml"), FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    fileStream.Write(keyBytes, 0, keyBytes.Length);
                }
                return true;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
                return false;
            }
        }
    }
}
