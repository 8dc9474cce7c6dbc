/*
 * Inserts a data chunk into an image file right after its first 33 bytes and reads a fixed slice
 * back from that offset. createChunk lays the chunk out as a four-byte big-endian length, four
 * type bytes, the data and a CRC-32 over the type and data. Add splices the chunk in and rewrites
 * the whole file.
 */
using System;
using System.IO;
using Crc32 = Force.Crc32;

namespace Raldelio
{
    class Chunk
    {
        public static byte[] Read(string image_path)
        {
            FileStream fs = new FileStream(image_path, FileMode.Open, FileAccess.Read);
            byte[] b = new byte[fs.Length];
            fs.Read(b, 0, b.Length);
            fs.Close();
            // Bytes 33 to 86 are returned, so the slice begins with the inserted chunk's length
            // and type bytes; a shorter file makes Array.Copy throw.
            byte[] raldelio_data = new byte[54];
            Array.Copy(b, 33, raldelio_data, 0, 54);
            return raldelio_data;
        }

        public static void Add(string image_path , byte[] data)
        {
            FileStream fs = new FileStream(image_path, FileMode.Open, FileAccess.ReadWrite);
            byte[] b = new byte[fs.Length];
            fs.Read(b, 0, b.Length);
            fs.Close();
            byte[] chunks = createChunk(data);
            byte[] bReturn = new byte[b.Length + chunks.Length];
            Array.Copy(b, 0, bReturn, 0, 33);
            Array.Copy(chunks, 0, bReturn, 33, chunks.Length);
            Array.Copy(b, 33, bReturn, 33+ chunks.Length, b.Length- 33);
            File.Delete(image_path);
            File.WriteAllBytes(image_path, bReturn);
        }

        private static byte[] createChunk(byte[] data)
        {
            int data_length = data.Length;
            byte[] bReturn = new byte[8 + data_length + 4];
            byte[] crc_input = new byte[4 + data.Length];

            int pos = 0;

            byte[] chunk_type = new byte[] { 0x7a, 0x69, 0x4d, 0x41 };
            bReturn[pos++] = 0;
            bReturn[pos++] = 0;
            bReturn[pos++] = 0;
            // Only the low length byte is set; data over 255 bytes makes Convert.ToByte throw.
            bReturn[pos++] = Convert.ToByte(data_length);



            foreach (byte b in chunk_type)
            {
                // With pos at 4 here, the type bytes fill crc_input 0 to 3 and the data follows,
                // so the length stays outside the CRC.
                int crc_pos = pos - 4;
                bReturn[pos++] = b;
                crc_input[crc_pos] = b;
            }

            for (int i = 0; i < data_length; i++)
            {
                int crc_pos = pos - 4;
                bReturn[pos++] = data[i];
                crc_input[crc_pos] = data[i];
            }



            Crc32.Crc32Algorithm crc32 = new Crc32.Crc32Algorithm();
            byte[] crc32Ans = crc32.ComputeHash(crc_input);
            bReturn[pos++] = crc32Ans[0];
            bReturn[pos++] = crc32Ans[1];
            bReturn[pos++] = crc32Ans[2];
            bReturn[pos++] = crc32Ans[3];

            return bReturn;
        }
    }
}
