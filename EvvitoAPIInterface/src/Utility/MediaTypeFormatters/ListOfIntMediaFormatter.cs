/*
 * Reads and writes lists of long, int or short as text/plain, with one number per line. Reading
 * parses every line as an Int64 and then converts it to the list's element type. Writing calls
 * WriteLine on each element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;

namespace Evvito.API.Interface.Utility.MediaTypeFormatters
{
    public class ListOfIntMediaFormatter : BufferedMediaTypeFormatter
    {
        public ListOfIntMediaFormatter()
        {
            SupportedMediaTypes.Add(new MediaTypeHeaderValue("text/plain"));
            // SelectCharacterEncoding matches the request headers against these encodings, and
            // UTF-8 without a byte order mark is listed first.
            SupportedEncodings.Add(new UTF8Encoding(false));
            SupportedEncodings.Add(Encoding.GetEncoding("iso-8859-1"));
            SupportedEncodings.Add(new UnicodeEncoding());
        }
        public override bool CanReadType(Type type)
        {
            return type == typeof(List<long>) || type == typeof(List<int>) || type == typeof(List<short>);
        }
        public override bool CanWriteType(Type type)
        {
            return type == typeof(List<long>) || type == typeof(List<int>) || type == typeof(List<short>);
        }
        public override object ReadFromStream(Type t, Stream readStream, HttpContent content, IFormatterLogger formatterLogger)
        {
            if (content.Headers.ContentType.MediaType != "text/plain")
            {
                throw new ArgumentException("Can only deserialize text/plain");
            }
            Encoding selectedEncoding = SelectCharacterEncoding(content.Headers);
            StreamReader reader = new StreamReader(readStream, selectedEncoding);
            string line;
            // Activator builds the requested list type, and dynamic lets Add be called whether the
            // list is List<long>, List<int> or List<short>.
            dynamic ret = Activator.CreateInstance(t);
            Type elementType = t.GetGenericArguments()[0];
            while ((line = reader.ReadLine()) != null)
            {
                long number;
                // Any line that is not a number, including an empty line between numbers, aborts
                // the whole read with an exception.
                if (!Int64.TryParse(line, out number))
                {
                    throw new InvalidDataException("Input line could not be processed as an Int64: " + line);
                }
                // ChangeType throws an OverflowException when the value does not fit. For example,
                // 40000 cannot go into a List<short>, whose maximum is 32767.
                ret.Add((dynamic)Convert.ChangeType(number, elementType));
            }
            return ret;
        }
        public override void WriteToStream(Type type, object value, Stream writeStream, System.Net.Http.HttpContent content)
        {
            // write as text/plain; one integer per line
            Encoding selectedEncoding = SelectCharacterEncoding(content.Headers);
            // Disposing the writer also closes writeStream.
            using (StreamWriter writer = new StreamWriter(writeStream, selectedEncoding))
            {
                foreach (object number in (IEnumerable)value)
                {
                    writer.WriteLine(number);
                }
            }
        }
    }
}
