/*
 * Calls SaveData's CreateMimeFile with string arguments and loads each file it writes with MimeKit
 * to check headers and parts. One test writes a full message with two attachments, address lists
 * and a date. The other test covers failed writes, which return an empty string, and input that is
 * dropped: the rest of a list after a bad address, and a date that does not parse.
 */
using System;
using System.IO;
using System.Linq;
using MimeKit;
using Xunit;
using static KPSTConverter.Tests.Helpers;

namespace KPSTConverter.Tests
{
	public class MimeFileTests
	{
		// CreateMimeFile is private, and nothing calls it yet: it is reached through reflection.
		static MimeMessage Write(string name, string body, string bodyFormat, string attachments, string from, string to, string cc, string bcc, string date, string subject)
		{
			string path = TempFile(name);
			// A successful write returns the path it was given; every call in these tests passes
			// an empty second argument.
			Assert.Equal(path, (string)Call(new SaveData(), "CreateMimeFile", path, "", body, bodyFormat, attachments, from, to, cc, bcc, date, subject));
			return MimeMessage.Load(path);
		}

		[Fact]
		public void CreateMimeFileWritesAWholeMessage()
		{
			string first = TempFile("first.txt");
			string second = TempFile("second.bin");
			File.WriteAllText(first, "first");
			File.WriteAllBytes(second, new byte[] { 0, 1, 2, 255 });

			// Each list is trimmed before it is split.
			MimeMessage message = Write("whole.eml", "Hello", H(30862), first + H(7908) + second, " ann@x.org" + H(874) + "ann@x.org",
				" to@x.org" + H(874) + "to@x.org" + H(30618) + "Bob" + H(874) + "bob@x.org", " cc@x.org" + H(874) + "cc@x.org", " bcc@x.org" + H(874) + "bcc@x.org", "2024-05-06 07:08:09", "Subject");

			// Only Bob's entry comes back with a name; the From, Cc and Bcc headers each hold one
			// plain address.
			Assert.Equal("ann@x.org", message.From.ToString());
			Assert.Equal("to@x.org, \"Bob\" <bob@x.org>", message.To.ToString());
			Assert.Equal("cc@x.org", message.Cc.ToString());
			Assert.Equal("bcc@x.org", message.Bcc.ToString());
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), message.Date.DateTime);
			Assert.Equal("Subject", message.Subject);
			// The body is multipart: the attachments come first, in the order listed, and the body
			// text comes last.
			MimePart[] parts = ((Multipart)message.Body).Cast<MimePart>().ToArray();
			// Each attachment is named after the last segment of its path.
			Assert.Equal(new[] { "first.txt", "second.bin" }, parts.Take(2).Select(p => p.FileName));
			// Attachments are base64 even when they hold plain text.
			Assert.All(parts.Take(2), p => Assert.Equal(ContentEncoding.Base64, p.ContentTransferEncoding));
			MemoryStream content = new MemoryStream();
			// DecodeTo undoes the base64, so the bytes 0 and 255 can be compared raw.
			parts[1].Content.DecodeTo(content);
			Assert.Equal(new byte[] { 0, 1, 2, 255 }, content.ToArray());
			// The body text goes quoted-printable, not base64 like the attachments.
			Assert.Equal(ContentEncoding.QuotedPrintable, parts[2].ContentTransferEncoding);
			Assert.Equal("Hello", ((TextPart)parts[2]).Text);
			// With the body format H(30862) the text part is text/plain.
			Assert.True(((TextPart)parts[2]).IsPlain);
		}

		[Fact]
		public void CreateMimeFileEndsABadListSkipsABadDateAndReportsAFailedWrite()
		{
			// A missing attachment or folder writes no file and returns "".
			string missing = TempFile("missing.eml");
			// TempFile has just deleted absent.txt, so the attachment cannot be read.
			Assert.Equal("", (string)Call(new SaveData(), "CreateMimeFile", missing, "", "Hi", H(30862), TempFile("absent.txt"), "", "to@x.org", "", "", "", null));
			Assert.False(File.Exists(missing));
			// The nofolder folder is never created, so the write fails.
			Assert.Equal("", (string)Call(new SaveData(), "CreateMimeFile", Path.Combine(TempFile("nofolder"), "x.eml"), "", "Hi", H(30862), "", "", "to@x.org", "", "", "", null));

			MimeMessage message = Write("errors.eml", "<p>Hi</p>", H(30850), "", "",
				"to@x.org" + H(30618) + "not an address" + H(30618) + "later@x.org", "cc@x.org", "", "not a date", null);

			Assert.Equal("to@x.org", message.To.ToString());
			Assert.Equal("cc@x.org", message.Cc.ToString());
			// A date that fails to parse leaves out the Date header rather than writing a default
			// date.
			Assert.False(message.Headers.Contains(HeaderId.Date));
			// With the body format H(30850) the body text is read back as HTML.
			Assert.Equal("<p>Hi</p>", message.HtmlBody);
		}
	}
}
