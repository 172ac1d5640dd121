// Replacement for the MIME classes of a library that NuGet does not serve here: the entity tree
// that SaveData builds is handed on to MimeKit, which writes the message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LumiSoft.Net.Mime
{
	public enum MediaType_enum
	{
		Multipart_mixed, Application_octet_stream, Text_plain, Text_html
	}

	public enum ContentDisposition_enum
	{
		Attachment, Inline
	}

	public enum ContentTransferEncoding_enum
	{
		Base64, QuotedPrintable
	}

	public class MailboxAddress
	{
		internal readonly MimeKit.MailboxAddress Address;

		public MailboxAddress(string address) : this("", address)
		{
		}

		// MimeKit's parser refuses an address it can't take, so a bad one throws here.
		public MailboxAddress(string name, string address)
		{
			Address = MimeKit.MailboxAddress.Parse(address);
			if (name != "")
			{
				Address.Name = name;
			}
		}
	}

	public class AddressList : List<MailboxAddress>
	{
	}

	public class MimeEntityCollection : List<MimeEntity>
	{
		public MimeEntity Add()
		{
			MimeEntity entity = new MimeEntity();
			base.Add(entity);
			return entity;
		}
	}

	public class MimeEntity
	{
		static readonly string[] MediaTypes = { "multipart/mixed", "application/octet-stream", "text/plain", "text/html" };
		byte[] data = new byte[0];

		public AddressList To { get; set; }
		public AddressList From { get; set; }
		public AddressList Cc { get; set; }
		public AddressList Bcc { get; set; }
		public DateTime Date { get; set; }
		public string Subject { get; set; }
		public MediaType_enum? ContentType { get; set; }
		public ContentDisposition_enum? ContentDisposition { get; set; }
		public ContentTransferEncoding_enum? ContentTransferEncoding { get; set; }
		public string ContentDisposition_FileName { get; set; }
		public MimeEntityCollection ChildEntities { get; } = new MimeEntityCollection();

		public string DataText
		{
			set { data = System.Text.Encoding.UTF8.GetBytes(value); }
		}

		public void DataFromFile(string path)
		{
			data = File.ReadAllBytes(path);
		}

		// A multipart entity holds its children in order; any other is a leaf, text when its type
		// is unset.
		internal MimeKit.MimeEntity ToMimeKit()
		{
			if (ContentType == MediaType_enum.Multipart_mixed)
			{
				MimeKit.Multipart multipart = new MimeKit.Multipart("mixed");
				foreach (MimeEntity child in ChildEntities)
				{
					multipart.Add(child.ToMimeKit());
				}
				return multipart;
			}
			string mediaType = MediaTypes[(int)(ContentType ?? MediaType_enum.Text_plain)];
			MimeKit.MimePart part = mediaType.StartsWith("text/") ? new MimeKit.TextPart(mediaType.Substring(5)) : new MimeKit.MimePart(mediaType);
			part.Content = new MimeKit.MimeContent(new MemoryStream(data));
			if (part is MimeKit.TextPart)
			{
				part.ContentType.Charset = "utf-8";
			}
			if (ContentTransferEncoding != null)
			{
				part.ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64 ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.QuotedPrintable;
			}
			if (ContentDisposition != null)
			{
				part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? "attachment" : "inline");
				part.ContentDisposition.FileName = ContentDisposition_FileName;
			}
			return part;
		}
	}

	public class Mime
	{
		public MimeEntity MainEntity { get; } = new MimeEntity();

		public void ToFile(string path)
		{
			MimeKit.MimeMessage message = new MimeKit.MimeMessage();
			CopyAddresses(MainEntity.From, message.From);
			CopyAddresses(MainEntity.To, message.To);
			CopyAddresses(MainEntity.Cc, message.Cc);
			CopyAddresses(MainEntity.Bcc, message.Bcc);
			// An unset date writes no Date header.
			message.Headers.Remove(MimeKit.HeaderId.Date);
			if (MainEntity.Date != DateTime.MinValue)
			{
				message.Date = new DateTimeOffset(MainEntity.Date);
			}
			message.Subject = MainEntity.Subject ?? "";
			message.Body = MainEntity.ToMimeKit();
			message.WriteTo(path);
		}

		// A list that CreateMimeFile never set writes no address.
		static void CopyAddresses(AddressList list, MimeKit.InternetAddressList header)
		{
			if (list != null)
			{
				header.AddRange(list.Select(a => a.Address));
			}
		}
	}
}
