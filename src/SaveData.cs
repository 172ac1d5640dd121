/*
 * Writes mail data into an Aspose.Email personal storage file and builds MIME message files with
 * LumiSoft, behind a Windows Forms dialog. The save button stores the typed store name and calls
 * CreatePST, which creates or opens the file at the typed path and keeps it in a shared field,
 * then releases it right away. initFolder and AddFolder walk that shared store from its root, so
 * they need CreatePST to have run first and ReleaseStore not yet. Both split a path on the
 * directory separator and find or create one folder level per segment. CreateMimeFile turns
 * delimited address lists, attachment paths and a body into a multipart message on disk, and two
 * helpers write byte arrays to files and read text files with null characters removed.
 */
using Aspose.Email.Storage.Pst;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Aspose.Email;
using LumiSoft.Net.Mime;

namespace KPSTConverter
{
    public partial class SaveData : Form
    {
		// The open store, the folder that initFolder last reached, and the store's display name.
		PersonalStorage ALDvliyV4u;
		FolderInfo NFGvIR44ct;
		string StJvFrTBDR;

		public SaveData()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The name is stored in the field before CreatePST runs, because CreatePST reads that
		/// field back when the checkbox is checked. The store is opened and disposed within this
		/// one click, so the click creates or renames the file and adds its standard folders.
		/// </summary>
		private void saveButton_Click(object sender, EventArgs e)
		{
			StJvFrTBDR = storeNameTextBox.Text;
			CreatePST(pstPathTextBox.Text, StJvFrTBDR);
			ReleaseStore();
		}

		/// <summary>
		/// Gives the string's length, or 0 when reading Length throws, as it does for null.
		/// Example: null gives 0 and "abc" gives 3.
		/// </summary>
		int GetTextLength(string text)
		{
			int length = 0;
			try
			{
				length = text.Length;
			}
			catch
			{
			}
			return length;
		}
		
		/// <summary>
		/// Each Replace works on the result of the one before it. A piece that only forms once an
		/// earlier piece is removed is caught by a later call but not by an earlier one. A null
		/// text throws to the caller.
		/// </summary>
		string RemoveSpecialCharacters(string text)
		{
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(6382), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(874), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(900), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(6382), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(3356), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(954), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30820), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30826), "");
			text = text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30832), "");
			return text.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(16), string.Empty);
		}
		
		/// <summary>
		/// Reports success as a bool rather than throwing. Any failure, including a null array or
		/// an unusable path, is written to the console and returns false.
		/// </summary>
		public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
		{
			bool result;
			try
			{
				// FileMode.Create replaces any existing file of that name.
				// The stream is closed even when the write fails.
				using (FileStream fileStream = new FileStream(_FileName, FileMode.Create, FileAccess.Write))
				{
					fileStream.Write(_ByteArray, 0, _ByteArray.Length);
				}
				result = true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(24226), ex.ToString());
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Inside an existing child, a segment is matched by exact display name. The loop does not
		/// stop at the first match, so if two children share a name the last one enumerated is
		/// used. When no child matches, a plain subfolder is added. Example: for "A" and "B" joined
		/// by the separator, under a root that holds A but not B, the walk steps into A and then
		/// creates B. The folder it ends on is kept in NFGvIR44ct and its full path is returned.
		/// </summary>
		public string initFolder(string FolderPath)
		{
			try
			{
				// A leading or doubled separator produces an empty segment, which is looked up and
				// created like any other name. If it can't be created, the walk stops at the
				// folder above it.
				string[] folderNames = FolderPath.Split(Path.DirectorySeparatorChar);
				FolderInfo folderInfo = ALDvliyV4u.RootFolder;
				for (int i = 0; i < folderNames.Length; i++)
				{
					string folderName = folderNames[i];
					if (ALDvliyV4u != null)
					{
						try
						{
							bool found = false;
							foreach (FolderInfo current in folderInfo.EnumerateFolders())
							{
								if (current.DisplayName == folderName)
								{
									found = true;
									folderInfo = current;
								}
							}
							if (!found)
							{
								folderInfo = folderInfo.AddSubFolder(folderName);
							}
						}
						catch
						{
							// A segment that can't be reached or made ends the path there.
							break;
						}
					}
				}
				// This is skipped when the outer try throws, for example when no store is open. In
				// that case the return below uses whatever folder an earlier call left, and it
				// throws to the caller if none was ever set.
				NFGvIR44ct = folderInfo;
			}
			catch
			{
			}
			return NFGvIR44ct.RetrieveFullPath();
		}

		/// <summary>
		/// The Path parameter hides System.IO.Path inside this method. A missing file is created in
		/// Unicode format, and an existing one is opened. The seven predefined folders are created
		/// only when the name is not empty. They share one try, so a failure on the third leaves
		/// the last four uncreated without any error.
		/// </summary>
		public void CreatePST(string Path, string PSTStoreName)
		{
			if (HNUNL3Y7QE.Checked)
			{
				PSTStoreName = StJvFrTBDR;
			}
			if (!File.Exists(Path))
			{
				ALDvliyV4u = PersonalStorage.Create(Path, FileFormatVersion.Unicode);
			}
			else
			{
				ALDvliyV4u = PersonalStorage.FromFile(Path, true);
			}
			if (PSTStoreName != "")
			{
				ALDvliyV4u.Store.ChangeDisplayName(PSTStoreName);
				try
				{					
					ALDvliyV4u.CreatePredefinedFolder(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8484), StandardIpmFolder.Appointments);
					ALDvliyV4u.CreatePredefinedFolder(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8412), StandardIpmFolder.Contacts);
					ALDvliyV4u.CreatePredefinedFolder(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8650), StandardIpmFolder.Journal);
					ALDvliyV4u.CreatePredefinedFolder(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8360), StandardIpmFolder.Inbox);
					ALDvliyV4u.CreatePredefinedFolder(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(31028), StandardIpmFolder.Outbox);
					ALDvliyV4u.CreatePredefinedFolder(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8272), StandardIpmFolder.SentItems);					
					ALDvliyV4u.CreatePredefinedFolder(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8396), StandardIpmFolder.Notes);
				}
				catch
				{
				}				
			}
		}
		
		/// <summary>
		/// Disposing the store closes the file. Any error is swallowed, including the one from a
		/// store that was never opened. The field still refers to the disposed object afterwards.
		/// </summary>
		public void ReleaseStore()
		{
			try
			{
				ALDvliyV4u.Dispose();
			}
			catch
			{
			}
		}
				
		/// <summary>
		/// First folds each accepted pair of FolderType values into one value, then walks
		/// folderPath the same way initFolder does. The difference is that missing folders are
		/// created with FolderType as their container class. The return is the root folder's full
		/// path, not the path of the folder reached.
		/// </summary>
		public string AddFolder(string folderPath, string FolderType)
		{
			string[] folderNames = folderPath.Split(Path.DirectorySeparatorChar);
			// A FolderType that matches none of these pairs is passed on unchanged to
			// AddSubFolder.
			if (FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10350) || FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8890))
			{
				FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8504);
			}
			else if (FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10376) || FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8986))
			{
				FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10396);
			}
			else if (FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8754) || FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8974))
			{
				FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8766);
			}
			else if (FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8572) || FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10448))
			{
				FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8586);
			}
			else if (FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10460) || FolderType == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8872))
			{
				FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8432);
			}
			FolderInfo folderInfo = ALDvliyV4u.RootFolder;
			for (int i = 0; i < folderNames.Length; i++)
			{
				string folderName = folderNames[i];
				if (ALDvliyV4u != null)
				{
					try
					{
						bool found = false;
						foreach (FolderInfo current in folderInfo.EnumerateFolders())
						{
							if (current.DisplayName == folderName)
							{
								found = true;
								folderInfo = current;
							}
						}
						if (!found)
						{
							// The type chosen here stays in FolderType, so deeper segments that
							// must also be created get the same type. Example: with an empty type
							// and neither "X" nor "X/Y" existing, both folders get the type chosen
							// from "X".
							if (FolderType == "")
							{
								if (folderName == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8360))
								{
									FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10310);
								}
								else if (folderName == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8412))
								{
									FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8432);
								}
								else if (folderName == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8484))
								{
									FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8504);
								}
								else if (folderName == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8650))
								{
									FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10396);
								}
								else if (folderName == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8572))
								{
									FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8586);
								}
								else if (folderName == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10478))
								{
									FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(8766);
								}
								else
								{
									FolderType = b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(10310);
								}
							}
							folderInfo = folderInfo.AddSubFolder(folderName, FolderType);
						}
					}
					catch
					{
						// A segment that can't be reached or made ends the path there.
						break;
					}
				}
			}
			return ALDvliyV4u.RootFolder.RetrieveFullPath();
		}
		
		/// <summary>
		/// Each address list is split into entries by a regex, and each entry is split again into
		/// at most a name and an address. Extra parts are ignored. Each list has its own try, so a
		/// bad entry drops only the rest of that list and keeps the entries already added. Returns
		/// filePath when the file is written and "" on any other failure.
		/// </summary>
		private string CreateMimeFile(string filePath, string reserved, string body, string bodyFormat, string attachments, string fromList, string toList, string ccList, string bccList, string date, string subject)
		{
			string attachmentName = "";
			try
			{
				Mime mime = new Mime();
				MimeEntity mainEntity = mime.MainEntity;
				mainEntity.To = new AddressList();
				// To is trimmed before its empty check, while From, Cc and Bcc are checked first
				// and trimmed afterwards. A null To list throws here and makes the whole method
				// return "".
				toList = toList.Trim();
				if (toList != "")
				{
					try
					{
						// Regex.Split treats the separator string as a regular expression pattern,
						// not as literal text.
						string[] recipients = Regex.Split(toList, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30618));
						foreach (string recipient in recipients)
						{
							if (recipient != "")
							{
								string[] parts = Regex.Split(recipient, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(874));
								int count = parts.Length;
								string name = "";
								string address = "";
								// An entry with no name separator is used whole as the address.
								if (count == 1)
								{
									mainEntity.To.Add(new MailboxAddress(recipient));
								}
								else
								{
									if (count > 1)
									{
										name = parts[0];
										address = parts[1];
										address = address.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(900), b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(16));
									}
									// When both parts are the same text, the one-argument
									// MailboxAddress is used, so the address gets no separate
									// display name.
									if (name == address)
									{
										mainEntity.To.Add(new MailboxAddress(name));
									}
									else
									{
										mainEntity.To.Add(new MailboxAddress(name, address));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				if (fromList != "")
				{
					try
					{
						mainEntity.From = new AddressList();
						fromList = fromList.Trim();
						string[] senders = Regex.Split(fromList, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30618));
						foreach (string sender in senders)
						{
							if (sender != "")
							{
								string[] parts = Regex.Split(sender, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(874));
								int count = parts.Length;
								if (count == 1)
								{
									mainEntity.From.Add(new MailboxAddress(sender));
								}
								else
								{
									string name = "";
									string address = "";
									if (count > 1)
									{
										name = parts[0];
										address = parts[1];
										address = address.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(900), b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(16));
									}
									if (name == address)
									{
										mainEntity.From.Add(new MailboxAddress(name));
									}
									else
									{
										mainEntity.From.Add(new MailboxAddress(name, address));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				if (ccList != "")
				{
					try
					{
						mainEntity.Cc = new AddressList();
						ccList = ccList.Trim();
						string[] recipients = Regex.Split(ccList, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30618));
						foreach (string recipient in recipients)
						{
							if (recipient != "")
							{
								string[] parts = Regex.Split(recipient, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(874));
								int count = parts.Length;
								if (count == 1)
								{
									mainEntity.Cc.Add(new MailboxAddress(recipient));
								}
								else
								{
									string name = "";
									string address = "";
									if (count > 1)
									{
										name = parts[0];
										address = parts[1];
										address = address.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(900), b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(16));
									}
									if (name == address)
									{
										mainEntity.Cc.Add(new MailboxAddress(name));
									}
									else
									{
										mainEntity.Cc.Add(new MailboxAddress(name, address));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				if (bccList != "")
				{
					try
					{
						mainEntity.Bcc = new AddressList();
						bccList = bccList.Trim();
						string[] recipients = Regex.Split(bccList, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30618));
						foreach (string recipient in recipients)
						{
							if (recipient != "")
							{
								string[] parts = Regex.Split(recipient, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(874));
								int count = parts.Length;
								if (count == 1)
								{
									mainEntity.Bcc.Add(new MailboxAddress(recipient));
								}
								else
								{
									string name = "";
									string address = "";
									if (count > 1)
									{
										name = parts[0];
										address = parts[1];
										address = address.Replace(b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(900), b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(16));
									}
									if (name == address)
									{
										mainEntity.Bcc.Add(new MailboxAddress(name));
									}
									else
									{
										mainEntity.Bcc.Add(new MailboxAddress(name, address));
									}
								}
							}
						}
					}
					catch
					{
					}
				}
				if (date != null && date != "")
				{
					try
					{
						// DateTime.Parse uses the current culture. A value that does not parse
						// leaves Date unset and does not stop the message.
						mainEntity.Date = DateTime.Parse(date);
					}
					catch
					{
					}
				}
				if (subject != null)
				{
					mainEntity.Subject = subject;
				}
				// Attachments are added before the body part, so the body ends up as the last
				// child of the multipart message.
				// An attachment that can't be read fails the whole message, and nothing is written.
				mainEntity.ContentType = MediaType_enum.Multipart_mixed;
				if (attachments != "")
				{
					// Each path that is not empty is read whole and base64-encoded. Only its file
					// name part, from Path.GetFileName, is recorded as the attachment's file name.
					string[] attachmentPaths = Regex.Split(attachments, b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(7908));
					foreach (string attachmentPath in attachmentPaths)
					{
						if (attachmentPath != "")
						{
							attachmentName = Path.GetFileName(attachmentPath);
							MimeEntity attachmentEntity = mainEntity.ChildEntities.Add();
							attachmentEntity.ContentType = MediaType_enum.Application_octet_stream;
							attachmentEntity.ContentDisposition = ContentDisposition_enum.Attachment;
							attachmentEntity.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
							attachmentEntity.ContentDisposition_FileName = attachmentName;
							attachmentEntity.DataFromFile(attachmentPath);
						}
					}
				}
				try
				{
					// The child is added before the format is checked. A format that matches
					// neither value still leaves an extra child with no content.
					MimeEntity bodyEntity = mainEntity.ChildEntities.Add();
					if (bodyFormat == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30862))
					{
						bodyEntity.ContentType = MediaType_enum.Text_plain;
						bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
						bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
						bodyEntity.DataText = body;
					}
					else if (bodyFormat == b5QTE1fsxBsMZH7r5a.jcb9prKQcG6ML63nqj.XKPIAQKTRX(30850))
					{
						bodyEntity.ContentType = MediaType_enum.Text_html;
						bodyEntity.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
						bodyEntity.ContentDisposition = ContentDisposition_enum.Inline;
						bodyEntity.DataText = body;
					}
				}
				catch
				{
				}
				// Any exception thrown earlier in the outer try skips this write, and "" is returned
				// in place of filePath.
				mime.ToFile(filePath);
			}
			catch
			{
				return "";
			}
			return filePath;
		}
		
		/// <summary>
		/// Reads the file as UTF-8, letting a byte order mark choose another encoding, and keeps
		/// every character except '\0'. Example: the characters a, '\0', b give "ab".
		/// </summary>
		private static string ReadFileWithoutNulls(string path)
		{
			string text = "";
			StreamReader streamReader = new StreamReader(path, System.Text.Encoding.UTF8, true);
			// The reader is closed even when a read fails.
			try
			{
				while (!streamReader.EndOfStream)
				{
					// EndOfStream is checked before each character is read, so an empty file gives "".
					char c = (char)streamReader.Read();
					// A surrogate pair is read as two separate chars, and both are kept in order.
					if (c != '\0')
					{
						text += c;
					}
				}
			}
			finally
			{
				streamReader.Close();
				streamReader.Dispose();
			}
			return text;
		}
    }
}
