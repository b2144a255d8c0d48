/*
 * Serializes lists of image references to Base64 text chunks and back. Encode writes a version
 * number 1, a count, and each image's id plus four strings through BinaryWriter, then cuts the
 * Base64 text into 200-character pieces. Decode joins the pieces and checks the version, the
 * count, each record and any trailing bytes, reporting structural problems as
 * InvalidDataException. Chunk boundaries carry no meaning, so any split of the same text decodes
 * alike.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace com.mivenia.core
{
    public sealed class FamilyImage
    {
        public int Id;
        public string Extension;
        public string Hash;
        public string Description;
        public string Owner;

        /// <summary>
        /// Nothing is read or written until the result is enumerated, and the images are copied to
        /// a list once so the count matches the records written. Encode does no validation, so a
        /// record with a non-positive id or a bad extension is written but later rejected by
        /// Decode.
        /// </summary>
        public static IEnumerable<string> Encode(IEnumerable<FamilyImage> images)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream, Encoding.UTF8, leaveOpen: true))
            {
                writer.Write(1);
                var values = images.ToList();
                writer.Write(values.Count);
                foreach (var image in values)
                {
                    writer.Write(image.Id);
                    // Null strings are written as "", so Decode returns "" rather than null for
                    // these fields.
                    writer.Write(image.Extension ?? "");
                    writer.Write(image.Hash ?? "");
                    writer.Write(image.Description ?? "");
                    writer.Write(image.Owner ?? "");
                }

                var base64 = System.Convert.ToBase64String(stream.ToArray());
                // For example, 450 Base64 characters give chunks of 200, 200 and 50. Even an empty
                // list yields one chunk, since the version and count take eight bytes.
                for (var offset = 0; offset < base64.Length; offset += 200)
                {
                    yield return base64.Substring(offset, System.Math.Min(200, base64.Length - offset));
                }
            }
        }

        public static List<FamilyImage> Decode(IEnumerable<string> chunks)
        {
            // No chunks, or only empty ones, give an empty list; text that is not valid Base64
            // throws FormatException from Convert.
            var data = string.Concat(chunks);
            var images = new List<FamilyImage>();
            if (data.Length == 0)
            {
                return images;
            }

            using (var stream = new MemoryStream(System.Convert.FromBase64String(data)))
            using (var reader = new BinaryReader(stream, Encoding.UTF8))
            {
                try
                {
                if (reader.ReadInt32() != 1)
                {
                    throw new InvalidDataException("Unbekannte Family-Bilddaten.");
                }

                var count = reader.ReadInt32();
                // Rejects negative counts and counts above the byte length, bounding the loop
                // before any record is read.
                if (count < 0 || count > stream.Length)
                {
                    throw new InvalidDataException("Ungültige Family-Bildanzahl.");
                }

                for (var i = 0; i < count; i++)
                {
                    var image = new FamilyImage
                    {
                        Id = reader.ReadInt32(),
                        Extension = reader.ReadString(),
                        Hash = reader.ReadString(),
                        Description = reader.ReadString(),
                        Owner = reader.ReadString()
                    };
                    // Each id must be positive, and each extension must be a '.' followed by at
                    // least one letter or digit and nothing else: ".jpg" passes, while "jpg" and
                    // "." fail.
                    if (image.Id <= 0 || image.Extension.Length < 2 || image.Extension[0] != '.' ||
                        image.Extension.Skip(1).Any(c => !char.IsLetterOrDigit(c)))
                    {
                        throw new InvalidDataException("Ungültige Family-Bildreferenz.");
                    }
                    images.Add(image);
                }

                // Leftover bytes after the last record mean the count and the data disagree.
                if (stream.Position != stream.Length)
                {
                    throw new InvalidDataException("Ungültige Family-Bilddaten.");
                }
                }
                catch (EndOfStreamException e)
                {
                    // Truncated data is reported as InvalidDataException like the other checks,
                    // with the original exception kept as the inner one.
                    throw new InvalidDataException("Unvollständige Family-Bilddaten.", e);
                }
            }

            return images;
        }
    }
}
