using System.IO;
using System.Text;
using Avalonia.Controls;
using Avalonia.Layout;

namespace PrinoFen.Helpers
{
    /// <summary>
    /// Представляет методы расширения для потоков.
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// Преобразует строку в байты, используя указанную кодировку.
        /// </summary>
        /// <param name="value">Значение для преобразования.</param>
        /// <param name="encoding">Кодировка, которая определяет способ преобразования строки в байты.</param>
        /// <returns></returns>
        public static byte[] ToBytes(this string value, Encoding encoding)
        {
            // Unlike Encoding.GetBytes, the writer emits the encoding's preamble first, so
            // Encoding.UTF8 adds three leading bytes before the text.
            using (var ms = new MemoryStream())
            using (var writer = new StreamWriter(ms, encoding))
            {
                writer.Write(value);
                // Flush before reading, or buffered characters never reach the stream.
                writer.Flush();
                return ms.ToArray();
            }
        }
    }
}
