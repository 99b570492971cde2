/*
 * Copies a resource built into the WPF application, found by a pack URI under the Resources
 * folder, into a file on disk. FileMode.Create makes a new file or overwrites an existing one, and
 * the method returns true once every byte is written.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;

namespace RnBCommon
{
    public class IOController
    {
        /// <summary>
        /// Copieert een resourcefile (vast gecompileerde file in het project)
        /// naar het dest bestand dat wordt meegegeven in de argumenten.
        /// </summary>
        public bool EmitResourceToFile(string resourceName, string fileName)
        {
               bool success = false;

               try
               {
                   using (Stream SourceStream = System.Windows.Application.GetResourceStream(
                       new Uri("pack://application:,,,/Resources/" + resourceName)).Stream)
                   {
                       using (FileStream DestinationStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                       {
                           int len;
                           int bufferSize = 256;
                           byte[] buffer = new byte[bufferSize];

                           // Copies at most 256 bytes per pass. The last Read returns 0, so that
                           // pass writes nothing and ends the loop.
                           do
                           {
                               len = SourceStream.Read(buffer, 0, bufferSize);
                               DestinationStream.Write(buffer, 0, len);
                           }
                           while (len != 0);

                           DestinationStream.Close();
                       }

                       SourceStream.Close();
                   }

                   // Exceptions are rethrown, so the method either returns true or throws; it
                   // never returns false.
                   success = true;
               }
               catch
               {
                   throw;
               }

               return success;
        }
    }
}
