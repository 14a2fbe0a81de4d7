/*
 * Compresses text or bytes with zlib and prepends a six-byte header whose bytes 2 to 5 hold the
 * uncompressed length. Compression runs through CompressData and then extendByteArray.
 * Decompression strips the header, reads the stored length, inflates the payload and compares the
 * two lengths. Strings become bytes and back through Encoding.Default, so text round-trips only
 * when both ends use the same code page.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using zlib;
using System.Windows.Forms;


namespace bravaRen
{
    public static class zlibManager
    {
        /// <summary>
        /// Rewrites the file in place: its compressed content is replaced by the decoded text, and
        /// the compressed bytes are lost.
        /// </summary>
        public static void decompressEnvironmentFromFile(String pathInput)
        {
            //Read Compress File
            byte[] readByteArray = File.ReadAllBytes(pathInput);
            byte[] decyByteArray = decompressEnvironment(readByteArray);

            //write decompress file
            string writeString = ByteArrayToString(decyByteArray);
            File.WriteAllText(pathInput, writeString);
        }




        internal static byte[] decompressEnvironment(byte[] byteTxt)
        {
            byte[] decompBytes;


            // Input shorter than six bytes makes removeFirstBytes or getFirstBytes throw before
            // inflating starts.
            byte[] byteTxtClone = removeFirstBytes(byteTxt);
            int byteFirstLength = BitConverter.ToInt32(getFirstBytes(byteTxt), 0);

            DecompressData(byteTxtClone, out decompBytes);

            // A mismatch only logs and shows a dialog; the inflated bytes are still returned.
            if (byteFirstLength != decompBytes.Length)
            {
                Console.WriteLine("Environment Length Failure!");
                MessageBox.Show("Environment Length Failure!", "Environment", MessageBoxButtons.OK);
            }

            // Umwandlung Byte to String
            string strOut = ByteArrayToString(decompBytes);
            Console.WriteLine(">>zlibManager after  DecompressData: " + strOut);

            return decompBytes;
        }


        // Komprimiert einen String mit zlib.net und stellt die Originallänge voran
        public static byte[] compressEnvironment(String env)
        {

            // Umwandlung String to Byte
            byte[] byteTxt = StringToByteArray(env);
            // Verwendung Kompression Bibliothek
            byte[] byteTxtCompressed;


            CompressData(byteTxt, out byteTxtCompressed);

            // Stores the length of the encoded bytes, which can differ from env.Length when a
            // character takes more than one byte.
            return extendByteArray(byteTxtCompressed, byteTxt.Length);

        }

        public static byte[] compressEnvironment(byte[] env)
        {
            Console.WriteLine(">>zlibManager bevor  compressData: " + ByteArrayToString(env));
            byte[] compressedBytes;
            CompressData(env, out compressedBytes);
            return extendByteArray(compressedBytes, env.Length);
        }

        private static void testEncoding(byte[] byteTxt)
        {
            Console.WriteLine("Umkeher-Test der Konvertierung? y oder n?");
            if ("y" == "y")
            {
                Console.WriteLine("####### Umkeher-Test der Konvertierung ############");
                var str = ByteArrayToString(byteTxt);


                Console.WriteLine("########## ########### ############");
            }
        }

        /// <summary>
        /// Builds the layout that getFirstBytes reads back: bytes 0 and 1 stay zero, bytes 2 to 5
        /// hold the length in BitConverter's byte order, and the payload starts at offset 6. For
        /// example, a 3-byte input compressed to 11 bytes gives 17 bytes, with 03 00 00 00 at
        /// offsets 2 to 5 on a little-endian machine.
        /// </summary>
        private static byte[] extendByteArray(byte[] byteArrayModified, int length)
        {

            byte[] byteTxtCompressed = new byte[byteArrayModified.Length +6];
            byte[] lengthByte = BitConverter.GetBytes(length);
            
            Array.Copy(lengthByte, 0, byteTxtCompressed, 2, lengthByte.Length);
            // The count equals byteArrayModified.Length, so the whole payload is copied.
            Array.Copy(byteArrayModified, 0, byteTxtCompressed, 6, byteTxtCompressed.Length-6);
           
            return byteTxtCompressed;
        }

        /// <summary>
        /// Drops the six header bytes and leaves only the zlib payload for inflating.
        /// </summary>
        private static byte[] removeFirstBytes(byte[] byteTxt)
        {

            byte[] removeFirstBytes = new byte[byteTxt.Length - 6];
            Array.Copy(byteTxt, 6, removeFirstBytes, 0, removeFirstBytes.Length);
            return removeFirstBytes;
        }
        private static byte[] getFirstBytes(byte[] byteTxt)
        {
            byte[] firstBytes = new byte[4] ;
            Array.Copy(byteTxt, 2, firstBytes, 0, 4);
            
            return firstBytes;
        }

        // Konvertiert ein Byte Array in einen String
        private static string ByteArrayToString(byte[] arr)
        {
            
            String enASCII = System.Text.Encoding.ASCII.GetString(arr);
            String enDefault = System.Text.Encoding.Default.GetString(arr);
            String enUTF8 = System.Text.Encoding.UTF8.GetString(arr);
            String enUnicode = System.Text.Encoding.Unicode.GetString(arr);
            String enUTF7 = System.Text.Encoding.UTF7.GetString(arr);

            // The selector is fixed to "2", so the Encoding.Default decoding is always returned
            // and the other four strings go unused.
            string encodingMethodeString = "2";
            string foundStringBText = "";
            switch (encodingMethodeString)
            {
                case "1":
                    foundStringBText = enASCII;
                    break;
                case "2":
                    foundStringBText = enDefault;
                    break;
                case "3":
                    foundStringBText = enUTF8;
                    break;
                case "4":
                    foundStringBText = enUnicode;
                    break;
                case "5":
                    foundStringBText = enUTF7;
                    break;
                default:
                    foundStringBText = enASCII;
                    break;
            }
           
            return foundStringBText;
        }

        // Konvertiert einen String in ein Byte-Array
        private static byte[] StringToByteArray(String str)
        {
            // Uses the same encoding as ByteArrayToString so that the bytes decode back to the
            // same text.
            return Encoding.Default.GetBytes(str);
        }

        // Stream zum Komprimieren der Daten (unter Verwendung von zlib)
        private static void CompressData(byte[] inData, out byte[] outData)
        {
            // A ZOutputStream built with a compression level deflates whatever is written to it
            // into outMemoryStream.
            using (MemoryStream outMemoryStream = new MemoryStream())
            using (ZOutputStream outZStream = new ZOutputStream(outMemoryStream, zlibConst.Z_DEFAULT_COMPRESSION))
            using (Stream inMemoryStream = new MemoryStream(inData))
            {
                CopyStream(inMemoryStream, outZStream);
                // finish writes the remaining compressed data and the trailer, so it must run
                // before the buffer is read.
                outZStream.finish();
                outData = outMemoryStream.ToArray();
            }
        }

        private static void DecompressData(byte[] inData, out byte[] outData)
        {
            // Without a level argument, ZOutputStream inflates instead, so the same copy loop
            // yields the decompressed bytes.
            using (MemoryStream outMemoryStream = new MemoryStream())
            using (ZOutputStream outZStream = new ZOutputStream(outMemoryStream))
            using (Stream inMemoryStream = new MemoryStream(inData))
            {
                CopyStream(inMemoryStream, outZStream);
                outZStream.finish();
                outData = outMemoryStream.ToArray();
            }
        }

        private static void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            // Copies in 2000-byte chunks until Read returns zero, then flushes so the zlib stream
            // pushes out buffered output.
            byte[] buffer = new byte[2000];
            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            output.Flush();
        }

    }
}
