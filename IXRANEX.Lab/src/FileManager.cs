/*
 * Writes a byte array to a file and drains a stream into a byte array through plain buffered I/O.
 */
using System.IO;

namespace IXRANEX.Lab
{
    public static class FileManager
    {

        public static void GenerateFile(string fileName, byte[] data)
        {
            // FileMode.Create makes the file or truncates an existing one, so old content is fully
            // replaced.
            using (var fileStream = new FileStream(fileName, FileMode.Create))
            using (var binaryWriter = new BinaryWriter(fileStream))
            {
                binaryWriter.Write(data);
                binaryWriter.Close();
            }
        }

        public static byte[] ReadFully(Stream stream)
        {
            byte[] buffer = new byte[32768];
            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    // Reads from the stream's current position in 32 KB chunks until Read returns
                    // zero.
                    int read = stream.Read(buffer, 0, buffer.Length);
                    if (read <= 0)
                        return ms.ToArray();
                    ms.Write(buffer, 0, read);
                }
            }
        }
    }
}
