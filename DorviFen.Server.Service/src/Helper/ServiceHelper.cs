using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.Service.Resources;

namespace DorviFen.Server.Service.Helper
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Parse string parameter id to int
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static int ParseIntId(this string id)
        {
            int? id1 = id.ToInt();

            if (!id1.HasValue)
            {
                throw new DorviFenAPIApplicationException(1024, string.Format(Messages.WrongIdMessageFormat, id));
            }

            return id1.Value;
        }

        /// <summary>
        /// Parse string parameter id to byte
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static byte ParseByteId(string id)
        {
            byte? id1 = id.ToByte();

            if (!id1.HasValue)
            {
                throw new DorviFenAPIApplicationException(1024, string.Format(Messages.WrongIdMessageFormat, id));
            }

            return id1.Value;
        }

        /// <summary>
        /// Parse string parameter id to Guid
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static Guid ParseGuidId(string id)
        {
            Guid? id1 = id.ToGuid();

            if (!id1.HasValue)
            {
                throw new DorviFenAPIApplicationException(1024, string.Format(Messages.WrongIdMessageFormat, id));
            }

            return id1.Value;
        }

        /// <summary>
        /// Parse string parameter id to custom enum type
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static TResult ParseEnum<TResult>(string enumValue)
        {
            if (!typeof(TResult).IsEnum)
            {
                throw new DorviFenAPINotSupportedException(5002, Messages.ParseEnumWrongArgumentMessage);
            }

            return (TResult)Enum.Parse(typeof(TResult), enumValue);
        }

        public static DorviFenModule ParseModule(string moduleName)
        {
            DorviFenModule module;
            if (Enum.TryParse(moduleName, false, out module) || Enum.TryParse(moduleName, true, out module))
            {
                return module;
            }

            throw new DorviFenAPIApplicationException(1025, string.Format(Messages.WrongModuleNameMessageFormat, moduleName));
        }

        /// <summary>
        /// Serialize T data to byte array
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] ConvertToByteArray<T>(T data)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(ms, data);

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Deserialize T data from byte array
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static T ConvertFromByteArray<T>(byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                BinaryFormatter bf = new BinaryFormatter();
                var result = (T)bf.Deserialize(ms);

                return result;
            }
        }

        /// <summary>
        /// Serialize T data to base64 string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ConvertToBase64String<T>(T data)
        {
            var bytes = ConvertToByteArray(data);

            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Deserialize T data from base64 string
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public static T ConvertFromBase64String<T>(string data)
        {
            var bytes = Convert.FromBase64String(data);

            return ConvertFromByteArray<T>(bytes);
        }

        /// <summary>
        /// Read Stream All Data
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static byte[] StreamReadFully(Stream stream, int initialLength)
        {
            // If we've been passed an unhelpful initial length, just
            // use 32K.
            if (initialLength < 1)
            {
                initialLength = 32768;
            }

            byte[] buffer = new byte[initialLength];
            int read = 0;

            int chunk;
            while ((chunk = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += chunk;

                // If we've reached the end of our buffer, check to see if there's
                // any more information
                if (read == buffer.Length)
                {
                    int nextByte = stream.ReadByte();

                    // End of stream? If so, we're done
                    if (nextByte == -1)
                    {
                        return buffer;
                    }

                    // Nope. Resize the buffer, put in the byte we've just
                    // read, and continue
                    byte[] newBuffer = new byte[buffer.Length*2];
                    Array.Copy(buffer, newBuffer, buffer.Length);
                    newBuffer[read] = (byte) nextByte;
                    buffer = newBuffer;
                    read++;
                }
            }
            // Buffer is now too big. Shrink it.
            byte[] ret = new byte[read];
            Array.Copy(buffer, ret, read);
            return ret;
        }
    }
}
