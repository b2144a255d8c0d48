/*
 * Converts between vCard files and BusinessCard objects. ReadCards reads the raw bytes, and Unfold
 * joins folded and quoted-printable continuation lines. Each line is then split at its first
 * unquoted colon into name, parameters and value. BEGIN and END lines open and close a card, and
 * every line in between goes to Read. Read parses the parameters, decodes the value and stores it
 * by property name. Write goes the other way: it escapes the values, folds long lines and saves
 * version 3.0. The fields fullName and photos are reached only through Display, Photos,
 * CountPhotos and AddPhoto.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using com.mivenia.vCards.types;

#endregion

namespace com.mivenia.vCards
{
    /// <summary>
    /// One person read from a vCard file (2.1, 3.0 or 4.0) or written to one (3.0): names, birthday, gender, notes, occupation,
    /// photos, addresses, phones and e-mail addresses.
    /// </summary>
    public class BusinessCard
    {
        /// <summary>
        /// ISO-8859-1 maps every byte to the char of the same value and back. Bytes therefore
        /// survive the trip through a string unchanged until Decode chooses the real encoding.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        /// <summary>
        /// throwOnInvalidBytes is true, so malformed UTF-8 throws DecoderFallbackException. Decode
        /// uses that exception to fall back to Latin1.
        /// </summary>
        private static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);

        /// <summary>
        /// This holds the FN value. It is read only by Display, which falls back to the name parts
        /// when it is empty.
        /// </summary>
        private string fullName;
        /// <summary>
        /// These are the raw image file bytes, decoded only when Photos is enumerated.
        /// </summary>
        private readonly List<byte[]> photos = new List<byte[]>();

        #region Properties

        /// <summary>
        /// The setters are internal. Outside this assembly a card can only be read, and here Read
        /// fills it.
        /// </summary>
        public string Rufname { get; internal set; }

        public string Nachname { get; internal set; }

        public string NamensVorsatz { get; internal set; }

        public string NamensZusatz { get; internal set; }

        public string Spitzname { get; internal set; }

        public string Occupaton { get; internal set; }

        public VCardGender Geschlecht { get; internal set; }

        public DateTime? Birtdate { get; internal set; }

        /// <summary>
        /// FN, or else given name and last name.
        /// </summary>
        public string Display => string.IsNullOrEmpty(fullName) ? $"{Rufname} {Nachname}".Trim() : fullName;

        /// <summary>
        /// The lists are created once and only added to. A repeated NOTE, ADR, TEL or EMAIL adds
        /// another entry, while a repeated N, FN, NICKNAME, TITLE or BDAY overwrites.
        /// </summary>
        public List<Note> Notes { get; } = new List<Note>();

        public List<Address> Addresses { get; } = new List<Address>();

        public List<Phone> Phones { get; } = new List<Phone>();

        public List<Email> Emails { get; } = new List<Email>();

        public int CountPhotos => photos.Count;

        /// <summary>
        /// The embedded photos; linked ones (URLs) are not read.
        /// </summary>
        public IEnumerable<Image> Photos => photos.Select(data => Image.FromStream(new MemoryStream(data)));

        #endregion

        #region Parts

        public class Note
        {
            public string Text { get; internal set; }
        }

        public class Address
        {
            public string Street { get; internal set; }

            public string PostalCode { get; internal set; }

            public string City { get; internal set; }

            public string Country { get; internal set; }
        }

        public class Phone
        {
            public string FullNumber { get; internal set; }

            public bool IsCellular { get; internal set; }

            public bool IsCar { get; internal set; }

            public bool IsFax { get; internal set; }
        }

        public class Email
        {
            public string Address { get; internal set; }
        }

        #endregion

        #region Reading

        /// <summary>
        /// All cards between BEGIN:VCARD and END:VCARD in the file.
        /// </summary>
        public static IEnumerable<BusinessCard> ReadCards(string fileName)
        {
            var cards = new List<BusinessCard>();
            BusinessCard card = null;
            // The whole file is read into memory at once.
            foreach (var line in Unfold(File.ReadAllBytes(fileName)))
            {
                // A line without an unquoted colon, such as an empty line, is skipped.
                var colon = ValueStart(line);
                if (colon < 0)
                {
                    continue;
                }
                var parameters = line.Substring(0, colon).Split(';');
                // A group prefix is removed, so "item1.TEL" becomes "TEL". Without a dot, IndexOf
                // gives -1 and the name is taken whole.
                var name = parameters[0].Substring(parameters[0].IndexOf('.') + 1).Trim().ToUpperInvariant();
                var value = line.Substring(colon + 1);
                var isCard = value.Trim().Equals("VCARD", StringComparison.OrdinalIgnoreCase);
                // A BEGIN starts a new card and drops any card that has no END yet.
                if (name == "BEGIN" && isCard)
                {
                    card = new BusinessCard();
                }
                else if (name == "END" && isCard)
                {
                    // An END without an open card adds nothing. A card whose END never comes is
                    // not returned.
                    if (card != null)
                    {
                        cards.Add(card);
                    }
                    card = null;
                }
                else
                {
                    // Properties outside a card are ignored, because card is null there.
                    card?.Read(name, parameters.Skip(1), value);
                }
            }
            return cards;
        }

        private void Read(string name, IEnumerable<string> parameters, string raw)
        {
            // "TYPE=CELL,VOICE" and the bare "CELL;VOICE" of version 2.1 give the same types
            var types = new List<string>();
            string encoding = null;
            string charset = null;
            foreach (var parameter in parameters)
            {
                var equals = parameter.IndexOf('=');
                // A parameter without "=" counts as a TYPE. This is how the bare "CELL" of version
                // 2.1 gets the same meaning as "TYPE=CELL".
                var key = equals < 0 ? "TYPE" : parameter.Substring(0, equals).Trim().ToUpperInvariant();
                // Values are trimmed, stripped of quotes and upper-cased. For example, TYPE="cell"
                // becomes CELL, and ENCODING=b becomes "B".
                var value = (equals < 0 ? parameter : parameter.Substring(equals + 1)).Trim().Trim('"').ToUpperInvariant();
                // Version 2.1 may write a bare QUOTED-PRINTABLE or BASE64 without "ENCODING=".
                // Both forms set the encoding.
                if (key == "ENCODING" || value == "QUOTED-PRINTABLE" || value == "BASE64")
                {
                    encoding = value;
                }
                else if (key == "CHARSET")
                {
                    // CHARSET is passed to Encoding.GetEncoding in Decode. A name that GetEncoding
                    // does not know makes it throw, which ends ReadCards.
                    charset = value;
                }
                else
                {
                    // A comma list gives several types. For example, "TYPE=CELL,VOICE" adds CELL
                    // and VOICE.
                    types.AddRange(value.Split(','));
                }
            }

            if (name == "PHOTO")
            {
                // A 4.0 data URI keeps only what follows its first comma. For example,
                // "data:image/jpeg;base64,/9j..." gives "/9j...". Version 2.1 and 3.0 values are
                // used only when marked B or BASE64, so a linked URL gives null and is skipped.
                var data = raw.StartsWith("data:", StringComparison.OrdinalIgnoreCase) ? raw.Substring(raw.IndexOf(',') + 1)
                    : encoding == "B" || encoding == "BASE64" ? raw : null;
                if (data != null)
                {
                    // All whitespace is removed first, because base64 may span folded lines and
                    // still hold blanks. Text that is not valid base64 throws FormatException.
                    photos.Add(Convert.FromBase64String(new string(data.Where(c => !char.IsWhiteSpace(c)).ToArray())));
                }
                // A photo returns here without going through Decode or Split.
                return;
            }

            var text = Decode(raw, encoding, charset);
            // The value is decoded once and then split at unescaped semicolons. Single-valued
            // properties use text directly, and structured ones use parts.
            var parts = Split(text);
            switch (name)
            {
                case "N":
                    // N lists family name, given name, additional names, prefix and suffix. The
                    // additional names at index 2 are not kept.
                    Nachname = Part(parts, 0);
                    Rufname = Part(parts, 1);
                    NamensVorsatz = Part(parts, 3);
                    NamensZusatz = Part(parts, 4);
                    break;
                case "FN":
                    // FN, NICKNAME and TITLE are unescaped from the whole text. A semicolon inside
                    // them does not cut the value short.
                    fullName = Unescape(text).Trim();
                    break;
                case "NICKNAME":
                    Spitzname = Unescape(text).Trim();
                    break;
                case "TITLE":
                    Occupaton = Unescape(text).Trim();
                    break;
                case "NOTE":
                    // Notes are not trimmed, so leading blanks and line breaks stay.
                    Notes.Add(new Note { Text = Unescape(text) });
                    break;
                case "BDAY":
                    Birtdate = ParseDate(text);
                    break;
                case "GENDER":
                case "X-GENDER":
                    // Only the first letter of the first component counts. "F" or "Female" gives
                    // da, "M" gives hr, and anything else, such as "O", "U" or an empty value,
                    // gives unk.
                    var gender = Part(parts, 0).ToUpperInvariant();
                    Geschlecht = gender.StartsWith("F") ? VCardGender.da : gender.StartsWith("M") ? VCardGender.hr : VCardGender.unk;
                    break;
                case "ADR":
                    // ADR components are PO box, extended address, street, locality, region,
                    // postal code and country. The PO box, extended address and region are not
                    // kept.
                    Addresses.Add(new Address { Street = Part(parts, 2), City = Part(parts, 3), PostalCode = Part(parts, 5), Country = Part(parts, 6) });
                    break;
                case "TEL":
                    // A 4.0 "tel:" URI prefix is removed. For example, "tel:+49 30 123" becomes
                    // "+49 30 123".
                    var number = text.Trim();
                    Phones.Add(new Phone
                    {
                        FullNumber = number.StartsWith("tel:", StringComparison.OrdinalIgnoreCase) ? number.Substring(4) : number,
                        IsCellular = types.Contains("CELL"),
                        IsCar = types.Contains("CAR"),
                        IsFax = types.Contains("FAX")
                    });
                    break;
                case "EMAIL":
                    Emails.Add(new Email { Address = text.Trim() });
                    break;
            }
        }

        /// <summary>
        /// The lines of the file, read byte for byte; a line starting with a blank continues the one before, and so
        /// does the line after a quoted-printable line ending in "=".
        /// </summary>
        private static IEnumerable<string> Unfold(byte[] bytes)
        {
            // The BOM check below relies on Latin1. The UTF-8 BOM bytes EF BB BF read as Latin1
            // are exactly the three chars tested.
            var content = Latin1.GetString(bytes);
            if (content.StartsWith("\u00EF\u00BB\u00BF"))
            {
                content = content.Substring(3);
            }
            var lines = new List<string>();
            // This splits at CRLF and at a lone LF. A lone CR does not end a line.
            foreach (var line in content.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                var last = lines.Count - 1;
                // A leading blank or tab marks a folded line. Only that one character is dropped
                // before the line is joined to the one before.
                if (last >= 0 && line.Length > 0 && (line[0] == ' ' || line[0] == '\t'))
                {
                    lines[last] += line.Substring(1);
                }
                else if (last >= 0 && lines[last].EndsWith("=") && ValueStart(lines[last]) > 0
                         && lines[last].Substring(0, ValueStart(lines[last])).ToUpperInvariant().Contains("QUOTED-PRINTABLE"))
                {
                    lines[last] = lines[last].Substring(0, lines[last].Length - 1) + line;
                }
                else
                {
                    lines.Add(line);
                }
            }
            return lines;
        }

        /// <summary>
        /// The position of the colon between name and value, outside quoted parameter values; -1 when there is none.
        /// </summary>
        private static int ValueStart(string line)
        {
            // Quotes toggle a flag, so a colon inside a quoted parameter value is skipped. For
            // example, in 'X-A;LABEL="a:b":v' the colon before "v" is found.
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (line[i] == ':' && !quoted)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The value's bytes, quoted-printable decoded where marked so, read in the given charset; without one as UTF-8,
        /// or as ISO-8859-1 when they are no UTF-8.
        /// </summary>
        private static string Decode(string raw, string encoding, string charset)
        {
            // Latin1.GetBytes restores the file's original bytes before the real charset is
            // applied.
            var bytes = encoding == "QUOTED-PRINTABLE" ? QuotedPrintable(raw) : Latin1.GetBytes(raw);
            if (charset != null)
            {
                return Encoding.GetEncoding(charset).GetString(bytes);
            }
            // Without a charset, valid UTF-8 is taken as UTF-8, and anything else as ISO-8859-1.
            // For example, the bytes C3 A4 give "ä". A lone E4 is invalid UTF-8, so it is read as
            // Latin1 and also gives "ä".
            try
            {
                return StrictUtf8.GetString(bytes);
            }
            catch (DecoderFallbackException)
            {
                return Latin1.GetString(bytes);
            }
        }

        private static byte[] QuotedPrintable(string raw)
        {
            var bytes = new List<byte>();
            for (var i = 0; i < raw.Length; i++)
            {
                byte code;
                // "=" followed by two hex digits becomes one byte, so "=C3=A4" gives C3 A4. An "="
                // without two valid hex digits after it is kept as a literal byte.
                if (raw[i] == '=' && i + 2 < raw.Length
                    && byte.TryParse(raw.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                {
                    bytes.Add(code);
                    i += 2;
                }
                else
                {
                    // raw comes from Latin1, so every char is at most 255. The cast gives back the
                    // original byte.
                    bytes.Add((byte)raw[i]);
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// The parts of a structured value such as N or ADR, split at each ";" that is not escaped.
        /// </summary>
        private static List<string> Split(string text)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                // A backslash and the character after it are copied together, so "\;" does not
                // split a part. Unescaping happens only after splitting. For example,
                // "Doe;John\;Jr" gives "Doe" and "John;Jr".
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    current.Append(text, i++, 2);
                }
                else if (text[i] == ';')
                {
                    parts.Add(Unescape(current.ToString()));
                    current.Clear();
                }
                else
                {
                    current.Append(text[i]);
                }
            }
            // The last part is always added, so there is at least one part. An empty text gives
            // one empty part.
            parts.Add(Unescape(current.ToString()));
            return parts;
        }

        private static string Part(IList<string> parts, int index)
        {
            // A component past the end gives an empty string, so short values such as "Doe" for N
            // leave the later fields empty.
            return index < parts.Count ? parts[index].Trim() : string.Empty;
        }

        private static string Unescape(string text)
        {
            // "\n" and "\N" become line breaks, and "\,", "\;" and "\\" become the bare character.
            return text.Replace("\\n", "\n").Replace("\\N", "\n").Replace("\\,", ",").Replace("\\;", ";").Replace("\\\\", "\\");
        }

        /// <summary>
        /// "1970-01-31", "19700131" or "1970-01-31T10:00:00Z"; null for dates without a year such as "--0131".
        /// </summary>
        private static DateTime? ParseDate(string text)
        {
            // Only digits before a 'T' count. For example, "1970-01-31T10:00:00Z" gives
            // "19700131". A value like "--0131" gives "0131", which is not 8 digits, so the result
            // is null. An impossible date such as "19701332" also gives null.
            var digits = new string(text.TakeWhile(c => c != 'T').Where(char.IsDigit).ToArray());
            DateTime date;
            return digits.Length == 8 && DateTime.TryParseExact(digits, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                ? date
                : (DateTime?)null;
        }

        #endregion

        #region Writing

        /// <summary>
        /// Adds an embedded photo: the bytes of an image file.
        /// </summary>
        internal void AddPhoto(byte[] data)
        {
            // The bytes are stored as given. They are checked only when Photos decodes them.
            photos.Add(data);
        }

        /// <summary>
        /// Writes the card as a vCard 3.0 file in UTF-8, with the properties that ReadCards reads back.
        /// </summary>
        public void Write(string fileName)
        {
            var lines = new List<string> { "BEGIN:VCARD", "VERSION:3.0" };
            // N is always written, with escaped empty fields for null parts. For example, Nachname
            // "Doe" and Rufname "Jane" give "N:Doe;Jane;;;".
            lines.Add("N:" + Structured(Nachname, Rufname, null, NamensVorsatz, NamensZusatz));
            // FN is always written from Display, so a card without FN gains one made of given name
            // and last name.
            lines.Add("FN:" + Escape(Display));
            AddText(lines, "NICKNAME", Spitzname);
            if (Geschlecht != VCardGender.unk)
            {
                // Read accepts X-GENDER and looks only at the first letter, so "Female" reads back
                // as da and "Male" as hr.
                lines.Add("X-GENDER:" + (Geschlecht == VCardGender.da ? "Female" : "Male"));
            }
            if (Birtdate.HasValue)
            {
                // Only the date is written. A time part is lost, and ParseDate reads "yyyy-MM-dd"
                // back.
                lines.Add("BDAY:" + Birtdate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            }
            AddText(lines, "TITLE", Occupaton);
            foreach (var note in Notes)
            {
                AddText(lines, "NOTE", note.Text);
            }
            foreach (var address in Addresses)
            {
                // The seven ADR fields are laid out so that street, city, postal code and country
                // land at indexes 2, 3, 5 and 6, where Read takes them.
                lines.Add("ADR;TYPE=HOME:" + Structured(null, null, address.Street, address.City, null, address.PostalCode, address.Country));
            }
            foreach (var phone in Phones)
            {
                // Only one type is written, chosen in the order FAX, CELL, CAR, VOICE. A phone
                // that is both cellular and car therefore reads back as cellular only.
                lines.Add("TEL;TYPE=" + (phone.IsFax ? "FAX" : phone.IsCellular ? "CELL" : phone.IsCar ? "CAR" : "VOICE") + ":" + phone.FullNumber);
            }
            foreach (var email in Emails)
            {
                lines.Add("EMAIL;TYPE=INTERNET:" + email.Address);
            }
            foreach (var photo in photos)
            {
                // The "b" is upper-cased on reading to "B", which Read takes as base64.
                lines.Add("PHOTO;ENCODING=b:" + Convert.ToBase64String(photo));
            }
            lines.Add("END:VCARD");
            // Each line is folded and ends in CRLF. The file is UTF-8 without a BOM, which
            // Decode's strict UTF-8 reading takes back unchanged.
            File.WriteAllText(fileName, string.Concat(lines.Select(line => Fold(line) + "\r\n")), new UTF8Encoding(false));
        }

        private static void AddText(List<string> lines, string name, string text)
        {
            // A null or empty value writes no line at all.
            if (!string.IsNullOrEmpty(text))
            {
                lines.Add(name + ":" + Escape(text));
            }
        }

        private static string Structured(params string[] parts)
        {
            return string.Join(";", parts.Select(Escape));
        }

        private static string Escape(string text)
        {
            // Backslashes are doubled first, so the backslashes added by the later escapes are not
            // doubled again. CRLF is replaced before LF, so one line break becomes one "\n".
            return (text ?? string.Empty).Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }

        /// <summary>
        /// A line longer than 75 characters goes on in lines that start with a blank.
        /// </summary>
        private static string Fold(string line)
        {
            // The first line keeps 75 characters. Each later piece has 74 plus the leading blank,
            // so no line is longer than 75 characters. For example, 200 characters give pieces of
            // 75, 74 and 51, and Unfold drops the blanks again.
            var folded = new StringBuilder(line.Substring(0, Math.Min(75, line.Length)));
            for (var i = 75; i < line.Length; i += 74)
            {
                folded.Append("\r\n ").Append(line, i, Math.Min(74, line.Length - i));
            }
            return folded.ToString();
        }

        #endregion
    }
}
